using System;
using Zenranix.Modeler.Enumerations;

namespace Zenranix.Modeler.DomainModels
{
    /// <summary>
    /// The attribute type guessed for a name; EnumerationId is set only for enumeration types.
    /// </summary>
    public sealed class GuessTypeResult
    {
        public GuessTypeResult(Type attributeType, EnumerationIdentifier enumerationId = null)
        {
            AttributeType = attributeType;
            EnumerationId = enumerationId;
        }

        public Type AttributeType { get; }

        public EnumerationIdentifier EnumerationId { get; }
    }
}
