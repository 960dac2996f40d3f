/*
 * Edits which microflow a mapping calls and how each of that microflow's parameters is fed, using
 * a grid with one row per parameter. The constructor copies the call's saved microflow id and
 * parameter mappings into the text box and grid. The grid is rebuilt from the microflow's current
 * parameters inside an undo step when the user picks another microflow, or when the saved mappings
 * fail their check as the form is shown. Import mappings choose an argument element path for each
 * parameter, and other mappings choose a parent level. The call's mappings are only replaced when
 * OK is pressed, as one undo step built from the grid.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.View
{
    public class MappingMicroflowCallForm : ModelerForm
    {
        /// <summary>
        /// The call being edited. Its container decides the mode, and it is the context in which
        /// microflow identifiers are resolved.
        /// </summary>
        private readonly IMappingMicroflowCall microflowCall;
        /// <summary>
        /// Candidate arguments offered in every row, filtered per row by parameter type. They are
        /// also the choice list when a new microflow is created.
        /// </summary>
        private readonly IList<IMappingArgumentItem> arguments;
        /// <summary>
        /// Read once from the container. When true, the Argument path column is shown and element
        /// paths are stored. When false, the level-of-parent column is shown and levels are stored.
        /// </summary>
        private readonly bool isImport;

        /// <summary>
        /// Placeholder path with one step named "-". It is the no-argument path for parameters
        /// rebuilt in RefreshParameterMappings.
        /// </summary>
        private static readonly IElementPath emptyArgumentPath = new ElementPath().AddNameStep("-");
        /// <summary>
        /// Path with no steps. btnOK_Click stores it for rows without an argument item, which means
        /// every row outside import mode.
        /// </summary>
        private static readonly IElementPath emptyElementPath = new ElementPath();

        public MappingMicroflowCallForm(IMappingMicroflowCall microflowCall, IList<IMappingArgumentItem> arguments)
        {
            InitializeComponent();
            this.microflowCall = microflowCall;
            this.arguments = arguments;
            isImport = microflowCall.Container.IsImport;
            // A missing id becomes empty text, which GetMicroflowFromUI treats as no microflow.
            txtMicroflowId.Text = microflowCall.MicroflowId?.ToString() ?? "";
            FillGrid(microflowCall.ParameterMappings);
        }

        /// <summary>
        /// Parameter types come from the microflow currently named in the text box, so
        /// txtMicroflowId must hold the intended id before this runs.
        /// </summary>
        private void FillGrid(IList<IMappingMicroflowParameter> parameterMappings)
        {
            var parameterTypes = new Dictionary<string, DataType>();
            var microflow = GetMicroflowFromUI();
            if (microflow != null)
            {
                foreach (var parameter in microflow.GetParameters())
                {
                    // Dictionary.Add throws if the microflow reports the same parameter name
                    // twice.
                    parameterTypes.Add(parameter.Name, parameter.Type);
                }
            }

            // Only one of the two choice columns is visible, but both are filled in every row.
            colArgument.Visible = isImport;
            colLevelOfParent.Visible = !isImport;

            grdMappings.RowCount = parameterMappings.Count;
            for (var i = 0; i < parameterMappings.Count; ++i)
            {
                var row = grdMappings.Rows[i];
                var parameterMapping = parameterMappings[i];
                row.Cells[colParameter.Index].Value = parameterMapping.ParameterId.Name;

                parameterTypes.TryGetValue(parameterMapping.ParameterId.Name, out var parameterType);
                row.Cells[colParameterType.Index].Value = parameterType.ToString();

                // Each row gets its own list: first the "-" entry with level 0 and Void type, then
                // only the arguments whose type can be used as this row's parameter type. A list
                // of exactly two items therefore means there is exactly one matching argument.
                var args = new List<IMappingArgumentItem>();
                var emptyArgumentPath = new ElementPath().AddNameStep("-");
                args.Add(new MappingArgumentItem("-", 0, emptyArgumentPath, emptyArgumentPath, DataType.Void));
                foreach (var argument in arguments)
                {
                    if (argument.Type.CanBeUsedAs(microflowCall, parameterType))
                    {
                        args.Add(argument);
                    }
                }

                var cmb = (DataGridViewComboBoxCell)row.Cells[colArgument.Index];
                cmb.DataSource = args;
                cmb.DisplayMember = "PathCaption";
                cmb.DropDownWidth = 400;

                // Both combo cells in a row share the same list, so the selected path and the
                // selected level both point into the same items.
                var cmb2 = (DataGridViewComboBoxCell)row.Cells[colLevelOfParent.Index];
                cmb2.DataSource = args;
                cmb2.DisplayMember = "LevelOfParentCaption";
                cmb2.DropDownWidth = 400;

                IMappingArgumentItem item;
                // Import rows are matched on the saved element path and other rows on the saved
                // level. When nothing matches, the cell falls back to the "-" path or to level 0.
                if (isImport)
                {
                    item = args.FirstOrDefault(a => a.Path.Equals(parameterMapping.ValueElementPath));
                }
                else
                {
                    item = args.FirstOrDefault(a => a.LevelOfParent == parameterMapping.LevelOfParent);
                }

                // ValueMember is set after DataSource, so each cell's value is the item's Path or
                // LevelOfParent rather than the item itself. GetMappingArgumentItem and
                // btnOK_Click read these values back.
                cmb.ValueMember = "Path";
                cmb.Value = item?.Path ?? emptyArgumentPath;
                cmb2.ValueMember = "LevelOfParent";
                cmb2.Value = item?.LevelOfParent ?? 0;
            }
        }

        /// <summary>
        /// If the call's parameter check fails once the form is visible, the grid is rebuilt from
        /// the current microflow as an undoable step and the user is told.
        /// </summary>
        void MicroflowCallForm_Shown(Object sender, EventArgs e)
        {
            if (microflowCall.CheckParameters() == false)
            {
                UndoManager.Do(microflowCall, "Refresh parameter mappings", RefreshParameterMappings);
                Dialogs.Info($"The parameter mapping has been updated because the microflow was changed.");
            }
        }

        /// <summary>
        /// Builds fresh mappings from the microflow's current parameters and refills the grid with
        /// them, then fills in choices that can be inferred.
        /// </summary>
        private void RefreshParameterMappings()
        {
            var microflow = GetMicroflowFromUI();
            if (microflow == null)
            {
                // With no resolvable microflow the grid is simply emptied.
                grdMappings.RowCount = 0;
                return;
            }

            var newParameterMappings = new List<IMappingMicroflowParameter>();
            foreach (var parameter in microflow.GetParameters())
            {
                // Parameters with no name or an unknown type get no row.
                if (parameter.Name == "")
                {
                    continue;
                }

                if (parameter.Type.IsUnknown)
                {
                    continue;
                }

                IMappingArgumentItem oldArgumentItem = null;
                int levelOfParent = 0;
                // The grid still holds the previous rows at this point. A parameter that keeps its
                // name therefore keeps its argument and level, and a new name starts with no
                // argument and level 0.
                foreach (DataGridViewRow row in grdMappings.Rows)
                {
                    if (parameter.Name == (string)row.Cells[colParameter.Index].Value)
                    {
                        oldArgumentItem = GetMappingArgumentItem(row);
                        levelOfParent = (int)row.Cells[colLevelOfParent.Index].Value;
                        break;
                    }
                }

                var parameterMapping = new MappingMicroflowParameter(microflowCall)
                {
                    ParameterId = (MicroflowParameterIdentifier)parameter.Identifier,
                    JsonValueElementPath = oldArgumentItem == null ? emptyArgumentPath : oldArgumentItem.JsonPath,
                    XmlValueElementPath = oldArgumentItem == null ? emptyArgumentPath : oldArgumentItem.XmlPath,
                    LevelOfParent = levelOfParent
                };
                newParameterMappings.Add(parameterMapping);
            }

            FillGrid(newParameterMappings);

            if (isImport)
            {
                foreach (DataGridViewRow row in grdMappings.Rows)
                {
                    var cmb = (DataGridViewComboBoxCell)row.Cells[colArgument.Index];
                    if (cmb.Items.Count == 2)
                    {
                        // only one argument has the same DataType as the parameter -> select that one
                        cmb.Value = ((IMappingArgumentItem)cmb.Items[1]).Path;
                    }
                    else
                    {
                        // With no matching argument or several of them, the first item is chosen
                        // whose last step's element name, or whose whole path with invalid
                        // characters replaced, equals the parameter name. If none matches, the
                        // choice carried over from the old grid stays.
                        var parameterName = (string)row.Cells[colParameter.Name].Value;
                        foreach (IMappingArgumentItem item in cmb.Items)
                        {
                            if (XmlElementPathStepUtil.GetElementName(item.Path.LastStep) == parameterName ||
                                NameUtil.ReplaceInvalidChars(item.Path.ToString(), true) == parameterName)
                            {
                                cmb.Value = item.Path;
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (var e in grdMappings.Rows)
                {
                    var row = (DataGridViewRow)e;
                    var cmb = (DataGridViewComboBoxCell)row.Cells[colLevelOfParent.Index];

                    // Outside import mode only the single-candidate case is filled in; other rows
                    // keep the level carried over from the old grid.
                    if (cmb.Items.Count == 2)
                    {
                        cmb.Value = ((IMappingArgumentItem)cmb.Items[1]).LevelOfParent;
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the text box holds no parseable id; otherwise it resolves the id in
        /// the context of the call.
        /// </summary>
        private IMicroflow GetMicroflowFromUI()
        {
            var microflowId = MicroflowIdentifier.FromString(txtMicroflowId.Text);
            if (microflowId == null)
            {
                return null;
            }

            return microflowId.Resolve<IMicroflow>(microflowCall);
        }

        /// <summary>
        /// Opens the microflow selector, which can also create a microflow through
        /// CreateNewCustomObjectHandler. A confirmed choice replaces the id text and rebuilds the
        /// grid as one undo step.
        /// </summary>
        private void btnSelectMicroflow_Click(Object sender, EventArgs e)
        {
            var current = MicroflowIdentifier.FromString(txtMicroflowId.Text).Resolve<IMicroflow>(microflowCall);
            var selector = CommonSelectors.SelectMicroflow(microflowCall, current, true, null, CreateNewCustomObjectHandler);
            if (selector.HasValue)
            {   //either empty string or the identifier
                txtMicroflowId.Text = selector.Value?.Identifier.ToString() ?? "";
                UndoManager.Do(microflowCall, "Refresh parameter mappings", RefreshParameterMappings);
            }
        }

        /// <summary>
        /// Called by the selector to set up a newly created microflow. The user picks which
        /// arguments become parameters, and cancelling that dialog returns false. The microflow
        /// then gets one parameter per picked argument and a return type based on the container's
        /// entity.
        /// </summary>
        private bool CreateNewCustomObjectHandler(Microflow microflow)
        {
            List<IMappingArgumentItem> arguments;
            if (this.arguments.Count > 0)
            {
                using (var form = new MappingMicroflowArgumentsForm(isImport, this.arguments))
                {
                    if (form.ShowDialog() != DialogResult.OK)
                        return false;
                    arguments = form.CheckedArguments.ToList();
                }
            }
            else
            {
                arguments = new List<IMappingArgumentItem>();
            }

            var parameterItems = new List<NameAndType>();
            var existingParameterNames = new List<string>();
            // The element names of all picked arguments are collected first, so that a name shared
            // by several arguments can be detected below.
            if (isImport)
            {
                foreach (var argument in arguments)
                {
                    existingParameterNames.Add(XmlElementPathStepUtil.GetElementName(argument.Path.LastStep));
                }
            }

            foreach (var argument in arguments)
            {
                string paramName;
                if (isImport)
                {
                    // Parameter and parent paths get fixed names. Other arguments are named after
                    // their last element without parentheses, or after their whole path with
                    // invalid characters replaced when that element name occurs more than once
                    // among the picked arguments.
                    if (argument.Path.IsParameterPath)
                    {
                        paramName = "MappingParameter";
                    }
                    else if (argument.Path.IsParentPath)
                    {
                        paramName = "MappingParent";
                    }
                    else
                    {
                        paramName = XmlElementPathStepUtil.GetElementName(argument.Path.LastStep);
                        paramName = paramName.Replace("(", "").Replace(")", "");
                        if (existingParameterNames.Count(n => n == paramName) > 1)
                        {
                            paramName = NameUtil.ReplaceInvalidChars(argument.Path.ToString().Replace("(", "").Replace(")", ""), true);  // e.g. Customer(contact(Email))
                        }
                    }
                }
                else
                {
                    paramName = argument.Type.ToParameterName();
                }

                // Names are made unique against the parameters already added, ignoring case. For
                // example, two picked parameter paths would otherwise both be named
                // MappingParameter.
                paramName = StringUtil.GetUniqueNameIgnoreCase(paramName, parameterItems.Select(p => p.Name));
                var parameter = new NameAndType(paramName, argument.Type);
                parameterItems.Add(parameter);
            }

            var owner = microflowCall.Container;
            // Outside import mode, a container that is many returns a list of its entity. Import
            // mode and single containers return one object of it.
            var returnType = !isImport && owner.GetIsMany() ? DataType.List(owner.Entity) : DataType.Object(owner.Entity);
            microflow.InitParametersAndReturnType(parameterItems, returnType);
            return true;
        }

        /// <summary>
        /// Applies everything in one undo step. The call gets the id from the text box and its
        /// mappings are cleared. If an id is present, one mapping is then added per grid row, in
        /// row order. Import rows store the selected argument's JSON and XML paths with level -1;
        /// other rows store empty paths and the selected level.
        /// </summary>
        private void btnOK_Click(Object sender, EventArgs e)
        {
            var microflowId = MicroflowIdentifier.FromString(txtMicroflowId.Text);
            UndoManager.Do(microflowCall, "update mapping microflowId", () =>
            {
                microflowCall.MicroflowId = microflowId;
                microflowCall.ClearParameterMappings();
                if (microflowId != null)
                {
                    for (var r = 0; r < grdMappings.RowCount; r++)
                    {
                        var row = grdMappings.Rows[r];
                        var parameterName = (string)row.Cells[colParameter.Index].Value;
                        var argument = isImport ? GetMappingArgumentItem(row) : null;
                        var levelOfParent = isImport ? -1 : (int)row.Cells[colLevelOfParent.Index].Value;
                        var parameterId = new MicroflowParameterIdentifier(microflowId, parameterName);
                        var parameterMapping = new MappingMicroflowParameter(microflowCall)
                        {
                            ParameterId = parameterId,
                            JsonValueElementPath = argument == null ? emptyElementPath : argument.JsonPath,
                            XmlValueElementPath = argument == null ? emptyElementPath : argument.XmlPath,
                            LevelOfParent = levelOfParent
                        };
                        microflowCall.AddParameterMapping(parameterMapping);
                    }
                }
            });

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Maps a row's selected path back to the matching item in that cell's own list. First
        /// throws if the value matches no item, so the cell's value must come from its list.
        /// </summary>
        private IMappingArgumentItem GetMappingArgumentItem(DataGridViewRow row)
        {
            var cmb = (DataGridViewComboBoxCell)row.Cells[colArgument.Index];
            var path = (IElementPath)cmb.Value;
            return ((List<IMappingArgumentItem>)cmb.DataSource).First(item => item.Path.Equals(path));
        }

        #region Form Designer
        
        /// <summary>
        /// Holds designer components; Dispose releases them.
        /// </summary>
        private IContainer components = null;
            
        private TextBox txtMicroflowId;
        private Label label1;
        private Button btnSelectMicroflow;
        private DataGridView grdMappings;
        private Button btnOK;
        private Button btnCancel;
        private DataGridViewTextBoxColumn colParameter;
        private DataGridViewTextBoxColumn colParameterType;
        private DataGridViewComboBoxColumn colArgument;
        private DataGridViewComboBoxColumn colLevelOfParent;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates a read-only id text box with a Select button, the mapping grid whose first two
        /// columns are read-only, and OK and Cancel buttons. It also wires the Click and Shown
        /// handlers. The constructor runs it before setting any control values.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtMicroflowId = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSelectMicroflow = new System.Windows.Forms.Button();
            this.grdMappings = new System.Windows.Forms.DataGridView();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.colParameter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colParameterType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colArgument = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colLevelOfParent = new System.Windows.Forms.DataGridViewComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.grdMappings)).BeginInit();
            this.SuspendLayout();
            // 
            // txtMicroflowId
            // 
            this.txtMicroflowId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.txtMicroflowId.Location = new System.Drawing.Point(74, 6);
            this.txtMicroflowId.Name = "txtMicroflowId";
            this.txtMicroflowId.ReadOnly = true;
            this.txtMicroflowId.Size = new System.Drawing.Size(387, 20);
            this.txtMicroflowId.TabIndex = 1;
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
            // btnSelectMicroflow
            // 
            this.btnSelectMicroflow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectMicroflow.Location = new System.Drawing.Point(467, 6);
            this.btnSelectMicroflow.Name = "btnSelectMicroflow";
            this.btnSelectMicroflow.Size = new System.Drawing.Size(60, 20);
            this.btnSelectMicroflow.TabIndex = 2;
            this.btnSelectMicroflow.Text = "Select...";
            this.btnSelectMicroflow.UseVisualStyleBackColor = true;
            this.btnSelectMicroflow.Click += new System.EventHandler(this.btnSelectMicroflow_Click);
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
            this.colArgument,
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
            this.colParameterType.HeaderText = "Type";
            this.colParameterType.Name = "colParameterType";
            this.colParameterType.ReadOnly = true;
            // 
            // colArgument
            // 
            this.colArgument.HeaderText = "Argument";
            this.colArgument.Name = "colArgument";
            // 
            // colLevelOfParent
            // 
            this.colLevelOfParent.HeaderText = "Argument";
            this.colLevelOfParent.Name = "colLevelOfParent";
            // 
            // MappingMicroflowCallForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(533, 280);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grdMappings);
            this.Controls.Add(this.btnSelectMicroflow);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtMicroflowId);
            this.Name = "MappingMicroflowCallForm";
            this.Text = "Microflow To Obtain Object";
            this.Shown += new System.EventHandler(this.MicroflowCallForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.grdMappings)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
