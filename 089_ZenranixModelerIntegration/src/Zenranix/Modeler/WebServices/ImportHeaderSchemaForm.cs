/*
 * Holds the form state for choosing a header schema for a versioned service from one of three
 * sources: a predefined template with a named parameter set, an XML schema document selected in
 * the project, or an XSD file picked from disk. The constructor starts on the predefined source
 * with the first template and its first parameter set. CollectControls shows only the controls for
 * the current source and binds them to the properties. After ShowDialog returns true, callers read
 * the result through the properties or through GetSelectedSchemaText and GetSelectedParameters.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.UIFramework.Forms;

namespace Zenranix.Modeler.WebServices
{
    /// <summary>
    /// Wizard to select the header schema of a versioned service, either from a predefined template,
    /// an XML schema document in the project or an XSD file.
    /// </summary>
    public class ImportHeaderSchemaForm : DefaultFormSpec
    {
        #region Fields
        /// <summary>
        /// Used only as the context for the project document selector.
        /// </summary>
        private readonly VersionedService service;
        private readonly XmlTemplateManager templateManager;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ImportHeaderSchemaForm"/> class.
        /// </summary>
        /// <param name="service">The versioned service.</param>
        public ImportHeaderSchemaForm(VersionedService service)
        {
            this.service = service;
            this.HeaderSchemaSource = HeaderSchemaSource.Predefined;
            templateManager = new XmlTemplateManager();
            // FirstOrDefault leaves the schema null when there are no templates.
            SelectedHeaderSchema = templateManager.Names.FirstOrDefault();
            // This must come after the schema is set, since the parameter set is looked up by
            // schema name.
            SelectFirstParameterSet();
        }
        #endregion

        #region Properties
        public HeaderSchemaSource HeaderSchemaSource { get; private set; }

        public string SelectedHeaderSchema { get; private set; }

        /// <summary>
        /// Private, so callers get the parameters through GetSelectedParameters rather than the set
        /// name.
        /// </summary>
        private string SelectedParameterSet { get; set; }

        public MxXmlSchema SelectedSchema { get; private set; }

        public string SchemaFile { get; private set; }

        /// <summary>
        /// Gets the title of the form.
        /// </summary>
        public override string Title
        {
            get
            {
                return "Schema import wizard";
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Shows the wizard and returns whether the user confirmed it.
        /// </summary>
        public bool ShowDialog()
        {
            using (var form = new FormsForm(this))
            {
                // The using block disposes the form; only OK counts as confirmation, so Cancel or
                // closing returns false.
                return form.ShowDialog() == DialogResult.OK;
            }
        }

        /// <summary>
        /// Collects the controls.
        /// </summary>
        /// <param name="grp">The target group.</param>
        /// <param name="uiForm">The form.</param>
        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            GroupBaseUtil.AddRadioButtonsEnum<HeaderSchemaSource>(grp, "Source", false, null)
                .Get(() => this.HeaderSchemaSource)
                .Set(v => this.HeaderSchemaSource = v);

            // Only the group that matches the current source is added, chosen from the value at
            // the time the controls are collected.
            if (this.HeaderSchemaSource == HeaderSchemaSource.Predefined)
            {
                GroupBaseUtil.AddComboBoxString(grp, "Header schema", templateManager.Names, false)
                    .Get(() => SelectedHeaderSchema)
                    .Set(OnSetter);

                // Its choices are read for the schema that is selected when the controls are
                // collected.
                GroupBaseUtil.AddComboBoxString(grp, "Selected parameters", templateManager.GetParameterSetNames(SelectedHeaderSchema), false)
                    .Get(() => SelectedParameterSet)
                    .Set(v => SelectedParameterSet = v);
            }

            if (this.HeaderSchemaSource == HeaderSchemaSource.SchemaDocument)
            {
                // Shows the chosen document's name, or (None) before one is picked.
                GroupBaseUtil.AddTextBoxAndButton(grp, "XML schema document", "Select...", SelectSchemaDocument, true)
                    .Get(() => SelectedSchema != null ? SelectedSchema.Identifier.Name : "(None)");
            }

            if (this.HeaderSchemaSource == HeaderSchemaSource.File)
            {
                GroupBaseUtil.AddTextBoxAndButton(grp, "XSD file", "Select...", SelectXsdFile, true)
                    .Get(() => SchemaFile);
            }
        }

        private void OnSetter(string v)
        {
            // Changing the schema resets the parameter set to the first one of the new schema, so
            // a set name from the previous schema is never kept.
            SelectedHeaderSchema = v;
            SelectFirstParameterSet();
        }

        private void SelectSchemaDocument()
        {
            Option<MxXmlSchema> selection = CommonSelectors.SelectDocument<MxXmlSchema>(service, SelectedSchema, true, null, null, (ModuleCategory)3);
            // A cancelled selection has no value and keeps the earlier document.
            if (selection.HasValue)
            {
                SelectedSchema = selection.Value;
            }
        }

        private void SelectXsdFile()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.DefaultExt = "xsd";
            dialog.Filter = "XSD Files (*.xsd)|*.xsd|All Files (*.*)|*.*";
            dialog.RestoreDirectory = true;
            dialog.SupportMultiDottedExtensions = true;
            dialog.Title = "Import XSD File";
            // On cancel SchemaFile keeps its previous value, which is null until a file is chosen.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                SchemaFile = dialog.FileName;
            }
        }

        private void SelectFirstParameterSet()
        {
            // Null when the schema has no parameter sets.
            SelectedParameterSet = templateManager.GetParameterSetNames(SelectedHeaderSchema).FirstOrDefault();
        }

        /// <summary>
        /// Gets the text of the selected predefined header schema.
        /// </summary>
        public string GetSelectedSchemaText()
        {
            return templateManager.GetSchema(SelectedHeaderSchema);
        }

        /// <summary>
        /// Gets the parameters of the selected parameter set.
        /// </summary>
        public IList<string> GetSelectedParameters()
        {
            // When no set is selected, this returns an empty list instead of asking the template
            // manager.
            if (string.IsNullOrEmpty(SelectedParameterSet))
            {
                return new List<string>();
            }
            return templateManager.GetParameterSet(SelectedHeaderSchema, SelectedParameterSet);
        }
        #endregion
    }
}
