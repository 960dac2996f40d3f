using System;
using Zenranix.DatabaseConnector.Library.DTO;

namespace Zenranix.DatabaseConnector.Library.Exceptions
{
    /// <summary>
    /// A query could not be saved to the connection document.
    /// </summary>
    [Serializable]
    public class MxSaveQueryException : MxException
    {
        public MxSaveQueryException(string aMessage, TranslationMessageDto aTranslationMessageDto)
            : base(aMessage, aTranslationMessageDto)
        {
        }
    }
}
