/*
 * A Windows Forms dialog that edits a generate-document action in a microflow: the output file
 * variable, where the language comes from, the target document type, the template, four optional
 * margin overrides, and an argument expression for each template parameter. The constructor copies
 * the action's state into the controls, the four margin fields and a list of mapping rows. Edits
 * stay in the form until OK, which validates the margins and writes everything back inside one
 * undo step. Cancel closes the dialog without touching the action. Choosing another template
 * rebuilds the mapping rows and refreshes the margin text boxes, because both are derived from the
 * template text box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DocumentTemplates.Documents;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Undo;
using TextBox = System.Windows.Forms.TextBox;

namespace Zenranix.Modeler.DocumentTemplates.GenerateDocumentAction
{
    /// <summary>
    /// Dialog bound to one action for its lifetime; the action is only written in btnOk_Click.
    /// </summary>
    public class GenerateDocumentActionForm : ModelerForm
    {
        private readonly GenerateDocumentAction action;
        /// <summary>
        /// Scope variables read once at construction; they are used for automatic argument picking
        /// and for expression editing.
        /// </summary>
        private readonly List<Variable> scopeVariables;
        /// <summary>
        /// Rows currently shown in the grid. FillGrid replaces this list, and the grid,
        /// EditArgument and btnOk_Click all work on these same item objects.
        /// </summary>
        private List<ParameterMappingItem> parameterMappings;
        /// <summary>
        /// Margin override expressions kept apart from the read-only text boxes. A null value means
        /// none has been entered yet, and CheckMargin rejects that when the matching override box
        /// is ticked.
        /// </summary>
        private MicroflowExpression _marginLeft;
        private MicroflowExpression _marginRight;
        private MicroflowExpression _marginTop;
        private MicroflowExpression _marginBottom;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnSelectTemplate;
        private System.Windows.Forms.TextBox txtTemplate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbDocumentType;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbFileVariable;
        private System.Windows.Forms.ComboBox cmbLanguageVariable;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton rbnCurrentUser;
        private System.Windows.Forms.RadioButton rbnProjectDefault;
        private System.Windows.Forms.RadioButton rbnVariable;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox chkOverrideLeftMargin;
        private System.Windows.Forms.TextBox txtLeft;
        private System.Windows.Forms.TextBox txtRight;
        private System.Windows.Forms.TextBox txtTop;
        private System.Windows.Forms.TextBox txtBottom;
        private System.Windows.Forms.CheckBox chkOverrideRightMargin;
        private System.Windows.Forms.CheckBox chkOverrideTopMargin;
        private System.Windows.Forms.CheckBox chkOverrideBottomMargin;
        private System.Windows.Forms.Button btnMarginLeft;
        private System.Windows.Forms.Button btnMarginRight;
        private System.Windows.Forms.Button btnMarginTop;
        private System.Windows.Forms.Button btnMarginBottom;
        private Zenranix.Modeler.Utility.Grids.Grid grdParameters;

        /// <summary>
        /// InitializeComponent must run first because every later step touches controls.
        /// txtTemplate is filled before the override boxes are set, because ticking a box raises
        /// CheckedChanged, and the margin update then reads the template. The explicit Update calls
        /// afterwards cover unticked boxes, since setting Checked to false when it is already false
        /// raises no event.
        /// </summary>
        public GenerateDocumentActionForm(GenerateDocumentAction action)
        {
            this.action = action;
            this.scopeVariables = action.Container.ScopeVariables;

            InitializeComponent();
            btnHelp.Image = Icons.Help;

            // Add available file variables
            foreach (var variable in action.Container.ScopeVariables)
            {
                // Only variables usable as a file document are offered. If FileVariableName
                // matches none of them, nothing is selected, and OK then stores an empty name.
                if (variable.DataType.CanBeUsedAs(action, GenerateDocumentAction.GetFileDocumentType()))
                {
                    cmbFileVariable.Items.Add(variable);
                    if (variable.Name == action.FileVariableName)
                        cmbFileVariable.SelectedItem = variable;
                }
            }

            // The combo box starts disabled and only the variable branch enables it;
            // rbnVariable_CheckedChanged keeps it in step after that.
            cmbLanguageVariable.Enabled = false;
            switch (action.LanguageSetting)
            {
                case LanguageSettingType.CurrentUser:
                    rbnCurrentUser.Checked = true;
                    break;
                case LanguageSettingType.ProjectDefault:
                    rbnProjectDefault.Checked = true;
                    break;
                // Any setting other than the two named ones is shown as the variable option.
                default:
                    cmbLanguageVariable.Enabled = true;
                    rbnVariable.Checked = true;
                    break;
            }
            // Add available variables to language drop down list
            foreach (var variable in action.Container.ScopeVariables)
            {
                if (variable.DataType.CanBeUsedAs(action, GenerateDocumentAction.LANGUAGE_TYPE()))
                {
                    cmbLanguageVariable.Items.Add(variable);
                    if (variable.Name == action.LanguageVariableName)
                        cmbLanguageVariable.SelectedItem = variable;
                }
            }

            // Init target document types
            var targetDocumentTypes = new List<DocumentTypeItem>();
            // One item per enum value. The binding lines below show NiceText and select the item
            // whose DocumentType equals the action's value.
            foreach (TargetDocumentType enumValue in Enum.GetValues(typeof(TargetDocumentType)))
            {
                targetDocumentTypes.Add(new DocumentTypeItem {DocumentType = enumValue});
            }

            cmbDocumentType.DataSource = targetDocumentTypes;
            cmbDocumentType.DisplayMember = "NiceText";
            cmbDocumentType.ValueMember = "DocumentType";
            cmbDocumentType.SelectedValue = action.DocumentType;

            // Concatenating with "" turns a null identifier into empty text instead of throwing.
            txtTemplate.Text = "" + action.DocumentTemplateId;

            _marginLeft = action.MarginLeftInInch;
            _marginRight = action.MarginRightInInch; 
            _marginTop = action.MarginTopInInch;
            _marginBottom = action.MarginBottomInInch;
            chkOverrideLeftMargin.Checked = action.OverrideLeftMargin;
            chkOverrideBottomMargin.Checked = action.OverrideBottomMargin;
            chkOverrideRightMargin.Checked = action.OverrideRightMargin;
            chkOverrideTopMargin.Checked = action.OverrideTopMargin;

            UpdateBottomMargin();
            UpdateLeftMargin();
            UpdateRightMargin();
            UpdateTopMargin();

            // InitGrid must run before the up-to-date check because RefreshParameterMappings calls
            // Find on parameterMappings, which FillGrid sets.
            InitGrid();

            if (!action.CheckParameterMappingUpToDate())
            {
                // informative message
                RefreshParameterMappings();
                Dialogs.Info("The parameter mappings have been updated because the document template was changed.");
            }
        }

        /// <summary>
        /// Keeps the stored mappings exactly as saved, looking up each widget's type in the current
        /// template. A widget the template no longer has, or every widget when no template
        /// resolves, is shown with DataType.Unknown.
        /// </summary>
        private void InitGrid()
        {
            var parameters = new Dictionary<string, DataType>();
            var template = GetSelectedTemplate();
            if (template != null)
                parameters = template.GetParameters();

            var parameterMappingItems = new List<ParameterMappingItem>();

            foreach (DocumentTemplateParameterMapping mapping in action.ParameterMappings)
            {
                var widgetType = parameters.GetOrDefault(mapping.WidgetName, DataType.Unknown);
                parameterMappingItems.Add(new ParameterMappingItem(mapping.WidgetName, widgetType, mapping.Argument));
            }

            FillGrid(parameterMappingItems);
        }
        
        /// <summary>
        /// Rebuilds one row per parameter of the selected template, keeping an existing argument
        /// when the widget name matches. For example, with template parameters A and B and current
        /// rows A ($x) and C, the result is A with $x, B with an automatic pick or no argument, and
        /// C dropped. With no template the grid becomes empty.
        /// </summary>
        private void RefreshParameterMappings()
        {
            var newParameterMappings = new List<ParameterMappingItem>();
            
            var template = GetSelectedTemplate();
            if (template != null)
            {
                var parameters = template.GetParameters();
                foreach (var parameter in parameters)
                {
                    string parameterName = parameter.Key;
                    DataType parameterType = parameter.Value;
    
                    MicroflowExpression argument = null;
                    ParameterMappingItem existingMapping = parameterMappings.Find(p => p.WidgetName == parameterName);
                    if (existingMapping != null)
                        argument = existingMapping.Argument;
                    
                    if (argument == null)
                    {
                        // scan for scope variables of the same type
                        var candidates = new List<Variable>();
                        foreach (var variable in scopeVariables)
                            if (variable.DataType.CanBeUsedAs(action, parameterType))
                                candidates.Add(variable);
                        // The pick is made only when exactly one scope variable fits the type.
                        // With zero or two matches the argument stays null, and the user must set
                        // it through EditArgument.
                        if (candidates.Count == 1) // automatically pick if there's exactly one candidate
                            argument = MicroflowExpression.FromString("$" + candidates[0].Name);
                    }
                    
                    newParameterMappings.Add(new ParameterMappingItem(parameterName, parameterType, argument));
                }    
            }

            FillGrid(newParameterMappings);
        }

        /// <summary>
        /// The grid gets a provider lambda over this same list, so in-place edits to items show in
        /// the grid and reach btnOk_Click.
        /// </summary>
        private void FillGrid(List<ParameterMappingItem> newParameterMappings)
        {
            parameterMappings = newParameterMappings;
            grdParameters.Init(() => newParameterMappings, InitGridConfig);
        }

        private void InitGridConfig(IGridConfig<ParameterMappingItem> config)
        {
            config.AddToolEditButton(EditArgument, "Edit argument");
            config.AddTextColumn("Widget", 10, p => p.WidgetName);
            config.AddTextColumn("Type", 10, p => p.Type.ToString());
            // Newlines are replaced so that a multi-line expression fits on one grid row.
            config.AddTextColumn("Argument", 10, p => p.Argument == null ? "" : p.Argument.ToString().Replace(Environment.NewLine, " "));
        }

        /// <summary>
        /// The grid passes the row object. The item is changed in place only when the editor
        /// returns OK; the expression context expects the parameter's own type.
        /// </summary>
        private void EditArgument(object obj)
        {
            var item = (ParameterMappingItem) obj;
            using (var form = new EditExpressionForm("Argument for parameter '" + item.WidgetName + "' (" + item.Type + ")",
                new MicroflowExpressionContext(action, scopeVariables, item.Type), item.Argument))
            {
                if (form.ShowDialog() == DialogResult.OK)
                    item.Argument = form.Expression;
            }
        }

        /// <summary>
        /// Returns null when the text does not parse as an identifier; otherwise it resolves the
        /// identifier relative to the action.
        /// </summary>
        private DocumentTemplate GetSelectedTemplate()
        {
            var templateId = DocumentTemplateIdentifier.FromString(txtTemplate.Text);
            if (templateId == null)
                return null;

            return IdentifierUtil.Resolve<DocumentTemplate>(templateId, action);
        }

        /// <summary>
        /// HasValue tells a cancelled selector apart from a choice. A chosen null value clears the
        /// template text to "". Mappings and margins are refreshed after the text changes because
        /// both read it.
        /// </summary>
        private void btnSelectForm_Click(object sender, EventArgs e)
        {
            var identifier =
                DocumentTemplateIdentifier.FromString(txtTemplate.Text);

            var oldTemplate = IdentifierUtil.Resolve<DocumentTemplate>(identifier, action);

            var result = CommonSelectors.SelectDocument<DocumentTemplate>(action, oldTemplate, true);
            if (result.HasValue)
            {
                txtTemplate.Text = result.Value?.Identifier.ToString() ?? "";
                RefreshParameterMappings();
                UpdateBottomMargin();
                UpdateLeftMargin();
                UpdateRightMargin();
                UpdateTopMargin();
            }
        }

        /// <summary>
        /// Validation runs before anything is written, so a failed check leaves the action
        /// unchanged and the dialog open.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if(!CheckForm())
                return;
            
            // Every assignment happens inside one UndoManager.Do, so the whole edit is undone as
            // one step.
            UndoManager.Do(action.GetMicroflow(), "edit generate document action", () =>
            {
                action.FileVariableName = cmbFileVariable.SelectedItem == null
                    ? ""
                    : ((Variable) cmbFileVariable.SelectedItem).Name;

                // The language variable name is cleared first, so that only the Variable setting
                // keeps a name.
                action.LanguageVariableName = "";
                if (rbnCurrentUser.Checked)
                    action.LanguageSetting = LanguageSettingType.CurrentUser;
                else if (rbnProjectDefault.Checked)
                    action.LanguageSetting = LanguageSettingType.ProjectDefault;
                else
                {
                    action.LanguageSetting = LanguageSettingType.Variable;
                    action.LanguageVariableName = cmbLanguageVariable.SelectedItem == null
                        ? ""
                        : ((Variable) cmbLanguageVariable.SelectedItem).Name;
                }

                // When a margin is not overridden, its expression is stored as "0", and any
                // expression edited in the form for it is dropped.
                action.OverrideLeftMargin = chkOverrideLeftMargin.Checked;
                action.MarginLeftInInch = chkOverrideLeftMargin.Checked ? _marginLeft : MicroflowExpression.FromString("0");

                action.OverrideRightMargin = chkOverrideRightMargin.Checked;
                action.MarginRightInInch = chkOverrideRightMargin.Checked ? _marginRight : MicroflowExpression.FromString("0");

                action.OverrideBottomMargin = chkOverrideBottomMargin.Checked;
                action.MarginBottomInInch = chkOverrideBottomMargin.Checked ? _marginBottom : MicroflowExpression.FromString("0");

                action.OverrideTopMargin = chkOverrideTopMargin.Checked;
                action.MarginTopInInch = chkOverrideTopMargin.Checked ? _marginTop : MicroflowExpression.FromString("0");

                // The cast works because ValueMember makes SelectedValue the DocumentType of the
                // bound item.
                action.DocumentType = (TargetDocumentType) cmbDocumentType.SelectedValue;
                action.DocumentTemplateId =
                    DocumentTemplateIdentifier.FromString(txtTemplate.Text);

                // Mappings are replaced as a whole, in the grid's row order, including rows whose
                // argument is still null.
                action.ClearParameterMappings();
                foreach (var mapping in parameterMappings)
                {
                    action.AddParameterMapping(new DocumentTemplateParameterMapping(action, mapping.WidgetName,
                        mapping.Argument));
                }
            });

            // Setting DialogResult before Close lets the caller of ShowDialog see OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Margins are checked in the order left, right, top, bottom; the first failure shows its
        /// error and stops the rest.
        /// </summary>
        private bool CheckForm()
        {
            if (!CheckMargin(chkOverrideLeftMargin, _marginLeft, "left margin"))
                return false;

            if (!CheckMargin(chkOverrideRightMargin, _marginRight, "right margin"))
                return false;

            if (!CheckMargin(chkOverrideTopMargin, _marginTop, "top margin"))
                return false;

            if (!CheckMargin(chkOverrideBottomMargin, _marginBottom, "bottom margin"))
                return false;

            return true;
        }

        /// <summary>
        /// A missing expression is an error only when its override box is ticked; an unticked
        /// margin passes whatever the field holds.
        /// </summary>
        private bool CheckMargin(System.Windows.Forms.CheckBox checkBox, MicroflowExpression expression, string what)
        {
            if (checkBox.Checked && expression == null)
            {
                Dialogs.Error("Please enter a value for the " + what + ".");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Keeps the language combo box usable only while the variable option is chosen.
        /// </summary>
        private void rbnVariable_CheckedChanged(object sender, EventArgs e)
        {
            cmbLanguageVariable.Enabled = rbnVariable.Checked;
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            OpenHelpPage();
        }

        /// <summary>
        /// The help page comes from the action, so the Help button opens the action's own page.
        /// </summary>
        protected override string GetHelpPageName()
        {
            return action.GetHelpPageName();
        }

        /// <summary>
        /// Like GetSelectedTemplate, but empty text returns null before parsing.
        /// </summary>
        private DocumentTemplate GetDocumentTemplate()
        {
            if (txtTemplate.Text == "")
                return null;

            DocumentTemplateIdentifier documentTemplateIdentifier =
                DocumentTemplateIdentifier.FromString(txtTemplate.Text);

            return IdentifierUtil.Resolve<DocumentTemplate>(documentTemplateIdentifier, action);
        }

        private void chkOverrideLeftMargin_CheckedChanged(object sender, EventArgs e)
        {
            UpdateLeftMargin();
        }

        /// <summary>
        /// The read-only box shows the template's left margin when not overridden, or "0" when no
        /// template resolves. When overridden it shows the local expression, and a null expression
        /// shows as empty text.
        /// </summary>
        private void UpdateLeftMargin()
        {
            if (!chkOverrideLeftMargin.Checked)
            {
                var documentTemplate = GetDocumentTemplate();
                txtLeft.Text = documentTemplate?.MarginLeftInInch.ToString() ?? "0";
            }
            else
            {
                txtLeft.Text = "" + _marginLeft;
            }
        }

        private void chkOverrideRightMargin_CheckedChanged(object sender, EventArgs e)
        {
            UpdateRightMargin();
        }

        /// <summary>
        /// Same rule as UpdateLeftMargin, for the right margin.
        /// </summary>
        private void UpdateRightMargin()
        {
            if (!chkOverrideRightMargin.Checked)
            {
                var documentTemplate = GetDocumentTemplate();
                txtRight.Text = documentTemplate?.MarginRightInInch.ToString() ?? "0";
            }
            else
            {
                txtRight.Text = "" + _marginRight;
            }
        }

        private void chkOverrideTopMargin_CheckedChanged(object sender, EventArgs e)
        {
            UpdateTopMargin();
        }

        /// <summary>
        /// Same rule as UpdateLeftMargin, for the top margin.
        /// </summary>
        private void UpdateTopMargin()
        {
            if (!chkOverrideTopMargin.Checked)
            {
                var documentTemplate = GetDocumentTemplate();
                txtTop.Text = documentTemplate?.MarginTopInInch.ToString() ?? "0";
            }
            else
            {
                txtTop.Text = "" + _marginTop;
            }
        }

        private void chkOverrideBottomMargin_CheckedChanged(object sender, EventArgs e)
        {
            UpdateBottomMargin();
        }

        /// <summary>
        /// Same rule as UpdateLeftMargin, for the bottom margin.
        /// </summary>
        private void UpdateBottomMargin()
        {
            if (!chkOverrideBottomMargin.Checked)
            {
                var documentTemplate = GetDocumentTemplate();
                txtBottom.Text = documentTemplate?.MarginBottomInInch.ToString() ?? "0";
            }
            else
            {
                txtBottom.Text = "" + _marginBottom;
            }
        }

        /// <summary>
        /// Ticking the box first raises CheckedChanged, which already shows the current override.
        /// If the editor is cancelled the box stays ticked, and with no expression yet OK will then
        /// report the missing left margin. The editor expects a decimal.
        /// </summary>
        private void btnMarginLeft_Click(object sender, EventArgs e)
        {
            chkOverrideLeftMargin.Checked = true;
            var context = new MicroflowExpressionContext(action, action.ScopeVariables, DataType.Decimal);
            using (var form = new EditExpressionForm("Override Left Margin In Inch Expression", context, _marginLeft))
            {
                if (form.ShowDialog() != DialogResult.OK) return;

                _marginLeft = form.Expression;
                UpdateLeftMargin();
            }
        }

        /// <summary>
        /// Same flow as btnMarginLeft_Click, for the right margin.
        /// </summary>
        private void btnMarginRight_Click(object sender, EventArgs e)
        {
            chkOverrideRightMargin.Checked = true;
            var context = new MicroflowExpressionContext(action, action.ScopeVariables, DataType.Decimal);
            using (var form =
                new EditExpressionForm("Override Right Margin In Inch Expression", context, _marginRight))
            {
                if (form.ShowDialog() != DialogResult.OK) return;

                _marginRight = form.Expression;
                UpdateRightMargin();
            }
        }

        /// <summary>
        /// Same flow as btnMarginLeft_Click, for the top margin.
        /// </summary>
        private void btnMarginTop_Click(object sender, EventArgs e)
        {
            chkOverrideTopMargin.Checked = true;
            var context = new MicroflowExpressionContext(action, action.ScopeVariables, DataType.Decimal);
            using (var form = new EditExpressionForm("Override Top Margin In Inch Expression", context, _marginTop))
            {
                if (form.ShowDialog() != DialogResult.OK) return;

                _marginTop = form.Expression;
                UpdateTopMargin();
            }
        }

        /// <summary>
        /// Same flow as btnMarginLeft_Click, for the bottom margin.
        /// </summary>
        private void btnMarginBottom_Click(object sender, EventArgs e)
        {
            chkOverrideBottomMargin.Checked = true;
            var context = new MicroflowExpressionContext(action, action.ScopeVariables, DataType.Decimal);
            using (var form =
                new EditExpressionForm("Override Bottom Margin In Inch Expression", context, _marginBottom))
            {
                if (form.ShowDialog() != DialogResult.OK) return;

                _marginBottom = form.Expression;
                UpdateBottomMargin();
            }
        }

        /// <summary>
        /// The components container owns the tooltip; the other controls are released by the base
        /// form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires their events. Because AcceptButton is btnOk,
        /// Enter runs btnOk_Click. btnCancel has DialogResult Cancel and no handler, so it closes
        /// the dialog without writing.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnSelectTemplate = new System.Windows.Forms.Button();
            this.txtTemplate = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbDocumentType = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbFileVariable = new System.Windows.Forms.ComboBox();
            this.cmbLanguageVariable = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.rbnCurrentUser = new System.Windows.Forms.RadioButton();
            this.rbnProjectDefault = new System.Windows.Forms.RadioButton();
            this.rbnVariable = new System.Windows.Forms.RadioButton();
            this.btnHelp = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.chkOverrideLeftMargin = new System.Windows.Forms.CheckBox();
            this.txtLeft = new System.Windows.Forms.TextBox();
            this.txtRight = new System.Windows.Forms.TextBox();
            this.txtTop = new System.Windows.Forms.TextBox();
            this.txtBottom = new System.Windows.Forms.TextBox();
            this.chkOverrideRightMargin = new System.Windows.Forms.CheckBox();
            this.chkOverrideTopMargin = new System.Windows.Forms.CheckBox();
            this.chkOverrideBottomMargin = new System.Windows.Forms.CheckBox();
            this.btnMarginLeft = new System.Windows.Forms.Button();
            this.btnMarginRight = new System.Windows.Forms.Button();
            this.btnMarginTop = new System.Windows.Forms.Button();
            this.btnMarginBottom = new System.Windows.Forms.Button();
            this.grdParameters = new Zenranix.Modeler.Utility.Grids.Grid();
            this.SuspendLayout();
            // 
            // btnSelectTemplate
            // 
            this.btnSelectTemplate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnSelectTemplate.Location = new System.Drawing.Point(529, 149);
            this.btnSelectTemplate.Name = "btnSelectTemplate";
            this.btnSelectTemplate.Size = new System.Drawing.Size(60, 20);
            this.btnSelectTemplate.TabIndex = 11;
            this.btnSelectTemplate.Text = "Select...";
            this.btnSelectTemplate.UseVisualStyleBackColor = true;
            this.btnSelectTemplate.Click += new System.EventHandler(this.btnSelectForm_Click);
            // 
            // txtTemplate
            // 
            this.txtTemplate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtTemplate.Location = new System.Drawing.Point(93, 150);
            this.txtTemplate.Name = "txtTemplate";
            this.txtTemplate.ReadOnly = true;
            this.txtTemplate.Size = new System.Drawing.Size(430, 20);
            this.txtTemplate.TabIndex = 10;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 153);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(51, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Template";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOk.Location = new System.Drawing.Point(433, 468);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 25;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(514, 468);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 26;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 126);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Document type";
            // 
            // cmbDocumentType
            // 
            this.cmbDocumentType.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cmbDocumentType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDocumentType.FormattingEnabled = true;
            this.cmbDocumentType.Location = new System.Drawing.Point(93, 123);
            this.cmbDocumentType.Name = "cmbDocumentType";
            this.cmbDocumentType.Size = new System.Drawing.Size(495, 21);
            this.cmbDocumentType.TabIndex = 8;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(5, 15);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "File";
            // 
            // cmbFileVariable
            // 
            this.cmbFileVariable.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cmbFileVariable.DisplayMember = "DisplayMember";
            this.cmbFileVariable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFileVariable.FormattingEnabled = true;
            this.cmbFileVariable.Location = new System.Drawing.Point(93, 12);
            this.cmbFileVariable.Name = "cmbFileVariable";
            this.cmbFileVariable.Size = new System.Drawing.Size(495, 21);
            this.cmbFileVariable.TabIndex = 1;
            this.cmbFileVariable.ValueMember = "VariableName";
            // 
            // cmbLanguageVariable
            // 
            this.cmbLanguageVariable.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cmbLanguageVariable.DisplayMember = "DisplayMember";
            this.cmbLanguageVariable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLanguageVariable.FormattingEnabled = true;
            this.cmbLanguageVariable.Location = new System.Drawing.Point(189, 87);
            this.cmbLanguageVariable.Name = "cmbLanguageVariable";
            this.cmbLanguageVariable.Size = new System.Drawing.Size(399, 21);
            this.cmbLanguageVariable.TabIndex = 6;
            this.cmbLanguageVariable.ValueMember = "VariableName";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(5, 42);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(62, 18);
            this.label4.TabIndex = 2;
            this.label4.Text = "Language";
            // 
            // rbnCurrentUser
            // 
            this.rbnCurrentUser.AutoSize = true;
            this.rbnCurrentUser.Location = new System.Drawing.Point(93, 42);
            this.rbnCurrentUser.Name = "rbnCurrentUser";
            this.rbnCurrentUser.Size = new System.Drawing.Size(82, 17);
            this.rbnCurrentUser.TabIndex = 3;
            this.rbnCurrentUser.TabStop = true;
            this.rbnCurrentUser.Text = "Current user";
            this.rbnCurrentUser.UseVisualStyleBackColor = true;
            // 
            // rbnProjectDefault
            // 
            this.rbnProjectDefault.AutoSize = true;
            this.rbnProjectDefault.Location = new System.Drawing.Point(93, 65);
            this.rbnProjectDefault.Name = "rbnProjectDefault";
            this.rbnProjectDefault.Size = new System.Drawing.Size(93, 17);
            this.rbnProjectDefault.TabIndex = 4;
            this.rbnProjectDefault.TabStop = true;
            this.rbnProjectDefault.Text = "Project default";
            this.rbnProjectDefault.UseVisualStyleBackColor = true;
            // 
            // rbnVariable
            // 
            this.rbnVariable.AutoSize = true;
            this.rbnVariable.Location = new System.Drawing.Point(93, 88);
            this.rbnVariable.Name = "rbnVariable";
            this.rbnVariable.Size = new System.Drawing.Size(63, 17);
            this.rbnVariable.TabIndex = 5;
            this.rbnVariable.TabStop = true;
            this.rbnVariable.Text = "Variable";
            this.rbnVariable.UseVisualStyleBackColor = true;
            this.rbnVariable.CheckedChanged += new System.EventHandler(this.rbnVariable_CheckedChanged);
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnHelp.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnHelp.Location = new System.Drawing.Point(8, 468);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(26, 23);
            this.btnHelp.TabIndex = 27;
            this.btnHelp.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolTip1.SetToolTip(this.btnHelp, "Help");
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // chkOverrideLeftMargin
            // 
            this.chkOverrideLeftMargin.AutoSize = true;
            this.chkOverrideLeftMargin.Location = new System.Drawing.Point(92, 178);
            this.chkOverrideLeftMargin.Name = "chkOverrideLeftMargin";
            this.chkOverrideLeftMargin.Size = new System.Drawing.Size(151, 17);
            this.chkOverrideLeftMargin.TabIndex = 12;
            this.chkOverrideLeftMargin.Text = "Override left margin in inch";
            this.chkOverrideLeftMargin.UseVisualStyleBackColor = true;
            this.chkOverrideLeftMargin.CheckedChanged += new System.EventHandler(this.chkOverrideLeftMargin_CheckedChanged);
            // 
            // txtLeft
            // 
            this.txtLeft.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtLeft.Location = new System.Drawing.Point(270, 176);
            this.txtLeft.MaxLength = int.MaxValue;
            this.txtLeft.Name = "txtLeft";
            this.txtLeft.ReadOnly = true;
            this.txtLeft.Size = new System.Drawing.Size(253, 20);
            this.txtLeft.TabIndex = 13;
            // 
            // txtRight
            // 
            this.txtRight.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtRight.Location = new System.Drawing.Point(270, 202);
            this.txtRight.MaxLength = int.MaxValue;
            this.txtRight.Name = "txtRight";
            this.txtRight.ReadOnly = true;
            this.txtRight.Size = new System.Drawing.Size(253, 20);
            this.txtRight.TabIndex = 16;
            // 
            // txtTop
            // 
            this.txtTop.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtTop.Location = new System.Drawing.Point(270, 229);
            this.txtTop.MaxLength = int.MaxValue;
            this.txtTop.Name = "txtTop";
            this.txtTop.ReadOnly = true;
            this.txtTop.Size = new System.Drawing.Size(253, 20);
            this.txtTop.TabIndex = 19;
            // 
            // txtBottom
            // 
            this.txtBottom.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtBottom.Location = new System.Drawing.Point(270, 256);
            this.txtBottom.MaxLength = int.MaxValue;
            this.txtBottom.Name = "txtBottom";
            this.txtBottom.ReadOnly = true;
            this.txtBottom.Size = new System.Drawing.Size(253, 20);
            this.txtBottom.TabIndex = 22;
            // 
            // chkOverrideRightMargin
            // 
            this.chkOverrideRightMargin.AutoSize = true;
            this.chkOverrideRightMargin.Location = new System.Drawing.Point(92, 206);
            this.chkOverrideRightMargin.Name = "chkOverrideRightMargin";
            this.chkOverrideRightMargin.Size = new System.Drawing.Size(157, 17);
            this.chkOverrideRightMargin.TabIndex = 15;
            this.chkOverrideRightMargin.Text = "Override right margin in inch";
            this.chkOverrideRightMargin.UseVisualStyleBackColor = true;
            this.chkOverrideRightMargin.CheckedChanged += new System.EventHandler(this.chkOverrideRightMargin_CheckedChanged);
            // 
            // chkOverrideTopMargin
            // 
            this.chkOverrideTopMargin.AutoSize = true;
            this.chkOverrideTopMargin.Location = new System.Drawing.Point(92, 232);
            this.chkOverrideTopMargin.Name = "chkOverrideTopMargin";
            this.chkOverrideTopMargin.Size = new System.Drawing.Size(152, 17);
            this.chkOverrideTopMargin.TabIndex = 18;
            this.chkOverrideTopMargin.Text = "Override top margin in inch";
            this.chkOverrideTopMargin.UseVisualStyleBackColor = true;
            this.chkOverrideTopMargin.CheckedChanged += new System.EventHandler(this.chkOverrideTopMargin_CheckedChanged);
            // 
            // chkOverrideBottomMargin
            // 
            this.chkOverrideBottomMargin.AutoSize = true;
            this.chkOverrideBottomMargin.BackColor = System.Drawing.SystemColors.Control;
            this.chkOverrideBottomMargin.Location = new System.Drawing.Point(92, 258);
            this.chkOverrideBottomMargin.Name = "chkOverrideBottomMargin";
            this.chkOverrideBottomMargin.Size = new System.Drawing.Size(169, 17);
            this.chkOverrideBottomMargin.TabIndex = 21;
            this.chkOverrideBottomMargin.Text = "Override bottom margin in inch";
            this.chkOverrideBottomMargin.UseVisualStyleBackColor = false;
            this.chkOverrideBottomMargin.CheckedChanged += new System.EventHandler(this.chkOverrideBottomMargin_CheckedChanged);
            // 
            // btnMarginLeft
            // 
            this.btnMarginLeft.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnMarginLeft.Location = new System.Drawing.Point(529, 176);
            this.btnMarginLeft.Name = "btnMarginLeft";
            this.btnMarginLeft.Size = new System.Drawing.Size(59, 20);
            this.btnMarginLeft.TabIndex = 14;
            this.btnMarginLeft.Text = "Edit...";
            this.btnMarginLeft.UseVisualStyleBackColor = true;
            this.btnMarginLeft.Click += new System.EventHandler(this.btnMarginLeft_Click);
            // 
            // btnMarginRight
            // 
            this.btnMarginRight.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnMarginRight.Location = new System.Drawing.Point(529, 203);
            this.btnMarginRight.Name = "btnMarginRight";
            this.btnMarginRight.Size = new System.Drawing.Size(59, 20);
            this.btnMarginRight.TabIndex = 17;
            this.btnMarginRight.Text = "Edit...";
            this.btnMarginRight.UseVisualStyleBackColor = true;
            this.btnMarginRight.Click += new System.EventHandler(this.btnMarginRight_Click);
            // 
            // btnMarginTop
            // 
            this.btnMarginTop.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnMarginTop.Location = new System.Drawing.Point(529, 229);
            this.btnMarginTop.Name = "btnMarginTop";
            this.btnMarginTop.Size = new System.Drawing.Size(59, 20);
            this.btnMarginTop.TabIndex = 20;
            this.btnMarginTop.Text = "Edit...";
            this.btnMarginTop.UseVisualStyleBackColor = true;
            this.btnMarginTop.Click += new System.EventHandler(this.btnMarginTop_Click);
            // 
            // btnMarginBottom
            // 
            this.btnMarginBottom.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnMarginBottom.Location = new System.Drawing.Point(529, 256);
            this.btnMarginBottom.Name = "btnMarginBottom";
            this.btnMarginBottom.Size = new System.Drawing.Size(59, 20);
            this.btnMarginBottom.TabIndex = 23;
            this.btnMarginBottom.Text = "Edit...";
            this.btnMarginBottom.UseVisualStyleBackColor = true;
            this.btnMarginBottom.Click += new System.EventHandler(this.btnMarginBottom_Click);
            // 
            // grdParameters
            // 
            this.grdParameters.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.grdParameters.Location = new System.Drawing.Point(8, 282);
            this.grdParameters.Name = "grdParameters";
            this.grdParameters.Size = new System.Drawing.Size(581, 180);
            this.grdParameters.TabIndex = 24;
            // 
            // GenerateDocumentActionForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(596, 494);
            this.Controls.Add(this.grdParameters);
            this.Controls.Add(this.btnMarginBottom);
            this.Controls.Add(this.btnMarginTop);
            this.Controls.Add(this.btnMarginRight);
            this.Controls.Add(this.btnMarginLeft);
            this.Controls.Add(this.chkOverrideBottomMargin);
            this.Controls.Add(this.chkOverrideTopMargin);
            this.Controls.Add(this.chkOverrideRightMargin);
            this.Controls.Add(this.txtBottom);
            this.Controls.Add(this.txtTop);
            this.Controls.Add(this.txtRight);
            this.Controls.Add(this.txtLeft);
            this.Controls.Add(this.chkOverrideLeftMargin);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.rbnVariable);
            this.Controls.Add(this.rbnProjectDefault);
            this.Controls.Add(this.rbnCurrentUser);
            this.Controls.Add(this.cmbLanguageVariable);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cmbFileVariable);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cmbDocumentType);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtTemplate);
            this.Controls.Add(this.btnSelectTemplate);
            this.MinimumSize = new System.Drawing.Size(385, 362);
            this.Name = "GenerateDocumentActionForm";
            this.Text = "Generate document";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Wrapper that binds the enum to the combo box: DocumentType is the value member and
        /// NiceText is the caption shown.
        /// </summary>
        private class DocumentTypeItem
        {
            [UsedImplicitly]
            public TargetDocumentType DocumentType { get; set; }

            [UsedImplicitly]
            public string NiceText
            {
                get { return EnumUtil.GetCaption(DocumentType); }
            }
        }

        /// <summary>
        /// One grid row. The widget name and type are fixed when the row is built; only Argument
        /// changes, and a null argument means the parameter has no mapping.
        /// </summary>
        private class ParameterMappingItem
        {
            private readonly string widgetName;
            private readonly DataType type;
            private MicroflowExpression argument;
                
            public ParameterMappingItem(string widgetName, DataType type, MicroflowExpression argument)
            {
                this.widgetName = widgetName;
                this.type = type;
                this.argument = argument;
            }
            
            public string WidgetName
            {
                get { return widgetName; }
            }

            public DataType Type
            {
                get { return type; }
            }

            public MicroflowExpression Argument
            {
                get { return argument; }
                set { argument = value; }
            }
        }
    }
}
