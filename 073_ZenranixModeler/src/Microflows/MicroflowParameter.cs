/*
 * Models an input parameter of a microflow, nanoflow or rule as a drawable, copyable canvas object
 * that also serves as a named variable source. Documentation, the required flag, the default value
 * and the data type are wrapped in UndoAware, and the type is kept as DataTypeStorage owned by the
 * parameter. A properties dialog edits the type, documentation and name; it proposes a name from
 * the chosen type and commits it through Rename, which also updates the name's uses in the owning
 * flow. A separate property-grid spec shows the name read-only and lets documentation be edited.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.PropertyGrid;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Microflows.Expressions;

namespace Zenranix.Modeler.Microflows
{
    [ModelClass("Microflows", "MicroflowParameter", SdkName = "Microflows$MicroflowParameterObject")]
    [UINameAttribute("Parameter")]
    public sealed class MicroflowParameter : MicroflowObject, IVariableSource, ICopyable, IMicroflowParameter, INamedDocumentObject
    {
        public const int DEFAULT_WIDTH = 30;
        public const int DEFAULT_HEIGHT = 30;
        public static readonly Size DEFAULT_SIZE = new Size(DEFAULT_WIDTH, DEFAULT_HEIGHT);
        public const string DEFAULT_NAME = "";
        public const string DEFAULT_DOCUMENTATION = "";
        public const bool DEFAULT_IS_REQUIRED = true;

        /// <summary>
        /// Resolved from the service locator on first use only, so building a parameter never
        /// touches the locator; the two menu builders below are its readers.
        /// </summary>
        private readonly Lazy<IIconManager> iconManager = new Lazy<IIconManager>(() => Utility.DIContainer.ServiceLocator.Resolve<IIconManager>());

        private string variableName;
        /// <summary>
        /// Holds the storage form of the type; VariableTypeStorage is its only writer and keeps the
        /// storage's Container pointing back at this parameter.
        /// </summary>
        private readonly UndoAware<DataTypeStorage> _variableType;

        public MicroflowParameter(
            IMicroflowObjectCollection container,
            Location relativeMiddlePoint,
            string name,
            DataType variableType
            ) : this(container, relativeMiddlePoint, name, DataTypeStorageUtil.FromDataType(null, variableType)) { }

        [UsedImplicitly]
        private MicroflowParameter(IMicroflowObjectCollection container) : this(container, Location.Empty, DEFAULT_NAME, new UnknownType(null)) { }

        private MicroflowParameter(IMicroflowObjectCollection container, Location relativeMiddlePoint, string name, [NotNull] DataTypeStorage variableType) : base(container, relativeMiddlePoint)
        {
            // The null check runs before any field is set, so a parameter is never built without a
            // type storage.
            if (variableType == null)
                throw new ArgumentNullException("variableType");

            variableName = name;
            _variableType = new UndoAware<DataTypeStorage>(this, variableType);
            _documentation = new UndoAware<string>(this, DEFAULT_DOCUMENTATION);
            _isRequired = new UndoAware<bool>(this, DEFAULT_IS_REQUIRED);
            _defaultValue = new UndoAware<MicroflowExpression>(this, null);

            // This must run after _variableType is assigned, because VariableTypeStorage reads
            // through it; it marks the storage as owned by this parameter.
            this.JustDo(() => VariableTypeStorage.Container = this);
            // Gives every new parameter the fixed 30 by 30 size; since IsResizable is false, it
            // keeps that size.
            this.JustDo(() =>
            {
                Dimensions size = new Dimensions(DEFAULT_WIDTH, DEFAULT_HEIGHT);
                SizeStorage = size;
                return size;
            });
        }

        #region Storage property

        [ModelProperty("Name", RetentionType.Required, SdkName = "name")]
        private string NameStorage
        {
            get { return variableName; }
            set { variableName = value; }
        }

        [ModelProperty("VariableType", RetentionType.Optional, SdkName = "variableType")]
        private DataTypeStorage VariableTypeStorage
        {
            get { return _variableType.Value; }
            set
            {
                // Null is refused; an accepted storage is stored through the undo wrapper and then
                // re-parented to this parameter.
                if (value == null)
                    throw new ArgumentNullException("value");
                _variableType.Value = value;
                value.Container = this;
            }
        }

        /// <summary>
        /// Read-only and derived on each read: the stored type is turned back into a DataType and
        /// serialised with ToStorage.
        /// </summary>
        [ModelProperty("Type", RetentionType.Runtime, SdkName = "variableTypeRuntime")]
        private string VariableTypeRuntime
        {
            get { return GetVariableTypeRuntime(); }
        }
        private string GetVariableTypeRuntime()
        {
            return VariableTypeStorage.ToDataType().ToStorage();
        }
        #endregion

        private readonly UndoAware<string> _documentation;
        private readonly UndoAware<bool> _isRequired;
        private readonly UndoAware<MicroflowExpression> _defaultValue;

        #region Properties

        /// <summary>
        /// Reads the raw field, so it shows a rename at once, including ones applied and reversed
        /// by Rename's callbacks.
        /// </summary>
        public string Name { get { return variableName; } }

        string IVariableSource.VariableName
        {
            get { return NameStorage; }
            set { NameStorage = value; }
        }

        public DataType Type
        {
            get { return VariableTypeStorage.ToDataType(); }
            // Passes the current storage to FromDataType along with the new type, and the result
            // goes through the VariableTypeStorage setter, which re-parents it.
            set { VariableTypeStorage = DataTypeStorageUtil.FromDataType(VariableTypeStorage, value); }
        }

        DataType IVariableSource.VariableDataType { get { return Type; } }

        public Identifier Identifier
        {
            get
            {
                // Pairs the owning flow's identifier with the parameter name, using the identifier
                // class that matches the flow kind; any other MicroflowBase subtype leads to an
                // ArgumentException.
                MicroflowBase microflow = GetMicroflow();
                switch (microflow)
                {
                    case Microflow m:
                        return new MicroflowParameterIdentifier(m.Identifier, Name);
                    case Nanoflow n:
                        return new NanoflowParameterIdentifier(n.Identifier, Name);
                    case Rule r:
                        return new RuleParameterIdentifier(r.Identifier, Name);
                    default:
                        throw new ArgumentException($"Unknown microflow type '{microflow.GetType()}'");
                }
            }
        }

        [ModelProperty("Documentation", RetentionType.Optional, SdkName = "documentation")]
        public string Documentation
        {
            get { return _documentation.Value; }
            set { _documentation.Value = value; }
        }

        [ModelProperty("IsRequired", RetentionType.Full, SdkName = "isRequired")]
        public bool IsRequired
        {
            get { return _isRequired.Value; }
            set { _isRequired.Value = value; }
        }

        /// <summary>
        /// The default value of an optional parameter, as an expression (null when there is none).
        /// </summary>
        [ModelProperty("DefaultValue", RetentionType.Optional, SdkName = "defaultValue", Optional = true)]
        public MicroflowExpression DefaultValue
        {
            get { return _defaultValue.Value; }
            set { _defaultValue.Value = value; }
        }
        #endregion

        public override bool AcceptsIncomingFlow(Flow flow)
        {
            return false;
        }

        public override bool AcceptsOutgoingFlow(Flow flow)
        {
            return false;
        }

        public override void Check(IProblems problems)
        {
            // The two checks are independent, so one parameter can report both errors: one for
            // being placed inside a loop, and one for a type kind outside
            // MicroflowBase.GetAllowedParameterTypes.
            if (MicroflowUtil.IsInsideLoop(this))
                problems.AddError(ProblemDescriptions.CE0118__PARAMETER_CANNOT_BE_PLACED_IN_LOOP).At(this);

            if (!MicroflowBase.GetAllowedParameterTypes().ToArray().Contains(Type.Kind))
                problems.AddError(ProblemDescriptions.CE0119__ENTITY_PROPERTY_REQUIRED__MICROFLOWPARAMETER).At(this);
        }


        public override void Delete()
        {
            Delete(false);
        }

        internal override void EditProperties()
        {
            FormSpecUtil.ShowDialogInTransaction(new MicroflowParameterProperties(this), this, "edit parameter");
        }

        public bool Rename(ActionMode mode, string newName)
        {
            // The old name and the owning flow are captured first, so both callbacks can swap the
            // names in either direction.
            string oldName = Name;
            MicroflowBase microflow = GetMicroflow();

            // The renamer gets the flow's current variable names and the Variable naming rules.
            // doRename sets the field and rewrites references in the flow, and undoRename reverses
            // both steps with the names swapped.
            return Utility.DIContainer.ServiceLocator.ObsoleteResolve<IRenamer>().Rename(GetProject(), mode,
                obj: this,
                nameConfig: Variable.NameConfig,
                oldName: oldName,
                newName: newName,
                existingNames: microflow.GetVariableNames(),
                doRename: () =>
                {
                    variableName = newName;
                    microflow.RenameVariable(oldName, newName);
                },
                undoRename: () =>
                {
                    variableName = oldName;
                    microflow.RenameVariable(newName, oldName);
                });
        }


        #region ICopyable implementation
        public bool CanBeCopied()
        {
            return true; // variables can always be copied
        }

        public ICopyable GetCopy()
        {
            return Replicator.MakeCopy(this, Container, typeof(MicroflowObjectCollection));
        }
        #endregion
        
        public override List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
        {
            // Both go-to items are always added; when the type resolves to no entity or
            // enumeration, that item is disabled and gets no name suffix.
            List<MenuItemModel> menuItems = base.GetExtraContextMenuItems(editor, locationX, locationY);

            menuItems.Add(CreateGotoEntityItem(IdentifierUtil.Resolve<IEntity>(Type.EntityId, this)));
            menuItems.Add(CreateGotoEnumerationItem(IdentifierUtil.Resolve<IEnumeration>(Type.EnumerationId, this)));

            return menuItems;
        }

        private ActionMenuItemModel CreateGotoEntityItem(IEntity entity)
        {
            // The item is enabled only when an entity was resolved, so the edit action, which
            // dereferences entity, can only run then; the label becomes "Go to entity (" plus the
            // entity's text plus ")".
            var result = new ActionMenuItemModel(
                "Go to entity",
                () => DocumentUtil.Edit(entity.GetDocument(), new FocusInfo(entity)),
                iconManager.Value.GetIcon(typeof(Entity)),
                iconManager.Value.GetLegacyIcon(typeof(Entity)),
                Eto.Forms.Keys.None,
                entity != null
            );
            if (entity != null)
            {
                result.Text += " (" + entity + ")";
            }
            return result;
        }

        private ActionMenuItemModel CreateGotoEnumerationItem(IEnumeration enumeration)
        {
            var result = new ActionMenuItemModel(
                "Go to enumeration",
                () => DocumentUtil.Edit(enumeration),
                iconManager.Value.GetIcon(typeof(Zenranix.Modeler.Enumerations.Enumeration)),
                enabled: enumeration != null
            );
            if (enumeration != null)
            {
                result.Text += " (" + enumeration + ")";
            }
            return result;
        }

        public override IReadOnlyList<IConnectionPoint> GetConnectionPoints()
        {
            // Parameters expose no connection points, which matches AcceptsIncomingFlow and
            // AcceptsOutgoingFlow refusing every flow.
            return new IConnectionPoint[] { };
        }

        public override IReadOnlyList<IConnectionPoint> GetConnectionPoints(Rectangle rect)
        {
            return new IConnectionPoint[] { };
        }

        public override Size DefaultBezierVector(int connIndex)
        {
            // Connection index 0 gets a bezier vector of 50 units to the right; every other index
            // gets no offset.
            return connIndex == 0 ? new Size(50, 0) : Size.Empty;
        }

        internal override Size DefaultSize
        {
            get { return DEFAULT_SIZE; }
        }

        public override void Draw(Graphics g, Size offset, HighlightInfo highlightInfo)
        {
            // Draws and fills the flag-shaped outline from StaticGetPath, then writes the name and
            // type inside it, highlighting when the highlight info selects this variable's name.
            Rectangle rect = GetRectangle(offset);
            using (var path = StaticGetPath(rect))
                GraphicsUtil.DrawAndFillPath(g, path, Color.FromArgb(251, 205, 148), Color.FromArgb(254, 251, 217), 1);
            VariableSourceUtil.DrawVariableNameAndType(g, rect, Name, Type, highlightInfo.ShouldHighlightVariable(this, Name));
        }
        public override GraphicsPath GetPath(Rectangle rect)
        {
            return StaticGetPath(rect);
        }

        internal static GraphicsPath StaticGetPath(Rectangle rect)
        {
            // Traces five corners into a flag that points right. For a 30 by 30 rectangle at the
            // origin whose middle point is (15,15), the path runs (0,0), (15,0), (30,15), (15,30),
            // (0,30) and back to (0,0).
            GraphicsPath path = new GraphicsPath();
            Point middle = Util.GetMiddlePoint(rect);
            path.AddLine(rect.Location, new Point(middle.X, rect.Top));
            path.AddLine(new Point(middle.X, rect.Top), new Point(rect.Right, middle.Y));
            path.AddLine(new Point(rect.Right, middle.Y), new Point(middle.X, rect.Bottom));
            path.AddLine(new Point(middle.X, rect.Bottom), new Point(rect.Left, rect.Bottom));
            path.AddLine(new Point(rect.Left, rect.Bottom), rect.Location);
            return path;
        }

        internal override bool IsResizable { get { return false; } }

        public override System.ComponentModel.ICustomTypeDescriptor GetCustomProperties()
        {
            return PropertiesControl.GetCustomTypeDescriptor(new MicroflowParameterPropertyGridSpec(this), this);
        }

        private static string ParameterToString(DataType dataType, string name)
        {
            // For example, the name "Amount" gives "Amount (" followed by the type's text and ")".
            return $"{name} ({dataType})";
        }

        public override string ToString()
        {
            return ParameterToString(Type, Name);
        }

        public override string GetHelpPageName() => "parameter";
    }

    /// <summary>
    /// Holds the new name in uiName and applies it only when OK is pressed, while documentation and
    /// type are written straight to the parameter.
    /// </summary>
    public class MicroflowParameterProperties : DefaultFormSpec
    {
        private readonly MicroflowParameter parameter;
        private string uiName;
        /// <summary>
        /// Stays false while the name is still the automatic one, so choosing a type may replace
        /// it; any edit in the name box sets it to true.
        /// </summary>
        private bool variableNameChanged;

        public MicroflowParameterProperties(MicroflowParameter parameter)
        {
            this.parameter = parameter;
            // A parameter with the default empty name is offered a unique name based on
            // "Parameter" and counts as not yet named. Any other name is kept and treated as
            // chosen by the user.
            uiName = parameter.Name == MicroflowParameter.DEFAULT_NAME ? parameter.GetMicroflow().GetUniqueVariableName("Parameter", true) : parameter.Name;
            variableNameChanged = parameter.Name != MicroflowParameter.DEFAULT_NAME;
        }

        public override string Title => "Parameter";
        public override string HelpPageName => parameter.GetHelpPageName();

        public override void CollectControls(IGroup properties, IUIFrameworkForm uiForm)
        {
            properties
                .AddGroupBox("Common")
                .AddMultilineTextBox("Documentation", 5)
                    .Get(() => parameter.Documentation)
                    .Set(v => parameter.Documentation = v);

            var outputGroupBox = properties
                .AddGroupBox("Output");

            outputGroupBox
                .AddFormControl("Data type", new DataTypeEditController(parameter.GetFolderBase(), MicroflowBase.GetAllowedParameterTypes()))
                .Get(() => parameter.Type)
                .Set(v =>
                {
                    parameter.Type = v;
                    // Runs after the new type is stored, so SetVariableName reads the updated
                    // type.
                    SetVariableName();
                })
                .Validate(() => parameter.Type.IsUnknown ? Validation.FromString(ValidationType.BlockingError, "Please select a valid data type.") : null);
            outputGroupBox
                .AddTextBox("Name", null, true)
                .Get(() => uiName)
                .Set(v =>
                {
                    uiName = v;
                    variableNameChanged = true;
                });
        }

        private void SetVariableName()
        {
            if (variableNameChanged)
                return;

            string name;
            var type = parameter.Type;
            // The proposed name follows the type: an object of entity Order gives "Order", a list
            // of it gives "OrderList", an enumeration gives its own name, and any other type gets
            // a unique name based on "Parameter".
            if (type.IsObject)
                name = type.EntityId.Name;
            else if (type.IsList)
                name = type.EntityId.Name + "List";
            else if (type.IsEnumeration)
                name = type.EnumerationId.Name;
            else
                name = parameter.GetMicroflow().GetUniqueVariableName("Parameter", true);

            // The proposal passes through GetUniqueVariableName once more before it replaces
            // uiName.
            uiName = parameter.GetMicroflow().GetUniqueVariableName(name, false);
        }

        public override bool OnOKPressed()
        {
            // The rename runs only when the base OK handling succeeds; the trimmed name is checked
            // and applied in one CheckAndDo call, and its result is returned.
            return base.OnOKPressed() && parameter.Rename(ActionMode.CheckAndDo, uiName.Trim());
        }
    }

    internal class MicroflowParameterPropertyGridSpec : EmptyPropertyGridSpec<MicroflowParameter>
    {
        public MicroflowParameterPropertyGridSpec(MicroflowParameter element) : base(element) { }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var groupBoxSpec = grp.AddGroupBox("Common");
            // The grid only displays the name and has no setter; renaming goes through the
            // dialog's Rename path.
            groupBoxSpec.AddTextBox("Name")
                .Get(() => Element.Name)
                .MakeDefaultProperty();
            groupBoxSpec.AddMultilineTextBox("Documentation", 5)
                .Get(() => Element.Documentation)
                .Set(v => Element.Documentation = v);
        }
    }
}
