/*
 * Stores a reference to a microflow parameter as a URL segment and reports that reference as a
 * local usage.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Url;
namespace Zenranix.Modeler.Microflows
{ 
    [ModelClass("Microflows", "ParameterIdUrlSegment", SdkName = "Microflows$ParameterIdUrlSegment")]
    public sealed class ParameterIdUrlSegment : UrlSegment, IHasLocalUsages
    {
        private LocalIdentifier<MicroflowParameter> microflowParameterId;
        public ParameterIdUrlSegment(IDocumentObject container) : base(container)
        {
            // The reference stays null until MicroflowParameterId is assigned, and the setter
            // never accepts null.
            microflowParameterId = null;
        }

        [ModelProperty("MicroflowParameter", RetentionType.Required, SdkName = "microflowParameter")]
        public LocalIdentifier<MicroflowParameter> MicroflowParameterId
        {
            get
            {
                return microflowParameterId;
            }
            set
            {
                if(value == null)
                {
                    throw new System.ArgumentNullException("value");
                }

                microflowParameterId = value;
            }
        }

        public void CollectLocalUsages(LocalUsages localUsages)
        {
            // Reported under "Microflow parameter"; this call is given null if the property was
            // never set.
            localUsages.Add(this, "Microflow parameter", MicroflowParameterId);
        }
    }
}
