using System;
using Zenranix.DatabaseConnector.Library.DTO;

namespace Zenranix.DatabaseConnector.Library.Exceptions
{
    /// <summary>
    /// Entities or attributes for a query mapping could not be saved.
    /// </summary>
    [Serializable]
    public class MxSaveEntityException : MxException
    {
        public MxSaveEntityException(string aMessage)
            : base(aMessage)
        {
        }

        public MxSaveEntityException(string aMessage, TranslationMessageDto aTranslationMessageDto)
            : base(aMessage, aTranslationMessageDto)
        {
        }
    }
}
