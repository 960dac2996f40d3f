using System;
using Zenranix.DatabaseConnector.Library.DTO;

namespace Zenranix.DatabaseConnector.Library.Exceptions
{
    /// <summary>
    /// A model element, Java action or REST resource the connector needs is missing.
    /// </summary>
    [Serializable]
    public class MxNotFoundException : MxException
    {
        public MxNotFoundException(string aMessage)
            : base(aMessage)
        {
        }

        public MxNotFoundException(string aMessage, TranslationMessageDto aTranslationMessageDto)
            : base(aMessage, aTranslationMessageDto)
        {
        }
    }
}
