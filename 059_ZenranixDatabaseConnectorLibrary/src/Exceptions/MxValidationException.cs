/*
 * Gives validation failures their own MxException subtype, passing the message and its translation
 * details straight to the base constructor.
 */
using System;
using Zenranix.DatabaseConnector.Library.DTO;

namespace Zenranix.DatabaseConnector.Library.Exceptions
{
    /// <summary>
    /// The connection configuration failed validation.
    /// </summary>
    [Serializable]
    public class MxValidationException : MxException
    {
        public MxValidationException(string aMessage, TranslationMessageDto aTranslationMessageDto)
            : base(aMessage, aTranslationMessageDto)
        {
        }
    }
}
