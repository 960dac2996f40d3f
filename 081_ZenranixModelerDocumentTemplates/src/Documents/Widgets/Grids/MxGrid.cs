/*
 * Provides the shared base for document-template grid widgets, with undo-tracked cell spacing,
 * cell padding, style and an optional data-source microflow reference. The sort bar is the
 * exception: it sits in a plain field rather than an UndoAware. A grid's data comes either from
 * its entity path or from that microflow, and GetParameterType and InitMicroflow both derive their
 * types from the entity the path's endpoint resolves to. The Style and SortBar setters reject null
 * and point the child's Container back at this grid, which keeps ownership consistent. Subclasses
 * decide how striping is represented and which rectangle is the grid's border.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DocumentTemplates.Documents.Styling;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

#nullable enable

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Grids
{
    [ModelClass("DocumentTemplates", "MxGrid", SdkName = "DocumentTemplates$Grid")]
    public abstract class MxGrid : EntityWidget, IHasStyling, IHelpPageNameProvider, IHasMicroflow
    {
        public const int DEFAULT_CELL_SPACING = 0;
        public const int DEFAULT_CELL_PADDING = 0;

        private readonly UndoAware<int> _cellSpacing;
        private readonly UndoAware<int> _cellPadding;

        private readonly UndoAware<MxStyle> _style;

        private DocGridSortBar sortBar;

        private readonly UndoAware<MicroflowIdentifier?> _microflowId;

        public bool IsRoot => false;

        public bool HasFontStyling => true;

        public bool HasBorderAndBackgroundStyling => true;

        /// <summary>
        /// Prepares a newly created data-source microflow. If the grid sits inside an entity, it
        /// adds one object parameter of that entity, placed at (0, -50). If the entity path's
        /// endpoint resolves, it sets the return type to a list of that entity. It returns true
        /// even when neither step applies.
        /// </summary>
        public bool InitMicroflow(Microflow mf)
        {
            IEntity? enclosingEntity = this.FindEnclosingEntity();
            if (enclosingEntity is not null)
            {
                DataType types = DataType.Object(enclosingEntity);
                mf.ObjectCollection.AddMicroflowObject(new MicroflowParameter(mf.ObjectCollection, new Location(0, -50), types.ToParameterName(), types));
            }

            if (this.EntityPath is not null && this.EntityPath.EndPointId.Resolve(this) is not null)
            {
                mf.ReturnType = DataType.List(this.EntityPath.EndPointId.Resolve(this));
            }
            return true;
        }

        /// <summary>
        /// A grid nested in another entity widget keeps the base behaviour. Otherwise the parameter
        /// type is a list of the path's endpoint entity, and it is Unknown when the path is missing
        /// or its endpoint does not resolve.
        /// </summary>
        public override DataType GetParameterType()
        {
            if (this.FindEnclosingEntityWidget() is not null)
            {
                return base.GetParameterType();
            }

            if (this.EntityPath == null)
            {
                return DataType.Unknown;
            }

            IEntity? entity = this.EntityPath.EndPointId.Resolve(this);
            if (entity == null)
            {
                return DataType.Unknown;
            }
            return DataType.List(entity);
        }

        /// <summary>
        /// Defaults are spacing 0, padding 0, a fresh style owned by this grid, a new sort bar and
        /// no microflow.
        /// </summary>
        protected MxGrid(IWidgetContainer container) : base(container)
        {
            _cellSpacing = new UndoAware<int>(this, DEFAULT_CELL_SPACING);
            _cellPadding = new UndoAware<int>(this, DEFAULT_CELL_PADDING);
            _style = new UndoAware<MxStyle>(this, new MxStyle(this));
            sortBar = new DocGridSortBar(this);
            _microflowId = new UndoAware<MicroflowIdentifier?>(this, null);
        }

        [ModelProperty("CellSpacing", RetentionType.BothWays, SdkName = "cellSpacing")]
        public int CellSpacing
        {
            get
            {
                return _cellSpacing.Value;
            }
            set
            {
                _cellSpacing.Value = value;
            }
        }

        [ModelProperty("CellPadding", RetentionType.BothWays, SdkName = "cellPadding")]
        public int CellPadding
        {
            get
            {
                return _cellPadding.Value;
            }
            set
            {
                _cellPadding.Value = value;
            }
        }

        /// <summary>
        /// The setter refuses null and then re-parents the style, so the style's Container always
        /// refers to the grid that stores it.
        /// </summary>
        public override MxStyle Style
        {
            get
            {
                return _style.Value;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }
                _style.Value = value;
                value.Container = this;
            }
        }

        /// <summary>
        /// The setter is protected, so only subclasses or the model loader through this property
        /// can replace the sort bar. Null is rejected, as with Style.
        /// </summary>
        [ModelProperty("DbSortBar", RetentionType.BothWays, SdkName = "sortBar")]
        public DocGridSortBar SortBar
        {
            get
            {
                return sortBar;
            }
            protected set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }
                sortBar = value;
                value.Container = this;
            }
        }

        /// <summary>
        /// Optional in the model, so null means the grid has no data-source microflow.
        /// </summary>
        [ModelProperty("Microflow", RetentionType.BothWays, SdkName = "microflow", Optional = true)]
        public MicroflowIdentifier? MicroflowId
        {
            get
            {
                return _microflowId.Value;
            }
            set
            {
                _microflowId.Value = value;
            }
        }

        /// <summary>
        /// Reports the microflow reference under the label "Microflow". Overriding methods can add
        /// further usages.
        /// </summary>
        public virtual void CollectUsages(AddUsageCallback addUsage)
        {
            addUsage(this, MicroflowId, "Microflow");
        }

        public abstract bool EnableStriping { get; set; }

        public abstract Rectangle GetBorderRectangle();
    }
}
