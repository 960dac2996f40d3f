/*
 * Wizard form for choosing a header schema from one of three sources: a predefined template with a
 * parameter set, an existing XML schema document in the project, or an XSD file on disk. The
 * source radio button decides which controls are collected. The caller reads the outcome through
 * the public selection properties and the getters. Predefined selection starts at the first
 * template and its first parameter set, and changing the template resets the parameter set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;

namespace Zenranix.Modeler.Integration.View
{
	public class ImportHeaderSchemaForm : DefaultFormSpec
	{
		private readonly VersionedService service;
		private readonly XmlTemplateManager templateManager;

		public HeaderSchemaSource HeaderSchemaSource { get; private set; }
		public string SelectedHeaderSchema { get; private set; }
		/// <summary>
		/// Kept in step with SelectedHeaderSchema by SelectFirstParameterSet; it is null when the
		/// template has no parameter sets.
		/// </summary>
		private string SelectedParameterSet { get; set; }
		public MxXmlSchema SelectedSchema { get; private set; }
		public string SchemaFile { get; private set; }

		public ImportHeaderSchemaForm(VersionedService service)
		{
			this.service = service;
			HeaderSchemaSource = HeaderSchemaSource.Predefined;
			templateManager = new XmlTemplateManager();
			SelectedHeaderSchema = templateManager.Names.FirstOrDefault();
			SelectFirstParameterSet();
		}

		public override string Title
		{
			get { return "Schema import wizard"; }
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			grp.AddRadioButtonsEnum<HeaderSchemaSource>("Source").Get(() => HeaderSchemaSource).Set(v => HeaderSchemaSource = v);

			if (HeaderSchemaSource == HeaderSchemaSource.Predefined)
			{
				grp.AddComboBoxString("Header schema", templateManager.Names).Get(() => SelectedHeaderSchema)
					.Set(OnSetter);
				// The parameter set list is fetched for the template selected at collection time,
				// so it reflects a new template only once the controls are collected again.
				grp.AddComboBoxString("Selected parameters", templateManager.GetParameterSetNames(SelectedHeaderSchema)).Get(() => SelectedParameterSet)
					.Set(v => SelectedParameterSet = v);
			}

			if (HeaderSchemaSource == HeaderSchemaSource.SchemaDocument)
			{
				// Shows the chosen document's name, or "(None)" until a document is selected.
				grp.AddTextBoxAndButton("XML schema document", "Select...", SelectSchemaDocument, true).Get(() => SelectedSchema != null ? SelectedSchema.Identifier.Name : "(None)");
			}

			if (HeaderSchemaSource == HeaderSchemaSource.File)
			{
				grp.AddTextBoxAndButton("XSD file", "Select...", SelectXsdFile, true).Get(() => SchemaFile);
			}
		}

		/// <summary>
		/// Template change handler. A parameter set name from the previous template need not exist
		/// in the new one, so the new template's first set is selected.
		/// </summary>
		private void OnSetter(string v)
		{
			SelectedHeaderSchema = v;
			SelectFirstParameterSet();
		}

		private void SelectSchemaDocument()
		{
			SelectorResult<MxXmlSchema> result = CommonSelectors.SelectDocument<MxXmlSchema>(service, SelectedSchema, true);
			// A cancelled selection keeps the previously chosen document.
			if (result.HasValue)
				SelectedSchema = result.Value;
		}

		private void SelectXsdFile()
		{
			var openDialog = new OpenFileDialog();
			openDialog.DefaultExt = "xsd";
			openDialog.Filter = "XSD Files (*.xsd)|*.xsd|All Files (*.*)|*.*";
			openDialog.RestoreDirectory = true;
			openDialog.SupportMultiDottedExtensions = true;
			openDialog.Title = "Import XSD File";
			if (openDialog.ShowDialog() == DialogResult.OK)
				SchemaFile = openDialog.FileName;
		}

		private void SelectFirstParameterSet()
		{
			SelectedParameterSet = templateManager.GetParameterSetNames(SelectedHeaderSchema).FirstOrDefault();
		}

		/// <summary>
		/// Reads the predefined template named by SelectedHeaderSchema whatever source is currently
		/// chosen.
		/// </summary>
		public string GetSelectedSchemaText()
		{
			return templateManager.GetSchema(SelectedHeaderSchema);
		}

		public IList<string> GetSelectedParameters()
		{
			// With no parameter set selected, an empty list is returned instead of looking up a
			// null or empty set name.
			if (String.IsNullOrEmpty(SelectedParameterSet))
				return new List<string>();
			else
				return templateManager.GetParameterSet(SelectedHeaderSchema, SelectedParameterSet);
		}
	}
}
