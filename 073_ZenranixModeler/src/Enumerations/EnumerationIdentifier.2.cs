/*
 * Identifies an enumeration by its module identifier plus name. All behaviour comes from the
 * generic named-document base.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Enumerations
{
	[UIName("Enumeration")]
	public class EnumerationIdentifier : NamedDocumentIdentifier<EnumerationIdentifier, IEnumeration>
	{
		public EnumerationIdentifier(ModuleIdentifier moduleIdentifier, string enumerationName) : base(moduleIdentifier, enumerationName)
		{
		}
	}
}
