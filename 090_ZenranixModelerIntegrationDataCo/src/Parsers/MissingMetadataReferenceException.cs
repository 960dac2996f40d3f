/*
 * Declares a plain exception type that can only be constructed without a message or inner
 * exception.
 */
using System;

namespace Zenranix.Modeler.Integration.DataContract.Parsers
{
    public class MissingMetadataReferenceException : Exception
    {
        public MissingMetadataReferenceException() : base()
        {
        }
    }
}
