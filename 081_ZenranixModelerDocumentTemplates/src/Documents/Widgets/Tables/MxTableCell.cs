/*
 * Models a table cell as a drop zone inside a row that holds at most one widget. The cell takes
 * the listed widget types directly. It turns a dropped attribute path into a dynamic label inside
 * one undoable step. For connector nodes it finds the entity of the enclosing entity widget and
 * builds that entity's member tree, filtered by attribute type. Column span, row span, the
 * part-of-span flag and the style each live in undo-aware wrappers set up in the constructor. The
 * table is reached as Container.Container, going from the row to its table.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.DocumentTemplates.Documents.Styling;
using Zenranix.Modeler.DocumentTemplates.Documents.Widgets.DataViews;
using Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Grids;
using System.Collections.Generic;
using Result = Zenranix.Modeler.Utility.Result;
using Node = Zenranix.Modeler.Controls.Tree.Node;
using System.Drawing;
using Zenranix.Modeler.Controls.Tree;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Tables
{
    [ModelClass("DocumentTemplates", "TableCell", SdkName = "DocumentTemplates$TableCell")]
    [SelectableElement]
    [UINameAttribute("Table cell")]
    public sealed class MxTableCell : DropZone<MxTableRow>, IHasStyling
    {
        /// <summary>
        /// Spans start at 1, meaning the cell covers only its own column and row. The constructor
        /// uses both defaults.
        /// </summary>
        public const int DEFAULT_COL_SPAN = 1;
        public const int DEFAULT_ROW_SPAN = 1;
        public const bool DEFAULT_IS_PART_OF_SPAN = false;

        public override Widget ContainingWidget
        {
            // A row's container is the table, so the table counts as the widget that contains this
            // cell.
            get { return Container.Container; }
        }

        protected override int MinimumHeight
        {
            get { return 5; }
        }

        readonly UndoAware<int> _colSpan;
        readonly UndoAware<int> _rowSpan;
        readonly UndoAware<bool> _isPartOfSpan;
        readonly UndoAware<MxStyle> _style;

        /// <summary>
        /// A read-only view of the stored flag. The backing property is private, so outside this
        /// class the flag can only be read.
        /// </summary>
        public bool IsPartOfSpan { get { return this.IsPartOfSpanStorage; } }

        [UIContainer]
        public MxTable Table { get { return this.Container.Container; } }

        public override Type[] GetAcceptedTypes()
        {
            // Lists the widget types the cell may hold. Of these, only data views and data grids
            // are also candidate entity widgets in GetConnectorNodes.
            return new[] {typeof(MxDataView), typeof(MxDataGrid), typeof(MxTemplateGrid), typeof(MxTable), typeof(MxStaticLabel), typeof(MxDynamicLabel), typeof(StaticImageViewer), typeof(DynamicImageViewer), typeof(MxPageBreak), typeof(MxLineBreak) };
        }

        public override Result Accepts(object obj)
        {
            // The base check comes first, and its success returns at once. So for accepted
            // widgets, the base alone decides, including whether the cell is already full.
            Result result = base.Accepts(obj);
            if (result.Successful) return result;
            // Once the base has refused, an occupied cell refuses anything else. For example, an
            // attribute path dropped on a cell that already has a label fails here.
            if (Widget != null) return Result.Failure("Table cell is not empty.");
            if (!(obj is AttributePath)) return Result.Failure("Table cells only accept widgets and (paths to) attributes.");
            return Result.Success();
        }

        public override void Drop(object obj)
        {
            // Widgets take the base drop path unchanged.
            if (obj is Widget)
            {
                base.Drop(obj);
                return;
            }
            AttributePath attributePath = obj as AttributePath;
            if (attributePath != null)
            {
                // Creating the label, setting its path, naming it and placing it happen inside one
                // UndoManager.Do call, so the whole step is undone as a single "add widget".
                UndoManager.Do(this, "add widget",
                    delegate
                    {
                        AttributeWidget child = new MxDynamicLabel(this);
                        child.AttributePath = attributePath;
                        // Takes the name from GetUniqueName once the path is set, and only then
                        // places the label in the cell.
                        child.Name = child.GetUniqueName();
                        Widget = child;
                    });
                // An object that is neither a widget nor an attribute path falls through and
                // leaves the cell unchanged.
                return;
            }
        }

        public Result<IReadOnlyList<INode>> GetConnectorNodes()
        {
            // Looks for the entity widget enclosing the table, not the cell, because
            // Container.Container is the table.
            EntityWidget entityWidget = this.Container.Container.FindEnclosingEntityWidget();
            if (entityWidget == null || entityWidget.EntityPath == null)
            {
                // With no entity widget or no entity path, the method still reports success but
                // gives a null list instead of a failure.
                return Result.Success<IReadOnlyList<INode>>(null);
            }
            // The entity path's end point is resolved relative to this cell. If it does not
            // resolve, the result is again a successful null.
            IEntity entity = IdentifierUtil.Resolve(entityWidget.EntityPath.EndPointId, this);
            if (entity == null)
            {
                return Result.Success<IReadOnlyList<INode>>(null);
            }
            List<Type> editableTypes = ListUtil.New(typeof (AutoNumberAttributeType),
                typeof (DateTimeAttributeType),
                typeof (DecimalAttributeType),
                typeof (EnumerationAttributeType),
                typeof (IntegerAttributeType),
                typeof (LongAttributeType),
                typeof (StringAttributeType),
                typeof (HashedStringAttributeType));
            // Top-level members of the entity may also be Boolean attributes. Members reached
            // through a reference use only the editable list. So a Boolean on the entity appears,
            // but a Boolean on a referenced entity does not.
            List<Type> readOnlyTypes = new List<Type>(editableTypes);
            readOnlyTypes.Add(typeof(BooleanAttributeType));
            MemberTreeConfig config = new MemberTreeConfig
            {
                IncludeAttributes = true,
                AllowedAssociationTypes = AllowedAssociationType.Reference,
                AllowedAttributeTypes = readOnlyTypes,
                AssociatedConfig = new MemberTreeConfig
                {
                    IncludeAttributes = true,
                    AllowedAttributeTypes = editableTypes,
                    AllowedAssociationTypes = AllowedAssociationType.Reference
                }
            };
            IPath containingWidgetPath;
            // The current widget's own path goes to GetMemberTree. An empty cell, or any other
            // widget type, passes null.
            if (Widget is AttributeWidget)
            {
                containingWidgetPath = (Widget as AttributeWidget).AttributePath;
            }
            else if (Widget is EntityWidget)
            {
                containingWidgetPath = (Widget as EntityWidget).EntityPath;
            }
            else
            {
                containingWidgetPath = null;
            }
            // The member tree is one root node, wrapped in a single-item list.
            return Result.Success<IReadOnlyList<INode>>(ListUtil.New(entity.GetMemberTree(containingWidgetPath, config)));
        }

        public bool IsRoot
        {
            get { return false; }
        }

        public bool HasFontStyling
        {
            // Unlike a data grid cell, a table cell offers border and background styling but no
            // font styling.
            get { return false; }
        }

        public bool HasBorderAndBackgroundStyling
        {
            get { return true; }
        }

        public Rectangle GetBorderRectangle()
        {
            // Rectangle comes from the DropZone base, since this class declares none.
            return Rectangle;
        }

        public MxTableCell(MxTableRow container, bool isPartOfSpan) : base(container)
        {
            _colSpan = new UndoAware<int>(this, DEFAULT_COL_SPAN);
            _rowSpan = new UndoAware<int>(this, DEFAULT_ROW_SPAN);
            // The flag comes from the caller. Spans and style start at their defaults and a new
            // style owned by the cell.
            _isPartOfSpan = new UndoAware<bool>(this, isPartOfSpan);
            _style = new UndoAware<MxStyle>(this, new MxStyle(this));
        }

        [UsedImplicitly]
        MxTableCell(MxTableRow container) : this(container, false)
        {
        }

        [ModelProperty(SdkName = "colSpan",
            Retention = RetentionType.Nesting)]
        public int ColSpan
        {
            get { return _colSpan.Value; }
            // Stores any value as given, including zero or negative spans, through the undo-aware
            // wrapper.
            set { _colSpan.Value = value; }
        }

        [ModelProperty(SdkName = "rowSpan",
            Retention = RetentionType.Nesting)]
        public int RowSpan
        {
            get { return _rowSpan.Value; }
            set { _rowSpan.Value = value; }
        }

        /// <summary>
        /// Stored under the name "IsPartOfSpan" and kept private, so only this class can write the
        /// flag.
        /// </summary>
        [ModelProperty("IsPartOfSpan", RetentionType.Nesting, SdkName = "isPartOfSpan")]
        bool IsPartOfSpanStorage
        {
            get { return _isPartOfSpan.Value; }
            set { _isPartOfSpan.Value = value; }
        }

        [ModelProperty(SdkName = "style",
            Retention = RetentionType.Nesting)]
        public MxStyle Style
        {
            get { return _style.Value; }
            set
            {
                // Rejecting null keeps the Style getter from ever returning null.
                if (value == null) throw new ArgumentNullException("value");
                _style.Value = value;
                value.Container = this;
            }
        }

        public override string GetHelpPageName()
        {
            return "cell-document-template";
        }
    }
}
