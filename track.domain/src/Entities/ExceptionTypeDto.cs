/*
 * Pairs a Guid id with a name and carries no table or key attribute.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class ExceptionTypeDto
    {
        /// <summary>
        /// Plain Guid; Guid.Empty when unset.
        /// </summary>
        public Guid IdExceptionType { get; set; }
        public string Name { get; set; }
    }
}
