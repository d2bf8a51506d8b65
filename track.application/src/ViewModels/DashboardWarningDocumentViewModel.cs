/*
 * One document attached to a dashboard warning, with its file name and two flags, HasReadTracking
 * and IsRead, both false unless set.
 */
using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public class DashboardWarningDocumentViewModel
    {
        public Guid DocumentEmployeeId { get; set; }
        public string FileName { get; set; } = string.Empty;
        public bool HasReadTracking { get; set; }
        public Guid IdWarningsDocuments { get; set; }
        public bool IsRead { get; set; }
    }
}
