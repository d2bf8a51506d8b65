namespace track.domain.Entities
{
    /// <summary>An exception as the desktop's exceptions screen names it to its services: by its code: the exception's id as text (ignore, report) or its number (the Exceptions table's code column, for treat).</summary>
    public class ExceptionsDto
    {
        public string Code { get; set; }
    }
}
