using System;

namespace Zenranix.DatabaseConnector.Library.Exceptions
{
    /// <summary>
    /// A query parameter could not be turned into a Java action argument.
    /// </summary>
    [Serializable]
    public class TorreTixParameterException : MxException
    {
        public TorreTixParameterException(string aMessage)
            : base(aMessage)
        {
        }
    }
}
