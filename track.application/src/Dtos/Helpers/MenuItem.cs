/*
 * A menu entry whose SubItems hold child entries of the same type, so menus nest to any depth.
 */
using System;
using System.Collections.Generic;

namespace track.application.Dtos.Helpers
{
    public class MenuItem
    {
        public string Icon { get; set; } = string.Empty;
        public string IconSelected { get; set; } = string.Empty;
        public string Id { get; set; } = string.Empty;
        public bool IsSeparator { get; set; }
        public string Roles { get; set; } = string.Empty;
        /// <summary>
        /// Starts empty, so leaf items iterate without a null check.
        /// </summary>
        public List<MenuItem> SubItems { get; set; } = new List<MenuItem>();
        public string Text { get; set; } = string.Empty;
        public string Url { get; set; } = string.Empty;
    }
}
