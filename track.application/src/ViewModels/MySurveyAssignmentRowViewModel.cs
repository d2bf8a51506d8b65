using System;

namespace track.application.ViewModels
{
    /// <summary>Linha de consulta das minhas pesquisas com rótulos de tipo e estado já preenchidos.</summary>
    public class MySurveyAssignmentRowViewModel
    {
        /// <summary>
        /// Flat row with no wrapped DTO; every field, labels included, is set by whoever builds it.
        /// </summary>
        public Guid IdPerformanceSurveyAssignment { get; set; }
        public Guid IdPerformanceSurvey { get; set; }
        public string SurveyName { get; set; } = string.Empty;
        public string SubjectEmployeeName { get; set; } = string.Empty;
        /// <summary>
        /// The raw kind and status go with their translated labels; the label is not derived, so
        /// the two can disagree if only one is set.
        /// </summary>
        public int AssignmentKind { get; set; }
        public string AssignmentKindLabel { get; set; } = string.Empty;
        public int Status { get; set; }
        public string StatusLabel { get; set; } = string.Empty;
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// Stays null until a submission exists.
        /// </summary>
        public DateTime? SubmittedAt { get; set; }

        /// <summary>Envio já submetido (somente consulta de respostas).</summary>
        public bool IsReadOnly { get; set; }

        public bool SurveyIsActive { get; set; }
    }
}
