using System;

namespace Zenranix.DatabaseConnector.Library.Exceptions
{
    /// <summary>
    /// A name is not a valid model name.
    /// </summary>
    [Serializable]
    public class MxInvalidNameException : MxException
    {
        public MxInvalidNameException(string aMessage)
            : base(aMessage)
        {
        }
    }
}
