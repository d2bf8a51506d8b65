namespace track.domain.Helpers
{
    /// <summary>How a task's production index is computed: entered by hand, over the last working days, or over the last months.</summary>
    public enum TaskManagement_Type_production
    {
        Manual = 0,
        Dias_Trabalho = 1,
        Meses = 2
    }
}
