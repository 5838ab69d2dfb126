using track.domain.Enums;

namespace track.domain.Entities
{
    /// <summary>
    /// Outcome of a business operation: the data on success, or the kind of error and its message.
    /// </summary>
    public class ResultDto<T>
    {
        public bool Success { get; set; }
        public ErrorType ErrorType { get; set; }
        public string ErrorMessage { get; set; }
        public T Data { get; set; }
    }
}
