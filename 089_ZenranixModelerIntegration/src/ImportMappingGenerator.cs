/*
 * Builds import mappings. The parameter data type and key attribute given at construction decide
 * how the root is handled: with a known type, the root finds an object, creates one as fallback
 * and allows override, and its parameter-path value child becomes the key bound to keyAttribute.
 * Otherwise the root always creates. Elements that cannot be written produce no mapping element.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Integration
{
	public class ImportMappingGenerator : MappingGenerator<IImportMapping>
	{
		private readonly DataType parameterDataType;
		private readonly IAttr keyAttribute;
		private readonly INamedDocumentType importMappingDocumentType = ServiceLocator.ObsoleteResolve<DocumentTypeRegistry>().Get<ImportMapping>();

		/// <summary>
		/// Uses an unknown parameter type and no key attribute. The key attribute is only read in
		/// the branch where parameterDataType.IsKnown.
		/// </summary>
		public ImportMappingGenerator()
			: this(DataType.Unknown, null!)
		{
		}

		public ImportMappingGenerator(DataType parameterDataType, IAttr keyAttribute)
        {
            this.parameterDataType = parameterDataType;
            this.keyAttribute = keyAttribute;
        }

		public override IImportMapping Generate(IFolder folder, string suggestedName, MessageDefinition messageDefinition)
		{
			var name = folder.GetModule().GetUniqueDocumentName(importMappingDocumentType, suggestedName);
			var importMapping = new ImportMapping(folder, name);
			Init(importMapping, messageDefinition);
			return importMapping;
		}

		protected override void Init(IImportMapping mapping, MessageDefinition messageDefinition)
		{
			base.Init(mapping, messageDefinition);

			// The data type is assigned before UpdateParameterMappingElements runs, so that update
			// works from the new type. The key lookup below then searches the root's value
			// children for a parameter path.
			mapping.ParameterDataType = parameterDataType;
			new MappingElementGenerator(mapping).UpdateParameterMappingElements();

			var rootMappingElement = mapping.RootMappingElements.First();
			if (parameterDataType.IsKnown)
			{
				rootMappingElement.ObjectHandling = ObjectHandlingEnum.Find;
				rootMappingElement.ObjectHandlingBackup = ObjectHandlingBackupEnum.Create;
				rootMappingElement.ObjectHandlingBackupAllowOverride = true;

				// Only the first value child with a parameter path becomes the key.
				var attributeMappingElement = rootMappingElement.ValueChildren.FirstOrDefault(attribute => attribute.Path.IsParameterPath);
				if (attributeMappingElement != null)
				{
					attributeMappingElement.Attribute = keyAttribute;
					attributeMappingElement.IsKey = true;
				}
			}
			else
			{
				rootMappingElement.ObjectHandling = ObjectHandlingEnum.Create;
				rootMappingElement.ObjectHandlingBackup = ObjectHandlingBackupEnum.Create;
				rootMappingElement.ObjectHandlingBackupAllowOverride = false;
			}
		}

		protected override ValueMappingElement CreateValueMappingElement(IMappingElementContainer container, IElement element)
		{
			// Returning null makes the base class skip this element; for an object element its
			// whole subtree is left out.
			if (!element.CanWrite)
			{
				return null;
			}

			return MappingElementFactory.Create<ImportValueMappingElement>(container, element);
		}

		protected override ObjectMappingElement CreateObjectMappingElement(IMappingElementContainer container, IElement element)
		{
			if (!element.CanWrite)
			{
				return null;
			}

			var objectMappingElement = MappingElementFactory.Create<ImportObjectMappingElement>(container, element);
			objectMappingElement.ObjectHandling = ObjectHandlingEnum.Create;
			objectMappingElement.ObjectHandlingBackup = ObjectHandlingBackupEnum.Error;

			return objectMappingElement;
		}
	}
}
