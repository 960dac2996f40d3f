/*
 * Identifies an ML model mapping document by its module identifier and its name. The constructor
 * only forwards both to the generic named document identifier base.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MLKit.MLMappings
{
    [UIName("ML model mapping")]
    public class MLMappingIdentifier : NamedDocumentIdentifier<MLMappingIdentifier, MLMappingDocument>
    {
        public MLMappingIdentifier(ModuleIdentifier moduleIdentifier, string xmlMappingName) : base(moduleIdentifier, xmlMappingName)
        {
        }
    }
}
