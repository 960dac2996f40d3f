/*
 * Defines where a selector widget gets the objects it offers: an abstract source with a database
 * variant and a microflow variant. Each variant validates itself, writes its runtime widget
 * properties as JSON and adds its own controls to the properties dialog, where
 * ReferenceSelectorForm switches between them. The database variant holds an XPath constraint,
 * constrained-by paths, a sort bar and context settings, and resolves its entity and XPath context
 * through the containing selector. The microflow variant holds microflow settings and derives the
 * return type the microflow must have from the selector's attribute path. Most values sit in
 * undo-aware wrappers, so setter changes pass through UndoManager.PropDo and can be undone.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.XPathConstraints;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Constraints;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SortBars;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.WebUI.Util;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.UIFramework;
using Newtonsoft.Json;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors
{
    [ModelClass("Forms", "SelectorSource")]
    public abstract class SelectorSource : DocumentObject<SelectorBase>
    {
        /// <summary>
        /// Paths that restrict the selectable objects; the microflow variant returns a new empty
        /// list on each read.
        /// </summary>
        public abstract UndoAwareList<EntityPath> ConstrainedByPaths { get; }

        public abstract void Check(IProblems problems);
        public abstract void WriteWidgetProperties(JsonWriter writer);
        public abstract void CollectControls(IGroup grp);

        protected SelectorSource(SelectorBase container)
            : base(container)
        {
        }
    }

    [ModelClass("Forms", "SelectorDatabaseSource"), UIName("Database")]
    public class SelectorDatabaseSource : SelectorSource, IGridSortBarContainer, IEntityContainer, ICanRemoveFromContext, IXPathConstraintContextProvider, IPostprocess, IHasUsages
    {
        #region data
        /// <summary>
        /// Property setters change these wrappers inside UndoManager.PropDo so each edit becomes an
        /// undoable step with its label.
        /// </summary>
        private readonly UndoAware<XPathConstraint> _xPathConstraint;
        private readonly UndoAwareList<EntityPath> constrainedByPaths;
        /// <summary>
        /// Not wrapped, so assigning SortBar is not recorded for undo.
        /// </summary>
        private GridSortBar sortBar;
        private readonly UndoAware<bool> _applyContext;
        private readonly UndoAware<bool> _removeAllFromContext;
        private readonly UndoAwareList<EntityIdentifier> removeFromContextIds;
        #endregion

        public SelectorDatabaseSource(SelectorBase container) : base(container)
        {
            // A new database source starts with no constraint, context not applied, nothing
            // removed from context and empty lists.
            _xPathConstraint = new UndoAware<XPathConstraint>(this, null);
            constrainedByPaths = new UndoAwareList<EntityPath>(this);
            sortBar = new GridSortBar(this);
            _applyContext = new UndoAware<bool>(this, false);
            _removeAllFromContext = new UndoAware<bool>(this, false);
            removeFromContextIds = new UndoAwareList<EntityIdentifier>(this);
        }

        #region Properties
        [ModelProperty("XPathConstraint", RetentionType.Container)]
        public XPathConstraint XPathConstraint
        {
            get { return _xPathConstraint.Value; }
            set { UndoManager.PropDo(this, "XPath constraint", delegate { _xPathConstraint.Value = value; }); }
        }

        [ModelProperty("ConstrainedBy", RetentionType.Storage)]
        public UndoAwareList<EntityPath> ConstrainedBy
        {
            get { return constrainedByPaths; }
        }

        [ModelProperty("SortBar", RetentionType.Container)]
        public GridSortBar SortBar
        {
            get { return sortBar; }
            set { sortBar = value; }
        }

        [ModelProperty("ApplyContext", RetentionType.Container)]
        public bool ApplyContext
        {
            get { return _applyContext.Value; }
            set { UndoManager.PropDo(this, "apply context", delegate { _applyContext.Value = value; }); }
        }

        [ModelProperty("RemoveAllFromContext", RetentionType.Container)]
        public bool RemoveAllFromContext
        {
            get { return _removeAllFromContext.Value; }
            set { UndoManager.PropDo(this, "remove all from context", delegate { _removeAllFromContext.Value = value; }); }
        }

        [ModelProperty("RemoveFromContextIds", RetentionType.Container)]
        public IList<EntityIdentifier> RemoveFromContextIds
        {
            get { return removeFromContextIds; }
        }
        #endregion

        public EntityIdentifier EntityId
        {
            // The entity comes from the end point of the entity path in the container's attribute
            // path.
            get { return Container.AttributePath
                .Apply(p => p.EntityPath.EndPointId);  }
        }

        /// <summary>
        /// The same list instance as ConstrainedBy, so edits through either property are seen by
        /// both.
        /// </summary>
        public override UndoAwareList<EntityPath> ConstrainedByPaths
        {
            get { return constrainedByPaths; }
        }

        public override void Check(IProblems problems)
        {
            // A missing constraint is skipped; sort bar errors are placed at the 'Sort order'
            // property.
            if (XPathConstraint != null)
                XPathConstraint.Check(problems, this);
            sortBar.Check(problems, false, new DocumentLocation(this, "Property 'Sort order'"));

            ConstraintsUtil.CheckConstrainedByPaths(Container, problems);
            // The last argument is true when specific entities or all entities are removed from
            // context, so the context check knows whether any removal is configured.
            ConstraintsUtil.CheckContextConstraints(this, problems, ApplyContext, RemoveFromContextIds.Any() || RemoveAllFromContext);
        }

        void IHasUsages.CollectUsages(AddUsageCallback addUsage)
        {
            // The XPath constraint reports through the raw callback, while constrained-by paths
            // and remove-from-context ids each add one entry through the helper, labelled with the
            // setting they come from.
            var usages = new UsagesInfo(addUsage);
            if (XPathConstraint != null)
            {
                XPathConstraint.CollectUsages(addUsage, this, "XPath constraint");
            }
            foreach (EntityPath constrainedByPath in ConstrainedBy)
            {
                usages.AddUsage(this, constrainedByPath, "Constrained by");
            }
            foreach (EntityIdentifier constrainedByPath in RemoveFromContextIds)
            {
                usages.AddUsage(this, constrainedByPath, "Remove from context");
            }
        }

        public override void WriteWidgetProperties(JsonWriter writer)
        {
            // The constraint is written on one trimmed line, and the property is omitted entirely
            // when no constraint is set.
            if (XPathConstraint != null)
                writer.WriteProperty("constraint", XPathConstraint.ToString().TrimAndRemoveNewLines());
            // constrainedBy is always written, as an empty array when no paths exist; each path
            // becomes a runtime string starting at the enclosing entity.
            writer.WritePropertyName("constrainedBy");
            writer.WriteStartArray();
            ConstrainedBy.Select(p => EntityPath.ToRuntimeStringWithStartpoint(Container.FindEnclosingEntity(), p)).ForEach(writer.WriteValue);
            writer.WriteEndArray();
            AttributePath path = Container.GetDefaultSortAttributePath();
            // Sorting is written only when the container has a default sort attribute and that
            // attribute does not resolve to a calculated one.
            if (path != null && !path.Resolve(this).IsCalculated)
            {
                SortBar.WriteSortArrayProperty(writer, "sort", path);
            }
            ConstraintsUtil.WriteContextProperties(writer, RemoveFromContextIds, RemoveAllFromContext, ApplyContext);
        }

        public void Postprocess()
        {
            // The constraint is resolved against the containing selector's XPath context; with no
            // constraint, nothing happens.
            if (XPathConstraint != null)
                XPathConstraint.Postprocess(Container.GetXPathConstraintContext());
        }

        bool ICanRemoveFromContext.CanRemoveAllFromContext
        {
            // Database sources allow removing all objects from context.
            get { return true; }
        }

        public override void CollectControls(IGroup group)
        {
            // Controls appear in order: constraint with apply-context, constrained-by, then a sort
            // order box that shows the sort items joined by ", " and opens the sort editor from
            // its button.
            WidgetFormHelper.CollectConstraintsControls(this, group, PointerUtil.New(() => XPathConstraint, v => XPathConstraint = v),
                                                              PointerUtil.New(() => ApplyContext, v => ApplyContext = v));
            WidgetFormHelper.CollectConstrainedByControls(Container, group);
            
            group.AddTextBoxAndButton("Sort order", "Edit...", delegate { GridSortBarView.EditSortOrder(SortBar); },
                true).Get(() => string.Join(", ", SortBar.SortItems));
            
        }

        public XPathConstraintContext GetXPathConstraintContext()
        {
            return Container.GetXPathConstraintContext();
        }

        /// <summary>
        /// The interface member forwards to the public method, which returns the concrete context
        /// type.
        /// </summary>
        IXPathConstraintContext IXPathConstraintContextProvider.GetXPathConstraintContext() => GetXPathConstraintContext();
    }

    [ModelClass("Forms", "SelectorMicroflowSource"), UIName("Microflow")]
    public class SelectorMicroflowSource : SelectorSource
    {
        #region data
        private MicroflowSettings dataSourceMicroflowSettings;
        #endregion

        public SelectorMicroflowSource(SelectorBase container)
            : base(container)
        {
            // The source owns its microflow settings from construction, so they are never null
            // unless replaced through the internal setter.
            dataSourceMicroflowSettings = new MicroflowSettings(this, null);
        }

        #region Properties
        [ModelProperty("DataSourceMicroflowSettings", RetentionType.Container)]
        public MicroflowSettings DataSourceMicroflowSettings
        {
            get { return dataSourceMicroflowSettings; }
            internal set { dataSourceMicroflowSettings = value; }
        }
        #endregion

        public override UndoAwareList<EntityPath> ConstrainedByPaths
        {
            // Items added to the returned list are not kept, because each read builds a new one.
            get { return new UndoAwareList<EntityPath>(this); }
        }

        public override void Check(IProblems problems)
        {
            DataSourceMicroflowSettings.Check(problems, this, DataSourceMicroflowConfig);
        }

        public override void WriteWidgetProperties(JsonWriter writer)
        {
            // The property is left out when no microflow has been chosen.
            if (DataSourceMicroflowSettings.MicroflowId != null)
            {
                writer.WriteProperty("dataSourceMicroflow", DataSourceMicroflowSettings.MicroflowId.ToString());
            }
        }

        public override void CollectControls(IGroup group)
        {
            MicroflowSettingsUtil.CollectControls(DataSourceMicroflowSettings, group, "Microflow", DataSourceMicroflowConfig);
        }

        /// <summary>
        /// The config is built anew on each read, so it reflects the container's current entity,
        /// enclosing entity widget and attribute path; the microflow is required and must return
        /// the computed type.
        /// </summary>
        internal MicroflowSettingsConfig DataSourceMicroflowConfig
        {
            get
            {
                return new MicroflowSettingsConfig("Data source")
                {
                    IsMicroflowRequired = true,
                    Entity = Container.FindEnclosingEntity(),
                    EnclosingEntity = Container
                        .FindEnclosingWidget<EntityWidget>()
                        .Apply(ew => ew.FindEnclosingEntity()),
                    ReturnType = GetDataSourceReturnType()
                };
            }
        }

        private DataType GetDataSourceReturnType() {
            // A path ending at entity Order gives List of Order; no path, or one whose last step
            // yields no entity, gives Unknown.
            IEntity typeOfAttr = Container.AttributePath == null ? null : Container.AttributePath.GetLastStepEntity(this);
            if (typeOfAttr != null) {
                return DataType.List(typeOfAttr);
            }
            return DataType.Unknown;
        }
    }
}
