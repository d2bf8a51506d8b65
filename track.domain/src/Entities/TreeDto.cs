/*
 * Carries one node for a tree: its id, name, numbers and child type, a nullable parent id with the
 * parent's name, and whether it has children.
 */
using System;
using System.Collections.Generic;
using track.domain.Enums;

namespace track.domain.Entities
{
    public class TreeDto
    {
        public Guid? FatherId { get; set; }
        public string FatherName { get; set; }
        public bool HasChildren { get; set; }
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Number { get; set; }
        public string RhNumber { get; set; }
        public TreeChildType Type { get; set; }
    }
}
