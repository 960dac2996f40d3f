/*
 * One-time project conversion that recomputes the target namespace of every stored schema entry
 * from the root element of its saved contents.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration
{
	public class ConvertXmlSchemaTargetNamespaces : OneTimeConversionBase
	{
		public override string Name => "ConvertXmlSchemaTargetNamespaces";

		public override void Convert(IProject project)
		{
			foreach (MxXmlSchemaEntry allStorageObject in project.GetAllStorageObjects<MxXmlSchemaEntry>())
			{
				allStorageObject.TargetNamespace = XmlSchemaUtil.GetTargetNamespaceOfRootElementXml(allStorageObject.Contents);
			}
		}
	}
}
