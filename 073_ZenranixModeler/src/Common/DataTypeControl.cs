/*
 * Presents a data type picker in which a drop-down of kinds is backed by DataTypeKindItem entries,
 * a range checkbox covers numeric and date kinds, and a read-only text box with a Select button
 * handles an enumeration or an entity. Init builds the drop-down once from the allowed kinds, so
 * it must run before anything else, and it ends by calling SetDataType to show the starting value.
 * Each change of kind, range flag or picked target raises DataTypeChanged. GetDataType then
 * rebuilds a DataType from the drop-down, the checkbox and the stored identifiers. Enumeration and
 * entity choices are held only as identifiers and are resolved through the folder each time they
 * are read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common.DataTypes.Utils;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
    public class DataTypeControl : UserControl
    {
        /// <summary>
        /// The event carries no arguments, so listeners call GetDataType to read the new value.
        /// </summary>
        [Category("Behavior"), Description("This event fires when the user changes the data type.")]
        public event Action DataTypeChanged;

        /// <summary> Local copy of the folder base, used for resolving the selected enumeration and entity. </summary>
        private IFolder folderBase; 
        /// <summary>
        /// Only identifiers are kept; EnumSelection and EntitySelection resolve them against
        /// folderBase on every read.
        /// </summary>
        private Identifier<IEnumeration> _selectedEnum;
        private Identifier<Modeler.DomainModels.IEntity> _selectedEntity;

        private IContainer components;
        private ComboBox cmbKind;
        private TextBox txtMetaObject;
        private Button btnSelect;
        private TextBox txtEnumeration;
        private CheckBox chkIsRange;
        
        public DataTypeControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order of allowedKinds sets the order of the drop-down, and each range group takes
        /// the place of its first member in that order.
        /// </summary>
        public void Init([NotNull] IFolder _folderBase, DataType initialSelection, IList<DataTypeKind> allowedKinds)
        {
            folderBase = _folderBase;
            List<DataTypeKindItem> items = new List<DataTypeKindItem>();
            
            bool foundInteger = false;
            bool foundFloat = false;
            bool foundDecimal = false;
            bool foundDateTime = false;

            foreach (DataTypeKind kind in allowedKinds)
            {
                // The range kinds are selected with a checkbox. Thus, several
                // ranges kinds are associated with one item in the list.
                if ((kind != initialSelection.Kind) && DataTypeUtils.IsLegacy(kind))
                {
                    // Skip deprecated kind
                }
                else
                {
                    // Every kind for which FromRangeKind yields Integer (Integer and IntegerRange)
                    // shares one item. The found flag stops a second entry, and
                    // AllowNotRange/AllowRange record which of the pair is allowed; for example,
                    // allowing only IntegerRange gives AllowNotRange false and AllowRange true.
                    if (DataType.FromRangeKind(kind) == DataTypeKind.Integer)
                    {
                        if (!foundInteger)
                        {
                            DataTypeKindItem item = new DataTypeKindItem(DataTypeKind.Integer, EnumUtil.GetCaption(DataTypeKind.Integer));
                            item.AllowNotRange = allowedKinds.Contains(DataTypeKind.Integer);
                            item.AllowRange = allowedKinds.Contains(DataTypeKind.IntegerRange);
                            foundInteger = true;
                            items.Add(item);
                        }
                    }
                    else if (DataType.FromRangeKind(kind) == DataTypeKind.Float)
                    {
                        if (!foundFloat)
                        {
                            DataTypeKindItem item = new DataTypeKindItem(DataTypeKind.Float, EnumUtil.GetCaption(DataTypeKind.Float) + " (deprecated)");
                            item.AllowNotRange = allowedKinds.Contains(DataTypeKind.Float);
                            item.AllowRange = allowedKinds.Contains(DataTypeKind.FloatRange);
                            foundFloat = true;
                            items.Add(item);
                        }
                    }
                    else if (DataType.FromRangeKind(kind) == DataTypeKind.Decimal)
                    {
                        if (!foundDecimal)
                        {
                            DataTypeKindItem item = new DataTypeKindItem(DataTypeKind.Decimal, EnumUtil.GetCaption(DataTypeKind.Decimal));
                            item.AllowNotRange = allowedKinds.Contains(DataTypeKind.Decimal);
                            item.AllowRange = allowedKinds.Contains(DataTypeKind.DecimalRange);
                            foundDecimal = true;
                            items.Add(item);
                        }
                    }
                    else if (DataType.FromRangeKind(kind) == DataTypeKind.DateTime)
                    {
                        if (!foundDateTime)
                        {
                            DataTypeKindItem item = new DataTypeKindItem(DataTypeKind.DateTime, EnumUtil.GetCaption(DataTypeKind.DateTime));
                            item.AllowNotRange = allowedKinds.Contains(DataTypeKind.DateTime);
                            item.AllowRange = allowedKinds.Contains(DataTypeKind.DateTimeRange);
                            foundDateTime = true;
                            items.Add(item);
                        }
                    }
                    else
                    {
                        // Kinds outside the four range groups get their own item and keep the
                        // item's defaults, which allow the plain form and no range.
                        items.Add(new DataTypeKindItem(kind, EnumUtil.GetCaption(kind)));
                    }
                }
            }
            
            // These member names bind to the Text and Kind properties of DataTypeKindItem.
            cmbKind.DisplayMember = "Text";
            cmbKind.ValueMember = "Kind";
            cmbKind.Items.Clear();
            foreach (var item in items)
            {
                cmbKind.Items.Add(item);
            }

            // Without this call nothing would be selected and the checkbox and text boxes would
            // keep their designer state.
            SetDataType(initialSelection);
        }

        public void SetDataType(DataType dataType)
        {
            // The item is matched on the base kind, so a DateTimeRange value selects the DateTime
            // item.
            foreach (DataTypeKindItem item in cmbKind.Items)
            {
                if (item.Kind == DataType.FromRangeKind(dataType.Kind))
                {
                    // Changing SelectedItem fires cmbKind_SelectedIndexChanged, which resets the
                    // checkbox to AllowRange. The branches below run after it so that the value's
                    // own range flag wins.
                    cmbKind.SelectedItem = item;
                    break;
                }
            }

            if (dataType.IsEnumeration)
            {
                EnumSelectionId = dataType.EnumerationId;
            }
            else if (dataType.IsObjectOrList)
            {
                EntitySelectionId = dataType.EntityId;
            }
            else
            {
                DataTypeKindItem typeItem = cmbKind.SelectedItem as DataTypeKindItem;
                if (typeItem != null)
                {
                    // If the value's range form is not allowed for the item, the checkbox keeps
                    // the default from the selection handler.
                    if (typeItem.AllowRange && dataType.IsRange)
                    {
                        chkIsRange.Checked = true;
                    }
                    else if (typeItem.AllowNotRange && !dataType.IsRange)
                    {
                        chkIsRange.Checked = false;
                    }
                }
            }
            // If the kind was not in the list, for example because it was filtered out, the first
            // item is shown instead.
            if ((cmbKind.SelectedItem == null) && (cmbKind.Items.Count > 0))
            {
                cmbKind.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Returns Unknown when nothing is selected, so GetDataType falls through to its default
        /// case.
        /// </summary>
        private DataTypeKind SelectedKind
        {
            get
            {
                DataTypeKindItem item = cmbKind.SelectedItem as DataTypeKindItem;
                if (item != null)
                    return item.Kind;
                return DataTypeKind.Unknown;
            }
        }

        /// <summary>
        /// The reason argument is written only on failure and keeps its incoming value otherwise.
        /// Kinds other than Enumeration, Object and List are always valid.
        /// </summary>
        public bool IsValid(ref string reason)
        {
            DataTypeKind kind = SelectedKind;
            if (kind == DataTypeKind.Enumeration && EnumSelection == null)
            {
                reason = "Please select an enumeration.";
                return false;
            }
            else if (kind == DataTypeKind.Object || kind == DataTypeKind.List)
            {
                if (EntitySelection == null)
                {
                    reason = "Please select an entity.";
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// An incomplete selection, such as Enumeration with nothing picked, gives DataType.Unknown
        /// and discards the reason.
        /// </summary>
        public DataType GetDataType()
        {
            string reason = "";
            if (!IsValid(ref reason))
            {
                return DataType.Unknown;
            }
            switch (SelectedKind)
            {
                case DataTypeKind.Void:
                    return DataType.Void;
                case DataTypeKind.Boolean:
                    return DataType.Boolean;
                case DataTypeKind.Binary:
                    return DataType.Binary;
                case DataTypeKind.Integer:
                    // The checkbox state is read even when it is hidden. The selection handler
                    // keeps it equal to AllowRange, so a hidden checkbox is unchecked.
                    return chkIsRange.Checked ? DataType.IntegerRange : DataType.Integer;
                case DataTypeKind.Float:
                    return chkIsRange.Checked ? DataType.FloatRange : DataType.Float;
                case DataTypeKind.Decimal:
                    return chkIsRange.Checked ? DataType.DecimalRange : DataType.Decimal;
                case DataTypeKind.DateTime:
                    return chkIsRange.Checked ? DataType.DateTimeRange : DataType.DateTime;
                case DataTypeKind.String:
                    return DataType.String;
                case DataTypeKind.Enumeration:
                    return DataType.FromEnumeration(EnumSelection);
                case DataTypeKind.Object:
                    return DataType.Object(EntitySelection);
                case DataTypeKind.List:
                    return DataType.List(EntitySelection);
                default:
                    return DataType.Unknown;
            }
        }

        /// <summary>
        /// With the defaults (AllowNotRange true, AllowRange false), an item shows no range
        /// checkbox.
        /// </summary>
        private class DataTypeKindItem
        {
            private readonly DataTypeKind kind;
            private readonly string text;
            private bool allowRange;
            private bool allowNotRange = true;

            public DataTypeKindItem(DataTypeKind kind, string text)
            {
                this.kind = kind;
                this.text = text;
            }

            public DataTypeKind Kind
            {
                get { return kind; }
            }

            [UsedImplicitly]
            public string Text
            {
                get { return text; }
            }

            public bool AllowNotRange
            {
                get { return allowNotRange; }
                set { allowNotRange = value; }
            }

            public bool AllowRange
            {
                get { return allowRange; }
                set { allowRange = value; }
            }
        }
        
        private void RaiseDataTypeChanged()
        {
            if (DataTypeChanged != null)
            {
                DataTypeChanged.Invoke();
            }
        }

        /// <summary>
        /// For example, Integer with both forms allowed gives a visible, enabled and checked box;
        /// only IntegerRange gives a visible box that is checked but locked; only Integer hides the
        /// box and unchecks it.
        /// </summary>
        private void cmbKind_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbKind.SelectedItem != null)
            {
                DataTypeKindItem selectedItem = (DataTypeKindItem)cmbKind.SelectedItem;
                
                // Update the textboxes and buttons that depends on the data kind:
                bool isEnumeration = (selectedItem.Kind == DataTypeKind.Enumeration);
                bool isMetaObject = (selectedItem.Kind == DataTypeKind.Object || selectedItem.Kind == DataTypeKind.List);
                txtEnumeration.Visible = isEnumeration;
                txtMetaObject.Visible = isMetaObject;
                // One Select button serves both the enumeration and entity cases, and
                // btnSelect_Click branches on the kind.
                btnSelect.Visible = isMetaObject || isEnumeration;
                chkIsRange.Visible = selectedItem.AllowRange;
                chkIsRange.Enabled = selectedItem.AllowNotRange && selectedItem.AllowRange;
                chkIsRange.Checked = selectedItem.AllowRange;

                RaiseDataTypeChanged();
            }
        }

        private void chkIsRange_CheckedChanged(object sender, EventArgs e)
        {
            RaiseDataTypeChanged();
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            // Neither selector is opened when no kind is selected.
            if (cmbKind.SelectedItem == null)
                return;

            DataTypeKind kind = SelectedKind;

            switch (kind)
            {
                case DataTypeKind.Enumeration:
                    // The current choice is passed in as the starting selection, and nothing
                    // changes or is raised unless the selector returns a value.
                    SelectorResult<Enumerations.Enumeration> enumSelect = CommonSelectors.SelectDocument(folderBase, EnumSelection);
                    if (enumSelect.HasValue)
                    {
                        EnumSelection = enumSelect.Value;
                        RaiseDataTypeChanged();
                    }
                    break;
                case DataTypeKind.Object:
                case DataTypeKind.List:
                    // The entity selector is given the module of folderBase rather than the folder
                    // itself.
                    SelectorResult<Modeler.DomainModels.IEntity> entitySel = CommonSelectors.SelectEntity(folderBase.GetModule(), EntitySelection);
                    if (entitySel.HasValue)
                    {
                        EntitySelection = entitySel.Value;
                        RaiseDataTypeChanged();
                    }
                    break;
            }
        }

        private Enumerations.Enumeration EnumSelection
        {
            get
            {
                // The resolved object is cast to the concrete Enumeration type that the selector
                // and DataType.FromEnumeration work with.
                return (Zenranix.Modeler.Enumerations.Enumeration)IdentifierUtil.Resolve<Zenranix.Modeler.Enumerations.IEnumeration>(this.EnumSelectionId, this.folderBase);
            }
            set
            {
                // Only the identifier of the assigned enumeration is stored; the setter of
                // EnumSelectionId also updates the display.
                this.EnumSelectionId = ObjectUtil.Apply(value, v => v.Identifier, null);
            }
        }

        private Identifier<Zenranix.Modeler.Enumerations.IEnumeration> EnumSelectionId
        {
            get
            {
                return this._selectedEnum;
            }
            set
            {
                this._selectedEnum = value;
                // The text box shows the identifier's string form, or an empty string when there
                // is none.
                txtEnumeration.Text = (value == null) ? String.Empty : value.ToString();
            }
        }

        private Zenranix.Modeler.DomainModels.IEntity EntitySelection
        {
            get
            {
                return IdentifierUtil.Resolve<Modeler.DomainModels.IEntity>(this.EntitySelectionId, this.folderBase);
            }
            set
            {
                // As with enumerations, only the identifier is kept, and it is resolved again on
                // each read.
                this.EntitySelectionId = ObjectUtil.Apply(value, v => v.Identifier, null);
            }
        }

        private Identifier<Zenranix.Modeler.DomainModels.IEntity> EntitySelectionId
        {
            get
            {
                return this._selectedEntity;
            }
            set
            {
                this._selectedEntity = value;
                // Assigning through this property is what keeps txtMetaObject in step with the
                // stored entity.
                txtMetaObject.Text = (value == null) ? String.Empty : value.ToString();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The meta-object text box, the enumeration text box and the range checkbox occupy the
        /// same second row. cmbKind_SelectedIndexChanged decides through Visible which of them
        /// appears.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbKind = new ComboBox();
            this.txtMetaObject = new TextBox();
            this.btnSelect = new Button();
            this.txtEnumeration = new TextBox();
            this.chkIsRange = new CheckBox();
            this.SuspendLayout();
            // 
            // cmbKind
            // 
            this.cmbKind.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cmbKind.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbKind.FormattingEnabled = true;
            this.cmbKind.Location = new Point(0, 0);
            this.cmbKind.MaxDropDownItems = 20;
            this.cmbKind.Name = "cmbKind";
            this.cmbKind.Size = new Size(300, 21);
            this.cmbKind.TabIndex = 0;
            this.cmbKind.SelectedIndexChanged += new EventHandler(this.cmbKind_SelectedIndexChanged);
            // 
            // txtMetaObject
            // 
            this.txtMetaObject.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtMetaObject.Location = new Point(0, 27);
            this.txtMetaObject.Name = "txtMetaObject";
            this.txtMetaObject.ReadOnly = true;
            this.txtMetaObject.Size = new Size(234, 20);
            this.txtMetaObject.TabIndex = 1;
            // 
            // btnSelect
            // 
            this.btnSelect.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnSelect.Location = new Point(240, 27);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new Size(60, 20);
            this.btnSelect.TabIndex = 2;
            this.btnSelect.Text = "Select...";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new EventHandler(this.btnSelect_Click);
            // 
            // txtEnumeration
            // 
            this.txtEnumeration.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtEnumeration.Location = new Point(0, 27);
            this.txtEnumeration.Name = "txtEnumeration";
            this.txtEnumeration.ReadOnly = true;
            this.txtEnumeration.Size = new Size(234, 20);
            this.txtEnumeration.TabIndex = 1;
            this.txtEnumeration.Visible = false;
            // 
            // chkIsRange
            // 
            this.chkIsRange.AutoSize = true;
            this.chkIsRange.Location = new Point(0, 29);
            this.chkIsRange.Name = "chkIsRange";
            this.chkIsRange.Size = new Size(64, 17);
            this.chkIsRange.TabIndex = 1;
            this.chkIsRange.Text = "Is range";
            this.chkIsRange.UseVisualStyleBackColor = true;
            this.chkIsRange.Visible = false;
            this.chkIsRange.CheckedChanged += new EventHandler(this.chkIsRange_CheckedChanged);
            // 
            // DataTypeControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.chkIsRange);
            this.Controls.Add(this.txtEnumeration);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.txtMetaObject);
            this.Controls.Add(this.cmbKind);
            this.Name = "DataTypeControl";
            this.Size = new Size(300, 47);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
