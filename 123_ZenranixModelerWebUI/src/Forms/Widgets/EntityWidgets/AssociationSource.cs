/*
 * Describes where an entity widget gets its data. DataSource is the abstract base: it resolves
 * Entity from the subclass's EntityId, formats a description and builds subclasses by reflection.
 * AssociationSource stores an entity path and derives the entity from its end point. It validates
 * the path against the configuration a subclass supplies, and it offers a selector that lists only
 * paths passing that same configuration.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets
{
    using System.Collections.Generic;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.DomainModels;
    using Zenranix.Modeler.DomainModels.Paths;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.UIFramework;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Utility.Trees;
    using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
    using Zenranix.Modeler.WebUI.Security;

    [ModelClass("Forms", "DataSource")]
    public abstract class DataSource : DocumentObject<EntityWidget>, ICheckSecurity
    {
        protected DataSource(EntityWidget container)
            : base(container)
        {
        }

        public IEntity Entity
        {
            get { return this.EntityId.ApplyResolve(this); }
        }

        public abstract bool CheckSecurity(ISecurityCheckInfo info);

        public abstract EntityIdentifier EntityId { get; }

        public abstract bool Check(IProblems problems);

        public abstract void CollectControls(IGroup grp);

        public string GetDescription()
        {
            // An entity named "Order" with details " x" gives "[Order x]". A null EntityId gives
            // "[Unknown]".
            return string.Format("[{0}{1}]", this.EntityId == null ? "Unknown" : this.EntityId.Name, this.GetDescriptionDetails());
        }

        protected virtual string GetDescriptionDetails()
        {
            return "";
        }

        public virtual void RegisterTasks(TabbedEditorControl tabbedEditor, Zenranix.Modeler.Common.Tasks.TaskRegistry registry)
        {
        }

        public abstract object GetConnectorObject();

        public static DataSource FromType(EntityWidget container, System.Type type)
        {
            // The type must have a constructor taking a single EntityWidget.
            return (DataSource)type.InvokeConstructor(new[] { typeof(EntityWidget) }, new object[] { container });
        }
    }

    [ModelClass("Forms", "AssociationSource")]
    public abstract class AssociationSource : DataSource, IEntityPathContainer
    {
        /// <summary>
        /// The path is kept in this wrapper. The EntityPath property reads and writes through it.
        /// </summary>
        private readonly UndoAware<EntityPath> _entityPath;

        protected AssociationSource(EntityWidget container, EntityPath entityPath)
            : base(container)
        {
            this._entityPath = new UndoAware<EntityPath>(this, entityPath);
        }

        [UsedImplicitly]
        protected AssociationSource(EntityWidget container)
            : this(container, null)
        {
        }

        /// <summary>
        /// An export-only form of the same "EntityPath" model property: the path written with its
        /// start point from the enclosing entity.
        /// </summary>
        [ModelProperty("EntityPath", RetentionType.Export)]
        protected string EntityPathWithStartPoint
        {
            get { return EntityPath.ToRuntimeStringWithStartpoint(this.Container.FindEnclosingEntity(), this.EntityPath); }
        }

        [ModelProperty("EntityPath", RetentionType.Required)]
        public EntityPath EntityPath
        {
            get { return this._entityPath.Value; }
            set { this._entityPath.Value = value; }
        }

        public override EntityIdentifier EntityId
        {
            get
            {
                // This yields null when no path is set.
                return this.EntityPath.Apply(p => p.EndPointId, (EntityIdentifier)null);
            }
        }

        public virtual void CollectUsages(UsagesInfo usages)
        {
            usages.AddUsage(this, this.EntityPath, "Entity");
        }

        public override object GetConnectorObject()
        {
            return this.EntityPath;
        }

        public override bool CheckSecurity(ISecurityCheckInfo info)
        {
            // Only paths with steps are security-checked, and the method returns true in every
            // case.
            if (this.EntityPath != null && this.EntityPath.HasSteps)
                this.EntityPath.CheckSecurity(info, this, "Entity (path)", this.Container.FindEnclosingEntity());

            return true;
        }

        public abstract IEntityPathConfig GetEntityPathConfig();

        public override void CollectControls(IGroup grp)
        {
            grp.AddSelector("Entity (path)", entityPath => this.SelectEntityPath(this.EntityPath, this.Container.GetModule()))
                .Get(() => this.EntityPath)
                .Set(v => this.EntityPath = v);
        }

        public override bool Check(IProblems problems)
        {
            if (this.EntityPath == null)
            {
                // A missing path stops the check here, before the schema and path checks run.
                problems.AddError("No data is connected to this {0}. Right-click the widget and click 'Select data source'.", this.Container.Type(true)).At(this);

                return false;
            }

            var dataView = this.Container as DataView;
            // This error does not end the check: the path check still runs and can return true.
            if ((dataView != null) && dataView.UseSchema && this.EntityPath.HasSteps)
            {
                problems.AddError("The data view cannot have the property 'Use Schema' set to true when its source association contains multiple steps.").At(this);
            }

            var result = this.CheckPath();

            // Path failures are attached to the "Entity (path)" property.
            if (result.Failed)
            {
                problems.AddError(result).AtProperty(this, "Entity (path)");
                return false;
            }

            return true;
        }

        private Option<EntityPath> SelectEntityPath(EntityPath initialPath, IModule module)
        {
            var containingEntity = this.Container.FindEnclosingEntity();
            var config = this.GetEntityPathConfig();
            var tree = this.GetEntityPathNodes(containingEntity, config);

            // The initial selection is the current path if there is one, otherwise the module. The
            // validator accepts only paths that pass the same configuration check that CheckPath
            // uses.
            return GeneralSelector.Select<EntityPath>(
                "Select Entity", tree, false,
                initialPath != null ? (object)initialPath : (object)module,
                true,
                null,
                path => CheckEntityPathWithConfig.Check(config, this, containingEntity, path).Successful,
                false,
                null);
        }

        private IList<Node> GetEntityPathNodes(IEntity containingEntity, IEntityPathConfig config)
        {
            var nodes = new List<Node>();
            // Paths relative to the enclosing entity are offered only when there is one. Root
            // entities are listed after them, filtered by the configuration.
            if (containingEntity != null)
            {
                nodes.Add(config.BuildTree(this.Container.FindEnclosingEntity(), false, this.EntityPath));
            }

            nodes.AddRange(Trees.Entities(this, true, true, entity =>
            {
                var rootPath = new RootEntityPath(entity);
                return config.IsValidPath(this, containingEntity, rootPath).Successful;
            }));

            return nodes;
        }

        public Result CheckPath()
        {
            // This is the same check the selector applies. Check calls it to validate the stored
            // path.
            return CheckEntityPathWithConfig.Check(this.GetEntityPathConfig(), this, this.Container.FindEnclosingEntity(), this.EntityPath);
        }
    }
}
