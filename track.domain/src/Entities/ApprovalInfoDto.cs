/*
 * Carries an approval result: a flag and the approvers' names as one string.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class ApprovalInfoDto
    {
        public string ApprovedByNames { get; set; }
        public bool HasApproved { get; set; }
    }
}
