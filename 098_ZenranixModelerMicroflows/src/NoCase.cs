/*
 * Represents a sequence-flow case that carries no value, so every instance is interchangeable: it
 * prints as an empty string, equals any other NoCase and always hashes to 0.
 */
using Zenranix.Common;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Microflows
{
    [ModelClass("Microflows", "NoCase", SdkName = "Microflows$NoCase")]
    public sealed class NoCase : CaseValue
    {
        public override string ToString()
        {
            return "";
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != GetType())
            {
                return false;
            }
            // With no state to compare, any two NoCase instances are equal once their types match.
            return true;
        }

        public override int GetHashCode()
        {
            return 0;
        }
        public NoCase(SequenceFlow container)
            : base(container)
        {
        }
        public override string GetHelpPageName()
        {
            return "sequence-flow";
        }
    }
}
