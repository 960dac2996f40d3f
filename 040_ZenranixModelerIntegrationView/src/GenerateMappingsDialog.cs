/*
 * Describes the dialog in which the user picks which mappings to generate and names them. The
 * caller sets Module and both names, shows the dialog, then reads the Generate flags and names.
 * Each checkbox and text box binds directly to those properties. Name validation is skipped for a
 * mapping that is not being generated, and OK stays disabled unless at least one mapping is
 * chosen.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataHub;
using Zenranix.Modeler.Integration.View;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
	internal class GenerateMappingsDialog : DefaultFormSpec
	{
		private readonly bool allowImportMapping;
		/// <summary>
		/// Both document types are looked up from the global registry once per dialog, for use in
		/// name validation.
		/// </summary>
		private readonly INamedDocumentType importMappingDocumentType = DocumentTypeRegistry.Instance.Get<ImportMapping>();
		private readonly INamedDocumentType exportMappingDocumentType = DocumentTypeRegistry.Instance.Get<ExportMapping>();

		public bool GenerateExportMapping { get; private set; } = true;

		public GenerateMappingsDialog(bool allowImportMapping)
		{
			this.allowImportMapping = allowImportMapping;
			// Import generation starts on only when allowed; for example, false leaves it
			// unchecked and makes its checkbox non-editable.
			GenerateImportMapping = allowImportMapping;
		}

		public override string Title => "Generate mappings";

		public IModule Module { get; set; }

		public bool GenerateImportMapping { get; private set; }

		public string ImportMappingName { get; set; }

		public string ExportMappingName { get; set; }

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			var groupGenerate = grp.AddGroupBox("Generate");

			var tableImport = groupGenerate.AddTable();
			tableImport.AddColumn(ColumnWidth.Absolute(120)).AddCheckBox("Import mapping").Get(() => GenerateImportMapping).Set(v => GenerateImportMapping = v).Editable(allowImportMapping);
			// Editable receives the flag's value at the moment the controls are collected, so the
			// text box's editability reflects the checkbox as of that moment.
			tableImport.AddColumn(ColumnWidth.AutoExpand).AddTextBox("Import mapping", null, true).ShowLabel(false).Get(() => ImportMappingName).Set(v => ImportMappingName = v).Editable(GenerateImportMapping)
				.Validate(ValidateImportMappingName);

			var tableExport = groupGenerate.AddTable();
			tableExport.AddColumn(ColumnWidth.Absolute(120)).AddCheckBox("Export mapping").Get(() => GenerateExportMapping).Set(v => GenerateExportMapping = v);
			tableExport.AddColumn(ColumnWidth.AutoExpand).AddTextBox("Export mapping", null, true).ShowLabel(false).Get(() => ExportMappingName).Set(v => ExportMappingName = v).Editable(GenerateExportMapping)
				.Validate(ValidateExportMappingName);
		}

		private Validation ValidateImportMappingName()
		{
			// Module must be set before validation runs. A mapping that is not being generated
			// counts as valid, a failing result becomes an error Validation, and null means no
			// problem.
			var result = GenerateImportMapping
				? Module.ValidateNewDocumentName(ImportMappingName, importMappingDocumentType)
				: Result.Success();

			return result.Successful ? null : Validation.FromResult(ValidationType.Error, result);
		}

		private Validation ValidateExportMappingName()
		{
			var result = GenerateExportMapping
				? Module.ValidateNewDocumentName(ExportMappingName, exportMappingDocumentType)
				: Result.Success();

			return result.Successful ? null : Validation.FromResult(ValidationType.Error, result);
		}

		public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
		{
			yield return new OkButton().Enabled(GenerateImportMapping || GenerateExportMapping);
			yield return new CancelButton();
		}
	}
}
