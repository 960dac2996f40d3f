using System;

namespace Zenranix.DatabaseConnector.Library.Exceptions
{
    /// <summary>
    /// The connection document could not be saved.
    /// </summary>
    [Serializable]
    public class MxSaveDocumentException : MxException
    {
        public MxSaveDocumentException(string aMessage)
            : base(aMessage)
        {
        }
    }
}
