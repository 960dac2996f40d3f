namespace Zenranix.DataImporter.Implementations.PostMessageProcessor
{
    /// <summary>
    /// The reply posted back to the web page for a command.
    /// </summary>
    public class PostMessageCommandResponse
    {
        public bool IsSuccess { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
        public string Data { get; set; }
    }
}
