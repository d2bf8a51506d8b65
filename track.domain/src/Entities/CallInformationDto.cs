/*
 * Carries details of one call: integer codes for function, log type, module, origin, resource and
 * task, plus a message, a data string and the id of the user.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class CallInformationDto
    {
        public string Data { get; set; }
        public int Function { get; set; }
        public int LogType { get; set; }
        public string Message { get; set; }
        public int Module { get; set; }
        public int Origin { get; set; }
        public int Resource { get; set; }
        public int Task { get; set; }
        public Guid UserId { get; set; }
    }
}
