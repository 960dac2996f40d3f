using System;

namespace Zenranix.DatabaseConnector.Library.Exceptions
{
    /// <summary>
    /// A data or parameter type the connector can not handle.
    /// </summary>
    [Serializable]
    public class MxNotSupportedException : MxException
    {
        public MxNotSupportedException()
        {
        }

        public MxNotSupportedException(string aMessage)
            : base(aMessage)
        {
        }
    }
}
