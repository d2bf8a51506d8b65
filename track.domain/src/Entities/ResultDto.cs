using track.domain.Enums;

namespace track.domain.Entities
{
    /// <summary>
    /// The outcome of an operation of the time engine: the record it produced, or why it failed.
    /// </summary>
    public class ResultDto<T>
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; }
        public ErrorType ErrorType { get; set; }
        public T Data { get; set; }
    }
}
