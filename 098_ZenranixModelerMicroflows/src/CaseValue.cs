/*
 * Base type for the values that label a sequence flow leaving a split. Its model-exposed string
 * form is whatever the concrete subclass returns from ToString, and help points to the
 * sequence-flow page unless a subclass overrides it.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;


namespace Zenranix.Modeler.Microflows
{
    [ModelClass("Microflows", "CaseValue", SdkName = "Microflows$CaseValue")]
    public abstract class CaseValue : DocumentObject<SequenceFlow>
    {
        /// <summary>
        /// Private and read-only; it is reached only through the model attribute and forwards to
        /// GetStringRepresentation, which is ToString.
        /// </summary>
        [ModelProperty("StringRepresentation", RetentionType.ModelFileReadOnly, SdkName = "stringRepresentation")]
        string StringRepresentation { get { return GetStringRepresentation(); } }

        public string GetStringRepresentation()
        {
            return ToString();
        }

        protected CaseValue(SequenceFlow container) :
            base(container)
        {
        }

        public override string GetHelpPageName()
        {
            return "sequence-flow";
        }
    }
}
