using System;

namespace Zenranix.DataImporter.Implementations.DTO
{
    /// <summary>
    /// A message box requested by the web page. MessageType is Information, Warning, Error or
    /// Question.
    /// </summary>
    public class MessageServiceDto
    {
        public string MessageType { get; set; }
        public string Message { get; set; }
        public string Details { get; set; }
        public string LinkText { get; set; }
        public Uri LinkUri { get; set; }
        public string[] Buttons { get; set; }
        public string DefaultButton { get; set; }
    }
}
