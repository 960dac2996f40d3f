using System;
using Zenranix.DatabaseConnector.Library.DTO;

namespace Zenranix.DatabaseConnector.Library.Exceptions
{
    /// <summary>
    /// The database could not be reached through the running app.
    /// </summary>
    [Serializable]
    public class MxDbException : MxException
    {
        public MxDbException(string aMessage, TranslationMessageDto aTranslationMessageDto, Exception aInnerException)
            : base(aMessage, aTranslationMessageDto, aInnerException)
        {
        }
    }
}
