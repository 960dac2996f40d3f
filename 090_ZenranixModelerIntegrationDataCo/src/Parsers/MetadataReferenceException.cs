/*
 * Parse error thrown when a referenced contract matches nothing or several candidates.
 */
namespace Zenranix.Modeler.Integration.DataContract.Parsers;

public class MetadataReferenceException : ParseException
{
    public MetadataReferenceException(string message) : base(message)
    {
    }
}
