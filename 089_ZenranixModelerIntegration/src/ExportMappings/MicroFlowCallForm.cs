/*
 * Shows a dialog for choosing the microflow that obtains objects and for mapping each of its
 * parameters to an argument picked by level of parent. The chosen microflow lives only in the
 * read-only text box until OK, and GetMicroFlowFromUI resolves it from there. FillGrid builds one
 * row per mapping with a combo box of type-compatible arguments. RefreshParameterMappings rebuilds
 * those rows whenever the microflow changes, carrying earlier choices across by parameter name.
 * Nothing is written back to the MicroflowCall until btnOK_Click replaces its id and all its
 * mappings in one pass.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ExportMappings {
    public class MicroFlowCallForm : ModelerForm {
        /// <summary>
        /// Call being edited; the form reads it on open and changes it only in btnOK_Click.
        /// </summary>
        private readonly MicroflowCall call;
        /// <summary>
        /// Candidate arguments for every combo box; each is offered only where its type can be used
        /// as the parameter's type.
        /// </summary>
        private readonly List<ArgumentItem> arguments;

        private IContainer components;
        private TextBox txtMicroFlowId;
        private Label label1;
        private Button btnSelectMicroFlow;
        private DataGridView grdMappings;
        private Button btnOK;
        private Button btnCancel;
        private DataGridViewTextBoxColumn colParameter;
        private DataGridViewTextBoxColumn colParameterType;
        private DataGridViewComboBoxColumn colValue;

        public MicroFlowCallForm(MicroflowCall call, List<ArgumentItem> arguments) {
            InitializeComponent();
            this.call = call;
            this.arguments = arguments;
            txtMicroFlowId.Text = Convert.ToString(call.MicroflowId);
            // Fills the grid from the stored mappings; the Shown handler later replaces them if
            // they no longer match the microflow.
            FillGrid(call.ParameterMappings);
        }

        /// <summary>
        /// Parameter types come from the microflow named in the text box, not from the mappings, so
        /// a mapping whose parameter is gone gets a null type and no real candidates.
        /// </summary>
        private void FillGrid(IList<MicroflowCallParameterMapping> parameterMappings) {
            var paramTypes = new Dictionary<string, DataType>();
            var microFlowFromUI = GetMicroFlowFromUI();
            if (microFlowFromUI != null) {
                foreach (var tuple in microFlowFromUI.GetParameters()) {
                    paramTypes.Add(tuple.Name, tuple.Type);
                }
            }

            grdMappings.RowCount = parameterMappings.Count;
            for (int i = 0; i < parameterMappings.Count; i++) {
                var row = grdMappings.Rows[i];
                var parameterMapping = parameterMappings[i];
                row.Cells[colParameter.Index].Value = parameterMapping.ParameterId.Name;
                DataType paramType;
                // On a miss, TryGetValue leaves paramType at its default, and the check below then
                // offers only the placeholder.
                paramTypes.TryGetValue(parameterMapping.ParameterId.Name, out paramType);
                row.Cells[colParameterType.Index].Value = Convert.ToString(paramType);

                var cbcell = (DataGridViewComboBoxCell)row.Cells[colValue.Index];
                var sources = new List<ArgumentItem>();
                // Leading placeholder built from 0 and DataType.Void, offered even when no
                // argument fits, so the fallback value 0 below always has a matching item.
                sources.Add(new ArgumentItem(0, DataType.Void));
                foreach (var argument in arguments) {
                    if (paramType != null && argument.Type.CanBeUsedAs(paramType)) {
                        sources.Add(argument);
                    }
                }
                cbcell.DataSource = sources;
                cbcell.DisplayMember = "Caption";
                cbcell.ValueMember = "LevelOfParent";
                cbcell.DropDownWidth = 400;
                // Keeps the stored level only if it is still among the compatible sources;
                // otherwise the cell drops back to 0, which Check reports as a missing argument.
                var selectedSource = sources.Find(a => a.LevelOfParent == parameterMapping.LevelOfParent);
                cbcell.Value = (selectedSource == null) ? 0 : selectedSource.LevelOfParent;
            }
        }

        private void MicroFlowCallForm_Shown(object sender, EventArgs e) {
            // Runs after the form is visible so the info message and the selector dialog appear
            // over it.
            if (!call.CheckParameters()) {
                RefreshParameterMappings();
                Dialogs.Info("The parameter mapping has been updated because the microflow was changed.");
            }
            if (call.MicroflowId == null) {
                // With no microflow chosen yet, the selector opens at once rather than leaving an
                // empty grid.
                btnSelectMicroFlow.PerformClick();
            }
        }

        /// <summary>
        /// Rebuilds the rows from the current microflow's parameters and skips those with an empty
        /// name or unknown type. A parameter keeps the argument already chosen in a row of the same
        /// name, else it gets 0.
        /// </summary>
        private void RefreshParameterMappings() {
            var microflow = GetMicroFlowFromUI();
            if (microflow == null) {
                grdMappings.RowCount = 0;
                return;
            }

            var list = new List<MicroflowCallParameterMapping>();
            foreach (var parameter in microflow.GetParameters()) {
                if ((parameter.Name == "") || (parameter.Type.IsUnknown)) {
                    continue;
                }

                var argId = 0;
                foreach (DataGridViewRow row in grdMappings.Rows) {
                    if (parameter.Name == ((string)row.Cells[colParameter.Index].Value)) {
                        argId = (int)row.Cells[colValue.Index].Value;
                        break;
                    }
                }
                list.Add(new MicroflowCallParameterMapping(call, (MicroflowParameterIdentifier)parameter.Identifier, argId));
            }
            FillGrid(list);
            foreach (DataGridViewRow row in grdMappings.Rows) {
                var cbcell = (DataGridViewComboBoxCell)row.Cells[colValue.Index];
                // Two items means the placeholder plus exactly one compatible argument. That
                // argument is chosen at once. For example, a new row with value 0 and one
                // candidate at level 1 becomes 1.
                if (cbcell.Items.Count == 2) {
                    cbcell.Value = ((ArgumentItem)cbcell.Items[1]).LevelOfParent;
                }
            }
        }

        /// <summary>
        /// Returns null when the text box holds no parseable identifier or the identifier resolves
        /// to nothing.
        /// </summary>
        private Microflow GetMicroFlowFromUI() {
            var identifier = MicroflowIdentifier.FromString(txtMicroFlowId.Text);
            if (identifier == null) {
                return null;
            }
            return identifier.Resolve(call);
        }

        private void btnSelectMicroFlow_Click(object sender, EventArgs e) {
            var identifier = MicroflowIdentifier.FromString(txtMicroFlowId.Text);
            var option = CommonSelectors.SelectMicroflow(call, identifier.ApplyResolve(call), true, null, CreateNewObjectObtainmentFlow);
            // HasValue means the user confirmed. A null value then means no microflow, which
            // empties the text box, and the refresh then clears the grid.
            if (option.HasValue) {
                txtMicroFlowId.Text = (option.Value == null) ? "" : Convert.ToString(option.Value.Identifier);
                RefreshParameterMappings();
            }
        }

        /// <summary>
        /// Called back by the selector when a new microflow is created. It asks which arguments to
        /// expose and gives each one a parameter and the return type this call expects. It returns
        /// false when that dialog is cancelled.
        /// </summary>
        private bool CreateNewObjectObtainmentFlow(Microflow microflow) {
            List<ArgumentItem> list;
            using (var form = new SelectCustomObjectHandlerArgumentsForm(arguments))
            {
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                list = form.CheckedArguments.ToList();
            }
            var list2 = new List<NameAndType>();
            foreach (var item in list) {
                var parameterNameBase = item.Type.ToParameterName();
                var parameterName = parameterNameBase;
                var num = 2;
                // Duplicate names get numbered suffixes. Two arguments whose types give "Order"
                // become "Order" and "Order_2", and a third becomes "Order_3".
                while (list2.Exists(nt => nt.Name == parameterName)) {
                    parameterName = parameterNameBase + "_" + num++;
                }
                list2.Add(new NameAndType(parameterName, item.Type));
            }
            // A list of the container's entity when the enclosing element occurs more than once,
            // otherwise a single object.
            var returnType = call.Container.Container.OccursMoreThanOnce
                                 ? DataType.List(call.Container.EntityId, call)
                                 : DataType.Object(call.Container.EntityId, call);
            microflow.InitParametersAndReturnType(list2, returnType);
            return true;
        }

        private void btnOK_Click(object sender, EventArgs e) {
            var identifier = MicroflowIdentifier.FromString(txtMicroFlowId.Text);
            call.MicroflowId = identifier;
            // Clears all mappings before re-adding them, so the call ends up holding exactly the
            // grid's rows, or none when no microflow is chosen.
            call.ClearParameterMappings();
            if (identifier != null) {
                for (int i = 0; i < grdMappings.RowCount; i++) {
                    var row = grdMappings.Rows[i];

                    var parameterName = (string)row.Cells[colParameter.Index].Value;
                    var levelOfParent = (int)row.Cells[colValue.Index].Value;
                    call.AddParameterMapping(new MicroflowCallParameterMapping(call, new MicroflowParameterIdentifier(identifier, parameterName), levelOfParent));
                }
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            txtMicroFlowId = new TextBox();
            label1 = new Label();
            btnSelectMicroFlow = new Button();
            grdMappings = new DataGridView();
            colParameter = new DataGridViewTextBoxColumn();
            colParameterType = new DataGridViewTextBoxColumn();
            colValue = new DataGridViewComboBoxColumn();
            btnOK = new Button();
            btnCancel = new Button();
            ((ISupportInitialize)grdMappings).BeginInit();
            SuspendLayout();

            txtMicroFlowId.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtMicroFlowId.Location = new Point(74, 6);
            txtMicroFlowId.Name = "txtMicroFlowId";
            txtMicroFlowId.ReadOnly = true;
            txtMicroFlowId.Size = new Size(387, 20);
            txtMicroFlowId.TabIndex = 1;

            label1.AutoSize = true;
            label1.Location = new Point(6, 9);
            label1.Name = "label1";
            label1.Size = new Size(52, 13);
            label1.TabIndex = 0;
            label1.Text = "Microflow";

            btnSelectMicroFlow.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnSelectMicroFlow.Location = new Point(467, 6);
            btnSelectMicroFlow.Name = "btnSelectMicroFlow";
            btnSelectMicroFlow.Size = new Size(60, 20);
            btnSelectMicroFlow.TabIndex = 2;
            btnSelectMicroFlow.Text = "Select...";
            btnSelectMicroFlow.UseVisualStyleBackColor = true;
            btnSelectMicroFlow.Click += btnSelectMicroFlow_Click;

            grdMappings.AllowUserToAddRows = false;
            grdMappings.AllowUserToDeleteRows = false;
            grdMappings.AllowUserToResizeRows = false;
            grdMappings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grdMappings.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grdMappings.BorderStyle = BorderStyle.None;
            grdMappings.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            grdMappings.Columns.AddRange(new DataGridViewColumn[] { colParameter, colParameterType, colValue });
            grdMappings.EditMode = DataGridViewEditMode.EditOnEnter;
            grdMappings.Location = new Point(6, 32);
            grdMappings.Name = "grdMappings";
            grdMappings.RowHeadersVisible = false;
            grdMappings.Size = new Size(521, 213);
            grdMappings.TabIndex = 3;

            colParameter.HeaderText = "Parameter";
            colParameter.Name = "colParameter";
            colParameter.ReadOnly = true;

            colParameterType.HeaderText = "Type";
            colParameterType.Name = "colParameterType";
            colParameterType.ReadOnly = true;

            colValue.HeaderText = "Argument";
            colValue.Name = "colValue";

            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.Location = new Point(371, 251);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.TabIndex = 4;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += btnOK_Click;

            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(452, 251);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 5;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;

            AcceptButton = btnOK;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(533, 280);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            Controls.Add(grdMappings);
            Controls.Add(btnSelectMicroFlow);
            Controls.Add(label1);
            Controls.Add(txtMicroFlowId);
            Name = "MicroFlowCallForm";
            Text = "Microflow To Obtain Object(s)";
            Shown += MicroFlowCallForm_Shown;
            ((ISupportInitialize)grdMappings).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
