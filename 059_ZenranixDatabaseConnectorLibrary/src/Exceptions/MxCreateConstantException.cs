using System;

namespace Zenranix.DatabaseConnector.Library.Exceptions
{
    /// <summary>
    /// A constant of the connection could not be created.
    /// </summary>
    [Serializable]
    public class MxCreateConstantException : MxException
    {
        public MxCreateConstantException(string aMessage)
            : base(aMessage)
        {
        }
    }
}
