using System;
using Zenranix.DatabaseConnector.Library.DTO;

namespace Zenranix.DatabaseConnector.Library.Exceptions
{
    /// <summary>
    /// Base of the connector's errors. The message is the error code, optionally joined with its
    /// values ("E011,MyQuery"); translationMessageDto carries the code and values for the web UI.
    /// </summary>
    [Serializable]
    public class MxException : Exception
    {
        public TranslationMessageDto translationMessageDto { get; }

        public MxException()
        {
        }

        public MxException(string aMessage)
            : base(aMessage)
        {
        }

        public MxException(string aMessage, TranslationMessageDto aTranslationMessageDto)
            : base(aMessage)
        {
            translationMessageDto = aTranslationMessageDto;
        }

        public MxException(string aMessage, TranslationMessageDto aTranslationMessageDto, Exception aInnerException)
            : base(aMessage, aInnerException)
        {
            translationMessageDto = aTranslationMessageDto;
        }
    }
}
