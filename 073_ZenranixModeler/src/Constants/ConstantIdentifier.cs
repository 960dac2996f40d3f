/*
 * Identifies a constant by module identifier and name, passing both unchanged to the
 * named-document identifier base.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Constants {
	
	[UIName("Constant")]
	public class ConstantIdentifier : NamedDocumentIdentifier<ConstantIdentifier, IConstant> {
		public ConstantIdentifier(ModuleIdentifier moduleId, string constantName)
			: base(moduleId, constantName) {
		}
	}
}
