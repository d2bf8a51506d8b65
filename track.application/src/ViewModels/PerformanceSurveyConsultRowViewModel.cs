using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    /// <summary>Linha agregada para a consulta de pesquisas (um envio por atribuição); notas por tipo de avaliação são colunas dinâmicas na UI.</summary>
    public class PerformanceSurveyConsultRowViewModel
    {
        /// <summary>
        /// One row per assignment, with evaluation-type scores held in a dictionary rather than
        /// fixed columns.
        /// </summary>
        public Guid IdPerformanceSurveyAssignment { get; set; }
        public Guid IdPerformanceSurvey { get; set; }
        public string SurveyName { get; set; } = string.Empty;
        public Guid IdEmployeesSubject { get; set; }
        public string SubjectEmployeeName { get; set; } = string.Empty;
        public string SubjectEmployeePhotoUrl { get; set; } = string.Empty;
        public Guid IdEmployeesEvaluator { get; set; }
        public string EvaluatorEmployeeName { get; set; } = string.Empty;
        public string EvaluatorEmployeePhotoUrl { get; set; } = string.Empty;

        /// <summary>Valor bruto (para lógica interna); <see cref="AssignmentKindLabel"/> é o texto traduzido para a grelha.</summary>
        public int AssignmentKind { get; set; }

        public string AssignmentKindLabel { get; set; } = string.Empty;

        /// <summary>Valor bruto; <see cref="StatusLabel"/> é o texto traduzido para a grelha.</summary>
        public int Status { get; set; }

        public string StatusLabel { get; set; } = string.Empty;
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public DateTime? DueDate { get; set; }
        public DateTime? SubmittedAt { get; set; }
        /// <summary>
        /// Null while nothing has been submitted for the assignment.
        /// </summary>
        public Guid? IdPerformanceSurveySubmission { get; set; }
        public decimal? WeightedAverage { get; set; }
        public decimal? ScoreRelativeToAveragePercent { get; set; }

        /// <summary>IdTypeEvaluation → nota agregada (ou null = N/A / sem dados).</summary>
        public Dictionary<Guid, decimal?> ScoresByEvaluationTypeId { get; set; } = new Dictionary<Guid, decimal?>();

        /// <summary>
        /// Returns null for an unknown id as well as for a stored null, so callers cannot tell them
        /// apart; throws if the dictionary has been set to null.
        /// </summary>
        public decimal? GetScore(Guid idPerformanceSurveyEvaluationType)
        {
            return ScoresByEvaluationTypeId.TryGetValue(idPerformanceSurveyEvaluationType, out decimal? v)
                ? v
                : null;
        }
    }
}
