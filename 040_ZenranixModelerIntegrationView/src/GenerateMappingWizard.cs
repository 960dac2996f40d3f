/*
 * Runs the generate-mappings flow for a message definition. It proposes unique names, shows the
 * dialog, and creates the chosen import and export mapping documents in the container of the
 * message definition's container. Nothing is created when the dialog is cancelled.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataHub;
using Zenranix.Modeler.Integration.View;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
	public static class GenerateMappingWizard
	{
		public static void Generate(MessageDefinition messageDefinition, IDialogManager dialogManager, IDocumentTypeRegistry documentTypeRegistry)
		{
			var folder = messageDefinition.Container.Container;
			var module = messageDefinition.GetModule();
			// First throws InvalidOperationException if the registry holds no document type of
			// that kind.
			var exportMappingDocumentType = documentTypeRegistry.AllDocumentTypes.OfType<ExportMappingDocumentType>().First();
			var importMappingDocumentType = documentTypeRegistry.AllDocumentTypes.OfType<ImportMappingDocumentType>().First();

			// Import mapping is offered only when the root element is writable; otherwise its name
			// stays empty and the dialog starts with the option off and not editable.
			var allowImportMapping = messageDefinition.RootElement.CanWrite;
			// Default names append _Import or _Export to the message definition name and are made
			// unique within the module.
			var dialog = new GenerateMappingsDialog(allowImportMapping)
			{
				Module = module,
				ImportMappingName = allowImportMapping ? module.GetUniqueDocumentName(importMappingDocumentType, messageDefinition.Name + "_Import") : string.Empty,
				ExportMappingName = module.GetUniqueDocumentName(exportMappingDocumentType, messageDefinition.Name + "_Export")
			};

			if (!dialogManager.ShowEtoDialog(dialog))
			{
				return;
			}

			if (dialog.GenerateImportMapping)
			{
				var mappingGenerator = new ImportMappingGenerator();
				var importMapping = mappingGenerator.Generate(folder, dialog.ImportMappingName, messageDefinition);
				folder.AddDocument(importMapping, save: true, raiseStructureChanged: true);
			}

			if (dialog.GenerateExportMapping)
			{
				var mappingGenerator = new ExportMappingGenerator();
				var importMapping = mappingGenerator.Generate(folder, dialog.ExportMappingName, messageDefinition);
				folder.AddDocument(importMapping, save: true, raiseStructureChanged: true);
			}
		}
	}
}
