/*
 * Builds an Eto panel for picking a data type. It has a kind drop-down, an "Is range" check box,
 * and a read-only text box with a Select button for choosing an enumeration or entity. Init must
 * run before anything else: it stores the folder used to resolve identifiers, builds the controls,
 * fills the drop-down and applies the initial type. A numeric or date kind and its range variant
 * share one drop-down item, and the check box picks which variant GetDataType returns. Changes of
 * kind, range flag or selected document raise DataTypeChanged so the host can read GetDataType
 * again.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common.DataTypes.Utils;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Common.DataTypes
{
    public class DataTypeEtoControl : Eto.Forms.Panel
    {
        #region Private fields

        /// <summary>
        /// Shown only for enumeration, object and list kinds; it opens the selector that matches
        /// the current kind.
        /// </summary>
        private Eto.Forms.Button selectButton;
        private Eto.Forms.CheckBox isRangeCheckBox;
        private Eto.Forms.DropDown dataTypeKindDropDown;
        private Eto.Forms.TextBox entityTextBox;
        /// <summary>
        /// Display text of the current enumeration and entity identifiers, kept in step by the
        /// identifier setters so the text box can be refilled when the user switches kind.
        /// </summary>
        private string selectedEnumText = string.Empty;
        private string selectedEntityText = string.Empty;
        /// <summary>
        /// The two identifiers are stored separately, so switching between enumeration and object
        /// or list keeps both earlier selections.
        /// </summary>
        private Identifier<IEnumeration> selectedEnum;
        private Identifier<IEntity> selectedEntity;
        /// <summary>
        /// Assigned in Init and used both to resolve identifiers and as the scope of the selectors;
        /// the selection properties cannot resolve before Init.
        /// </summary>
        private IFolder folderBase;

        #endregion

        #region Public event
        /// <summary>
        /// Carries no arguments; subscribers call GetDataType to read the new value.
        /// </summary>
        public event Action DataTypeChanged;
        #endregion

        #region Private properties

        /// <summary>
        /// Returns Unknown when nothing is selected, which lets IsValid pass and sends GetDataType
        /// to its default branch.
        /// </summary>
        private DataTypeKind SelectedKind
        {
            get
            {
                var selectedDropDownItem = this.dataTypeKindDropDown.SelectedValue as DataTypeKindItem;
                return selectedDropDownItem == null ? DataTypeKind.Unknown : selectedDropDownItem.Kind;
            }
        }

        /// <summary>
        /// Resolves the stored identifier against folderBase on every read rather than keeping a
        /// resolved object.
        /// </summary>
        private Enumeration EnumSelection
        {
            get => (Enumeration)IdentifierUtil.Resolve(this.EnumSelectionId, this.folderBase); 
            set { this.EnumSelectionId = value.Apply(v => v.Identifier); }
        }
        /// <summary>
        /// Writing here also refreshes selectedEnumText; assigning the field directly would leave
        /// the text box showing stale text.
        /// </summary>
        private Identifier<IEnumeration> EnumSelectionId
        {
            get => this.selectedEnum;
            set
            {
                this.selectedEnum = value;
                this.selectedEnumText = value.ToString();
            }
        }

        private IEntity EntitySelection
        {
            get => IdentifierUtil.Resolve(this.EntitySelectionId, this.folderBase);
            set { this.EntitySelectionId = value.Apply(v => v.Identifier); }
        }
        /// <summary>
        /// Like EnumSelectionId, the setter keeps selectedEntityText in step with the stored
        /// identifier.
        /// </summary>
        private Identifier<IEntity> EntitySelectionId
        {
            get => this.selectedEntity;
            set
            {
                this.selectedEntity = value;
                this.selectedEntityText = value.ToString();
            }
        }

        #endregion

        /// <summary>
        /// One drop-down entry; a single entry stands for a kind and its range variant, and the two
        /// flags record which of them the caller allowed.
        /// </summary>
        private class DataTypeKindItem
        {
            public DataTypeKindItem(DataTypeKind kind, string text)
            {
                Kind = kind;
                Text = text;
            }

            public DataTypeKind Kind { get; }
            public string Text { get; }
            /// <summary>
            /// The defaults (range off, plain on) suit kinds with no range variant, whose check box
            /// then stays hidden.
            /// </summary>
            public bool AllowRange { get; set; }
            public bool AllowNotRange { get; set; } = true;

            public override string ToString()
            {
                return Text;
            }
        }

        #region Public methods

        /// <summary>
        /// InitLayout must precede LoadDropDown, which fills the drop-down it creates, and
        /// SetDataType can only select among loaded items; folderBase comes first because the
        /// selection properties resolve against it.
        /// </summary>
        public void Init([NotNull] IFolder _folderBase, DataType initialSelection, IList<DataTypeKind> allowedKinds)
        {
            this.folderBase = _folderBase;
            this.InitLayout();
            this.LoadDropDown(initialSelection, allowedKinds);
            this.SetDataType(initialSelection);
        }

        /// <summary>
        /// Stores the identifier before selecting the kind, so the selection handler fired by the
        /// SelectedValue assignment below can show its text.
        /// </summary>
        public void SetDataType(DataType dataType)
        {
            if (dataType.IsEnumeration)
            {
                EnumSelectionId = dataType.EnumerationId;
            }
            else if (dataType.IsObjectOrList)
            {
                EntitySelectionId = dataType.EntityId;
            }

            // The drop-down holds only base kinds, so a range kind is matched through its base
            // kind.
            var kind = DataType.FromRangeKind(dataType.Kind);
            foreach (DataTypeKindItem item in this.dataTypeKindDropDown.DataStore)
            {
                if (item.Kind == kind)
                {
                    this.dataTypeKindDropDown.SelectedValue = item;
                    break;
                }
            }
            // Set after the selection, whose change handler checks the box whenever range is allowed.
            this.isRangeCheckBox.Checked = dataType.IsRange;
            // If the type's kind is not listed, the first item is selected instead; this also
            // fires the selection handler, which sets the check box from that item's AllowRange.
            if (this.dataTypeKindDropDown.SelectedValue == null && this.dataTypeKindDropDown.DataStore.Any())
            {
                this.dataTypeKindDropDown.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Writes reason only on failure; on success the caller's string is left as it was. An
        /// identifier that resolves to null against folderBase counts as no selection.
        /// </summary>
        public bool IsValid(ref string reason)
        {
            var kind = this.SelectedKind;
            if (kind == DataTypeKind.Enumeration && this.EnumSelection == null)
            {
                reason = "Please select an enumeration.";
                return false;
            }
            if ((kind == DataTypeKind.Object || kind == DataTypeKind.List) && this.EntitySelection == null)
            {
                reason = "Please select an entity.";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns Unknown instead of failing when validation fails, so callers that need a message
        /// should call IsValid themselves.
        /// </summary>
        public DataType GetDataType()
        {
            var reason = "";
            if (!this.IsValid(ref reason))
            {
                return DataType.Unknown;
            }

            switch (this.SelectedKind)
            {
            case DataTypeKind.Boolean:
                return DataType.Boolean;
            case DataTypeKind.Empty:
                return DataType.Void;
            case DataTypeKind.Enumeration:
                return DataType.FromEnumeration(this.EnumSelection);
            case DataTypeKind.Object:
                return DataType.Object(this.EntitySelection);
            case DataTypeKind.List:
                return DataType.List(this.EntitySelection);
            case DataTypeKind.Decimal:
                // Eto's Checked is a nullable bool; comparing with true treats an indeterminate
                // state as not a range.
                return this.isRangeCheckBox.Checked == true ? DataType.DecimalRange : DataType.Decimal;
            case DataTypeKind.Float:
                return this.isRangeCheckBox.Checked == true ? DataType.FloatRange : DataType.Float;
            case DataTypeKind.String:
                return DataType.String;
            case DataTypeKind.Binary:
                return DataType.Binary;
            case DataTypeKind.DateTime:
                return this.isRangeCheckBox.Checked == true ? DataType.DateTimeRange : DataType.DateTime;
            case DataTypeKind.Integer:
                return this.isRangeCheckBox.Checked == true ? DataType.IntegerRange : DataType.Integer;
            default:
                return DataType.Unknown;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Items follow the order in which kinds first appear. Example: [IntegerRange, String,
        /// Integer] yields Integer (plain and range allowed) then String. [IntegerRange] alone
        /// yields Integer with AllowNotRange false, so the check box is shown checked and disabled
        /// and only the range type can result.
        /// </summary>
        private void LoadDropDown(DataType initialSelection, IList<DataTypeKind> allowedKinds)
        {
            var dataTypeKindItems = new List<DataTypeKindItem>();
            // One flag per merged family, so the second member of a plain and range pair adds no
            // duplicate item.
            var isIntegerProcessed = false;
            var isDecimalProcessed = false;
            var isFloatProcessed = false;
            var isDateTimeProcessed = false;

            foreach (var kind in allowedKinds)
            {
                // Legacy kinds are dropped unless they equal the initial type's kind, so an
                // existing legacy value can still be shown and kept.
                if (kind != initialSelection.Kind && DataTypeUtils.IsLegacy(kind))
                {
                    continue;
                }

                if (DataType.FromRangeKind(kind) == DataTypeKind.Integer)
                {
                    if (!isIntegerProcessed)
                    {
                        var item = new DataTypeKindItem(DataTypeKind.Integer, DataTypeKind.Integer.GetCaption())
                        {
                            AllowNotRange = allowedKinds.Contains(DataTypeKind.Integer),
                            AllowRange = allowedKinds.Contains(DataTypeKind.IntegerRange)
                        };
                        isIntegerProcessed = true;
                        dataTypeKindItems.Add(item);
                    }
                }
                else if (DataType.FromRangeKind(kind) == DataTypeKind.Float)
                {
                    if (!isFloatProcessed)
                    {
                        // Float is the only merged family whose caption is marked deprecated.
                        var item = new DataTypeKindItem(DataTypeKind.Float, DataTypeKind.Float.GetCaption() + " (deprecated)")
                        {
                            AllowNotRange = allowedKinds.Contains(DataTypeKind.Float),
                            AllowRange = allowedKinds.Contains(DataTypeKind.FloatRange)
                        };
                        isFloatProcessed = true;
                        dataTypeKindItems.Add(item);
                    }
                }
                else if (DataType.FromRangeKind(kind) == DataTypeKind.Decimal)
                {
                    if (!isDecimalProcessed)
                    {
                        var item = new DataTypeKindItem(DataTypeKind.Decimal, DataTypeKind.Decimal.GetCaption())
                        {
                            AllowNotRange = allowedKinds.Contains(DataTypeKind.Decimal),
                            AllowRange = allowedKinds.Contains(DataTypeKind.DecimalRange)
                        };
                        isDecimalProcessed = true;
                        dataTypeKindItems.Add(item);
                    }
                }
                else if (DataType.FromRangeKind(kind) == DataTypeKind.DateTime)
                {
                    if (!isDateTimeProcessed)
                    {
                        var item = new DataTypeKindItem(DataTypeKind.DateTime, DataTypeKind.DateTime.GetCaption())
                        {
                            AllowNotRange = allowedKinds.Contains(DataTypeKind.DateTime),
                            AllowRange = allowedKinds.Contains(DataTypeKind.DateTimeRange)
                        };
                        isDateTimeProcessed = true;
                        dataTypeKindItems.Add(item);
                    }
                }
                else
                {
                    // Every other kind gets its own item with default flags; a kind listed twice
                    // in allowedKinds appears twice.
                    dataTypeKindItems.Add(new DataTypeKindItem(kind, kind.GetCaption()));
                }
            }

            this.dataTypeKindDropDown.DataStore = dataTypeKindItems;
        }

        /// <summary>
        /// The Style strings match the constants registered in DataTypeStyling. Check box, text box
        /// and button start hidden, and the selection handler decides which appear.
        /// </summary>
        private void InitLayout()
        {
            this.dataTypeKindDropDown = new Eto.Forms.DropDown
            {
                ID = "DataTypeDropDown",
                ItemTextBinding = Eto.Forms.Binding.Property((DataTypeKindItem obj) => obj.Text),
                TabIndex = 0
            };
            
            this.isRangeCheckBox = new Eto.Forms.CheckBox
            {
                ID = "RangeCheckBox",
                Text = "Is range",
                TabIndex = 1,
                Visible = false
            };

            // Its style makes it read-only, so its text changes only from code: the selection
            // handler and the Select button.
            this.entityTextBox = new Eto.Forms.TextBox
            {
                ID = "EntityTextBox",
                Visible = false,
                Style = "DataTypeBottomMetaTextBoxStyle"
            };

            this.selectButton = new Eto.Forms.Button
            {
                ID = "SelectButton",
                Text = "Select...",
                TabIndex = 2,
                Visible = false
            };

            var mainStack = new Eto.Forms.StackLayout
            {
                Style = "DataTypeStyle"
            };
            var bottomStack = new Eto.Forms.StackLayout
            {
                Style = "DataTypeBottomStyle"
            };

            bottomStack.Items.Add(this.isRangeCheckBox);
            bottomStack.Items.Add(new Eto.Forms.StackLayoutItem
            {
                Control = new Eto.Forms.Panel
                {
                    Style = "DataTypeBottomMetaPanelStyle",
                    Content = this.entityTextBox,
                    TabIndex = 1
                },
                Expand = true
            });
            bottomStack.Items.Add(this.selectButton);

            mainStack.Items.Add(this.dataTypeKindDropDown);
            mainStack.Items.Add(bottomStack);

            // Attached here so the SelectedValue and SelectedIndex assignments in SetDataType run
            // the selection handler.
            this.dataTypeKindDropDown.SelectedIndexChanged += this.DataTypeKindDropDownSelectedIndexChanged;
            this.isRangeCheckBox.CheckedChanged += this.IsRangeCheckBoxCheckedChanged;
            this.selectButton.Click += this.SelectButtonClick;

            this.Content = mainStack;
        }

        /// <summary>
        /// A cleared selection is ignored. Otherwise the text box shows the cached text of the
        /// identifier that fits the kind, and text box and button are visible only for enumeration,
        /// object and list.
        /// </summary>
        private void DataTypeKindDropDownSelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(this.dataTypeKindDropDown.SelectedValue is DataTypeKindItem selectedItem))
            {
                return;
            }

            var isEnum = selectedItem.Kind == DataTypeKind.Enumeration;
            var isEntity = selectedItem.Kind == DataTypeKind.Object || selectedItem.Kind == DataTypeKind.List;

            this.entityTextBox.Text = isEnum ? this.selectedEnumText : isEntity ? this.selectedEntityText : string.Empty;
            this.entityTextBox.Visible = isEntity || isEnum;
            this.selectButton.Visible = isEntity || isEnum;

            // The box is visible when range is allowed, editable only when both variants are
            // allowed, and checked by default whenever range is allowed; SetDataType overrides
            // that default afterwards.
            this.isRangeCheckBox.Visible = selectedItem.AllowRange;
            this.isRangeCheckBox.Enabled = selectedItem.AllowNotRange && selectedItem.AllowRange;
            this.isRangeCheckBox.Checked = selectedItem.AllowRange;

            RaiseDataTypeChanged();
        }

        private void IsRangeCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            RaiseDataTypeChanged();
        }

        /// <summary>
        /// Does nothing when no kind is selected or the selector returns no value. Otherwise it
        /// stores the choice, which refreshes the cached text, copies that text to the text box and
        /// raises DataTypeChanged.
        /// </summary>
        private void SelectButtonClick(object sender, EventArgs e)
        {
            if (this.dataTypeKindDropDown.SelectedValue == null)
            {
                return;
            }

            switch (this.SelectedKind)
            {
                case DataTypeKind.Enumeration:
                {
                    var result = CommonSelectors.SelectDocument<Enumeration>(this.folderBase, this.EnumSelection);
                    if (!result.HasValue)
                    {
                        return;
                    }
                    this.EnumSelection = result.Value;
                    this.entityTextBox.Text = this.selectedEnumText;
                    this.RaiseDataTypeChanged();
                    break;
                }
                case DataTypeKind.Object:
                case DataTypeKind.List:
                {
                    // Entities are chosen from the folder's module, while enumerations are chosen
                    // within folderBase itself.
                    var result = CommonSelectors.SelectEntity(this.folderBase.GetModule(), this.EntitySelection);
                    if (!result.HasValue)
                    {
                        return;
                    }
                    this.EntitySelection = result.Value;
                    this.entityTextBox.Text = this.selectedEntityText;
                    this.RaiseDataTypeChanged();
                    break;
                }
            }
        }

        /// <summary>
        /// The null-conditional call is needed because the event has no handler until the host
        /// attaches one.
        /// </summary>
        private void RaiseDataTypeChanged()
        {
            this.DataTypeChanged?.Invoke();
        }

        #endregion
    }
}
