/*
 * Dialog that edits a mapping's call to a microflow: the user picks a microflow, and a grid lists
 * its parameters, each with a drop-down of the mapping arguments whose type fits. In import mode
 * each parameter is bound to an element path; otherwise it is bound to a level of parent, and only
 * the matching column is shown. FillGrid rebuilds the grid from the call's stored mappings at
 * construction. RefreshParameterMappings rebuilds it from the microflow's current parameters after
 * a new selection or a changed microflow. Nothing is written back to the call until OK, which
 * replaces all its parameter mappings with the grid's rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
    /// <summary>
    /// Dialog for specifying call to microflow in mapping
    /// </summary>
    public class MappingMicroflowCallForm : ModelerForm
    {
        /// <summary>
        /// Creates an instance of an import call to the specified microflow.
        /// </summary>
        /// <param name="microflowCall">mapping item microflow call</param>
        /// <param name="arguments">mapping item arguments</param>
        public MappingMicroflowCallForm(IMappingMicroflowCall microflowCall,  List<IMappingArgumentItem> arguments)
        {
            // Must run first, because FillGrid below uses the grid and its columns, which exist
            // only after InitializeComponent.
            this.InitializeComponent();

            this.microflowCall = microflowCall;
            this.arguments = arguments;

            // Fixed for the dialog's lifetime, this flag chooses between path arguments (import)
            // and level-of-parent arguments in every later step.
            this.isImport = microflowCall.Container.IsImport;

            // string.Concat turns a null microflow id into an empty string, so an unset call shows
            // an empty box.
            this.txtMicroFlowId.Text = string.Concat(microflowCall.MicroflowId);
            this.FillGrid(microflowCall.ParameterMappings);
        }

        private void FillGrid(IList<IMappingMicroflowParameter> parameterMappings)
        {
            // Maps parameter names of the microflow currently named in the text box to their
            // types; Dictionary.Add throws if two parameters share a name. With no resolvable
            // microflow the map stays empty.
            Dictionary<string, DataType> microflowParameterTypes = new Dictionary<string, DataType>();

            IMicroflow microfow = this.GetMicroFlowFromUI();
            if (microfow != null)
            {
                foreach (IMicroflowParameter microflowParameter in microfow.GetParameters())
                {
                    microflowParameterTypes.Add(microflowParameter.Name, microflowParameter.Type);
                }
            }

            // Only one argument column is visible: paths for import, levels of parent otherwise.
            // Both are still filled for every row.
            this.colPath.Visible = this.isImport;
            this.colLevelOfParent.Visible = !this.isImport;
            this.grdMappings.RowCount = parameterMappings.Count;
            for (int i = 0; i < parameterMappings.Count; i++)
            {
                DataGridViewRow row = this.grdMappings.Rows[i];
                IMappingMicroflowParameter parameterMapping = parameterMappings[i];

                row.Cells[this.colParameter.Index].Value = parameterMapping.ParameterId.Name;

                DataType parameterType;
                microflowParameterTypes.TryGetValue(parameterMapping.ParameterId.Name, out parameterType);
                row.Cells[this.colParameterType.Index].Value = parameterType.ToString();

                var viewableArguments = new List<IMappingArgumentItem>();
                // Each drop-down starts with a placeholder item whose path is "-", so an unbound
                // parameter still has a selectable value. The other items are only the arguments
                // whose type can be used as this parameter's type.
                viewableArguments.Add(new MappingArgumentItem(0, new ElementPath(new XmlQualifiedName("-"), new XmlQualifiedName("")), DataType.Void));

                foreach (var argument in this.arguments)
                {
                    if (argument.Type.CanBeUsedAs(parameterType))
                    {
                        viewableArguments.Add(argument);
                    }
                }

                DataGridViewComboBoxCell cbCell = (DataGridViewComboBoxCell)row.Cells[this.colPath.Index];
                cbCell.DataSource = viewableArguments;
                cbCell.DisplayMember = "PathCaption";
                cbCell.DropDownWidth = 400;

                // Both combo cells share the same item list and differ only in which property they
                // display and store.
                DataGridViewComboBoxCell cbCell2 = (DataGridViewComboBoxCell)row.Cells[this.colLevelOfParent.Index];
                cbCell2.DataSource = viewableArguments;
                cbCell2.DisplayMember = "LevelOfParentCaption";
                cbCell2.DropDownWidth = 400;

                IMappingArgumentItem argumentItem;
                // The stored binding is found by path equality for import and by level of parent
                // otherwise. If no visible item matches, for example because the argument's type
                // no longer fits, the cell falls back to the placeholder path or to level 0.
                if (this.isImport)
                {
                    argumentItem = viewableArguments.FirstOrDefault(a => a.Path.Equals(parameterMapping.ValueElementPath));
                }
                else
                {
                    argumentItem = viewableArguments.FirstOrDefault(a => a.LevelOfParent == parameterMapping.LevelOfParent);
                }

                cbCell.ValueMember = "Path";
                cbCell.Value = argumentItem == null ? new ElementPath(new XmlQualifiedName("-"), new XmlQualifiedName("")) : argumentItem.Path;

                cbCell2.ValueMember = "LevelOfParent";
                cbCell2.Value = argumentItem == null ? 0 : argumentItem.LevelOfParent;
            }
        }

        private void MicroFlowCallForm_Shown(object sender, EventArgs e)
        {
            // When the stored mappings no longer match the microflow's parameters, the grid is
            // rebuilt and the user is told, before anything else happens.
            if (!this.microflowCall.CheckParameters())
            {
                this.RefreshParameterMappings();

                Dialogs.Info("The parameter mapping has been updated because the microflow was changed.");
            }

            // A call without a microflow opens the selector straight away.
            if (this.microflowCall.MicroflowId == null)
            {
                this.btnSelectMicroFlow.PerformClick();
            }
        }

        private void RefreshParameterMappings()
        {
            IMicroflow microflow = this.GetMicroFlowFromUI();
            if (microflow == null)
            {
                // Without a resolvable microflow there is nothing to bind, so all rows are
                // removed.
                this.grdMappings.RowCount = 0;
                return;
            }

            List<IMappingMicroflowParameter> parameterMappings = new List<IMappingMicroflowParameter>();
            foreach (IMicroflowParameter microflowParameter in microflow.GetParameters())
            {
                // Parameters with an empty name or an unknown type get no row.
                if (microflowParameter.Name == string.Empty)
                {
                    continue;
                }

                if (microflowParameter.Type.IsUnknown)
                {
                    continue;
                }

                int levelOfParent = 0;
                IElementPath valuePath = null;

                // Carries over the current choice from the row with the same parameter name, so
                // selections survive a refresh. A new parameter starts with no path and level 0.
                foreach (DataGridViewRow row in this.grdMappings.Rows)
                {
                    if (microflowParameter.Name != (string)row.Cells[this.colParameter.Index].Value)
                    {
                        continue;
                    }

                    valuePath = (IElementPath)row.Cells[this.colPath.Index].Value;
                    levelOfParent = (int) row.Cells[this.colLevelOfParent.Index].Value;
                    break;
                }

                // These mapping objects only feed the grid; the call itself is changed only in
                // btnOK_Click.
                MappingMicroflowParameter parameterMapping = new MappingMicroflowParameter(this.microflowCall, (MicroflowParameterIdentifier)microflowParameter.Identifier, valuePath, levelOfParent);
                parameterMappings.Add(parameterMapping);
            }

            this.FillGrid(parameterMappings);


            //Argument checking
            if (isImport)
            {
                foreach (DataGridViewRow row in this.grdMappings.Rows)
                {
                    DataGridViewComboBoxCell cbCell = (DataGridViewComboBoxCell)row.Cells[this.colPath.Index];
                    //Exact one item (the not available one) is loaded, thus we can assume that the argument was not filled in yet
                    if (cbCell.Items.Count == 2)
                    {
                        // Index 0 is the placeholder, so with two items the single argument whose
                        // type fits is chosen automatically.
                        cbCell.Value = ((IMappingArgumentItem)cbCell.Items[1]).Path;
                    }
                    else
                    {
                        // Otherwise the first candidate whose last element name, or whose whole
                        // path turned into a valid name, equals the parameter name is chosen.
                        // These are the same forms of name that CreateNewCustomObjectHandler gives
                        // to a new microflow's parameters. With no match the cell keeps its value.
                        string cellValue = (string)row.Cells[colParameter.Name].Value;
                        foreach (IMappingArgumentItem argItem in cbCell.Items)
                        {
                            if (argItem.Path.LastStep.QualifiedElementName.Name == cellValue || NameUtil.ReplaceInvalidChars(argItem.Path.ToString(), true) == cellValue)
                            {
                                cbCell.Value = argItem.Path;
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (DataGridViewRow row in this.grdMappings.Rows)
                {
                    DataGridViewComboBoxCell cbCell = (DataGridViewComboBoxCell)row.Cells[this.colPath.Index];
                    //Exact one item (the not available one) is loaded, thus we can assume that the argument was not filled in yet
                    if (cbCell.Items.Count == 2)
                    {
                        cbCell.Value = ((IMappingArgumentItem)cbCell.Items[1]).LevelOfParent;
                    }
                }
            }
        }

        private IMicroflow GetMicroFlowFromUI()
        {
            // The text box is the dialog's only record of the chosen microflow. A text that does
            // not give an id yields null; otherwise the id is resolved relative to the call.
            MicroflowIdentifier id = MicroflowIdentifier.FromString(this.txtMicroFlowId.Text);
            if (id == null)
            {
                return null;
            }

            return IdentifierUtil.Resolve(id, this.microflowCall);
        }

        private void btnSelectMicroFlow_Click(object sender, EventArgs e)
        {
            IMicroflow microflow = IdentifierUtil.ApplyResolve(
                MicroflowIdentifier.FromString(this.txtMicroFlowId.Text), this.microflowCall);

            // Nothing changes unless select has a value, and a null value clears the box.
            // CreateNewCustomObjectHandler is passed along to fill in the parameters of a
            // microflow created from the selector.
            var select = CommonSelectors.SelectMicroflow(this.microflowCall, microflow, true, null, this.CreateNewCustomObjectHandler);
            if (select.HasValue)
            {
                this.txtMicroFlowId.Text = select.Value == null ? "" : select.Value.Identifier.ToString();
                this.RefreshParameterMappings();
            }
        }

        private bool CreateNewCustomObjectHandler(Microflow microflow)
        {
            List<IMappingArgumentItem> checkedArguments = null;
            using (MappingMicroflowArgumentsForm form = new MappingMicroflowArgumentsForm(this.isImport, this.arguments))
            {
                // Returning false when the argument dialog is not confirmed leaves the new
                // microflow's parameters untouched.
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }

                checkedArguments = form.CheckedArguments.ToList();
            }

            const string PARAMETER_NAME_PLACEHOLDER = "XMLMappingParameter";
            const string PARENT_NAME_PLACEHOLDER = "XMLMappingParent";

            List<NameAndType> microflowParameters = new List<NameAndType>();

            List<string> argumentNames = new List<string>();
            // Last element names of all checked arguments, used below to spot names that occur
            // more than once.
            if (isImport)
            {
                foreach (IMappingArgumentItem argument in checkedArguments)
                {
                    argumentNames.Add(argument.Path.LastStep.QualifiedElementName.Name);
                }
            }

            foreach (IMappingArgumentItem argument in checkedArguments)
            {
                string name;
                if (this.isImport)
                {
                    // Parameter and parent keys get fixed names instead of an element name.
                    if (argument.Path.IsParameterKey)
                    {
                        name = PARAMETER_NAME_PLACEHOLDER;
                    }
                    else if (argument.Path.IsParentKey)
                    {
                        name = PARENT_NAME_PLACEHOLDER;
                    }
                    else
                    {
                        name = argument.Path.LastStep.QualifiedElementName.Name;

                        // Name should not contain () as this is used in the mapping to distinguish collections
                        name = name.Replace("(", "").Replace(")", "");

                        // Example: two checked paths that both end in an element called Name both
                        // yield the name Name, so each of those parameters gets a name built from
                        // its full path instead.
                        if (argumentNames.Count(n => n == name) > 1)
                        {
                            // The same 'Name' for a different path, this is not allowed, while this is technically fine as we use the path when calling the Microflow.
                            // Use a different name based on the path
                            name = NameUtil.ReplaceInvalidChars(argument.Path.ToString().Replace("(", "").Replace(")", ""), true);
                        }

                    }
                }
                else
                {
                    // Names come from the argument type, with _2, _3 and so on added on clashes:
                    // three arguments whose type gives Order become Order, Order_2 and Order_3.
                    string prefix = argument.Type.ToParameterName();
                    name = prefix;
                    int indexPostfix = 2;
                    while (microflowParameters.Any(nt => nt.Name == name))
                    {
                        name = string.Format("{0}_{1}", prefix, indexPostfix++);
                    }
                }

                var parameter = new NameAndType(name, argument.Type);
                microflowParameters.Add(parameter);
            }

            var objectType = this.microflowCall.Container.Entity;
            // The new microflow returns a list of the container's entity only for a non-import
            // container that is many; otherwise it returns a single object of that entity.
            bool isManyUsingArguments = !this.isImport && this.microflowCall.Container.IsMany;
            DataType returnType = isManyUsingArguments ? DataType.List(objectType) : DataType.Object(objectType);

            microflow.InitParametersAndReturnType(microflowParameters, returnType);

            return true;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {

            MicroflowIdentifier microflowId = MicroflowIdentifier.FromString(this.txtMicroFlowId.Text);
            this.microflowCall.MicroflowId = microflowId;
            // All existing parameter mappings are replaced by the grid rows; with no microflow
            // chosen the call keeps none.
            this.microflowCall.ClearParameterMappings();

            if (microflowId != null)
            {
                for (int i = 0; i < grdMappings.RowCount; i++)
                {
                    DataGridViewRow row = this.grdMappings.Rows[i];

                    string parameterName = (string) row.Cells[this.colParameter.Index].Value;
                    // Import rows store the chosen path and level -1; other rows store an empty
                    // path and the chosen level.
                    IElementPath valuePath = this.isImport ? (IElementPath)row.Cells[this.colPath.Index].Value : new ElementPath();
                    int levelOfParent = this.isImport ? -1 : (int)row.Cells[this.colLevelOfParent.Index].Value;

                    MicroflowParameterIdentifier parameterId = new MicroflowParameterIdentifier(microflowId, parameterName);

                    MappingMicroflowParameter parameterMapping = new MappingMicroflowParameter(this.microflowCall, parameterId, valuePath, levelOfParent);
                    this.microflowCall.AddParameterMapping(parameterMapping);
                }
            }

            // Cancel closes through CancelButton and never reaches this handler, so the call's
            // microflow and mappings are written only here.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both argument columns carry the header Argument because FillGrid shows only one of them.
        /// The Shown event is wired to MicroFlowCallForm_Shown here.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtMicroFlowId = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSelectMicroFlow = new System.Windows.Forms.Button();
            this.grdMappings = new System.Windows.Forms.DataGridView();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.colParameter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colParameterType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPath = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colLevelOfParent = new System.Windows.Forms.DataGridViewComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.grdMappings)).BeginInit();
            this.SuspendLayout();
            // 
            // txtMicroFlowId
            // 
            this.txtMicroFlowId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMicroFlowId.Location = new System.Drawing.Point(74, 6);
            this.txtMicroFlowId.Name = "txtMicroFlowId";
            this.txtMicroFlowId.ReadOnly = true;
            this.txtMicroFlowId.Size = new System.Drawing.Size(387, 20);
            this.txtMicroFlowId.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Microflow";
            // 
            // btnSelectMicroFlow
            // 
            this.btnSelectMicroFlow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectMicroFlow.Location = new System.Drawing.Point(467, 6);
            this.btnSelectMicroFlow.Name = "btnSelectMicroFlow";
            this.btnSelectMicroFlow.Size = new System.Drawing.Size(60, 20);
            this.btnSelectMicroFlow.TabIndex = 2;
            this.btnSelectMicroFlow.Text = "Select...";
            this.btnSelectMicroFlow.UseVisualStyleBackColor = true;
            this.btnSelectMicroFlow.Click += new System.EventHandler(this.btnSelectMicroFlow_Click);
            // 
            // grdMappings
            // 
            this.grdMappings.AllowUserToAddRows = false;
            this.grdMappings.AllowUserToDeleteRows = false;
            this.grdMappings.AllowUserToResizeRows = false;
            this.grdMappings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grdMappings.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grdMappings.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.grdMappings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdMappings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colParameter,
            this.colParameterType,
            this.colPath,
            this.colLevelOfParent});
            this.grdMappings.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.grdMappings.Location = new System.Drawing.Point(6, 32);
            this.grdMappings.Name = "grdMappings";
            this.grdMappings.RowHeadersVisible = false;
            this.grdMappings.Size = new System.Drawing.Size(521, 213);
            this.grdMappings.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(371, 251);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(452, 251);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // colParameter
            // 
            this.colParameter.HeaderText = "Parameter";
            this.colParameter.Name = "colParameter";
            this.colParameter.ReadOnly = true;
            // 
            // colParameterType
            // 
            this.colParameterType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colParameterType.HeaderText = "Type";
            this.colParameterType.Name = "colParameterType";
            this.colParameterType.ReadOnly = true;
            // 
            // colPath
            // 
            this.colPath.HeaderText = "Argument";
            this.colPath.Name = "colValue";
            // 
            // colLevelOfParent
            // 
            this.colLevelOfParent.HeaderText = "Argument";
            this.colLevelOfParent.Name = "LevelOfParent";
            // 
            // MappingMicroFlowCallForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(533, 280);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grdMappings);
            this.Controls.Add(this.btnSelectMicroFlow);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtMicroFlowId);
            this.Name = "MappingMicroFlowCallForm";
            this.Text = "Microflow To Obtain Object";
            this.Shown += new System.EventHandler(this.MicroFlowCallForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.grdMappings)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private readonly IMappingMicroflowCall microflowCall;
        /// <summary>
        /// Arguments offered in every drop-down and in the argument dialog for new microflows; each
        /// row filters them by type.
        /// </summary>
        private readonly List<IMappingArgumentItem> arguments;
        private readonly bool isImport;
        private IContainer components;
        private TextBox txtMicroFlowId;
        private Label label1;
        private Button btnSelectMicroFlow;
        private DataGridView grdMappings;
        private Button btnOK;
        private Button btnCancel;
        private DataGridViewTextBoxColumn colParameter;
        private DataGridViewTextBoxColumn colParameterType;
        private DataGridViewComboBoxColumn colPath;
        private DataGridViewComboBoxColumn colLevelOfParent;
    }
}
