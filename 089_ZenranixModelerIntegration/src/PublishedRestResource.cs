/*
 * An undo-aware REST resource that exposes one entity through its containing service. It keeps a
 * path, paging settings and a data entity whose child members follow the chosen entity. Setting
 * Entity renames the path after the entity and rebuilds those members through a freshly built data
 * entity node, whose settings depend on whether the container is an OData service. Check reports
 * an entity that is not persistable and a path that fails the simple-identifier rule.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [UINameAttribute("Published Rest Resource")]
    [ModelClass("Rest", "PublishedRestResourceImpl")]
    public class PublishedRestResource : DocumentObject<IPublishedRestServiceBase>, IPublishedRestResource, IHasUsages
    {
        private readonly UndoAware<string> _path;
        private readonly UndoAware<bool> _usePaging;
        private readonly UndoAware<int> _pageSize;

        /// <summary>
        /// The initial page size for new resources; paging itself starts switched off.
        /// </summary>
        private const int DEFAULT_PAGE_SIZE = 10000;
        
        public PublishedRestResource(IPublishedRestServiceBase container, EntityIdentifier entityId, string path) : base(container)
        {
            _path = new UndoAware<string>(this, path);
            _usePaging = new UndoAware<bool>(this, false);
            _pageSize = new UndoAware<int>(this, DEFAULT_PAGE_SIZE);

            // DataEntity must be assigned before CreateDataMembers runs, because that method
            // writes its EntityId and clears its members.
            DataEntity = new DataEntity(this, entityId);
            CreateDataMembers(entityId);
        }

        /// <summary>
        /// Creates a resource with no entity and an empty path, which is what the service's
        /// CreateRestResource(bool) uses.
        /// </summary>
        public PublishedRestResource(IPublishedRestServiceBase container): this(container, null, string.Empty)
        {

        }

        public IEntity Entity
        {
            get { return DataEntity.Entity; }
            set
            {
                // Assigning the same entity does nothing, so the path, which SetEntity overwrites,
                // keeps any user edits.
                if(DataEntity.Entity == value)
                    return;
                SetEntity(value);
            }
        }

        public string Path
        {
            get { return _path.Value; }
            set { _path.Value = value; }
        }

        public string QualifiedName
        {
            // For example, namespace DefaultNamespace and path Customer give
            // DefaultNamespace.Customer.
            get { return string.Format("{0}.{1}", Container.NamespaceName, Path); }
        }

        public bool HasChangedDate
        {
            // True as soon as any child member is identified as the changed-date attribute.
            get { return DataEntity.ChildMembers.Any(m => AttrUtil.IsChangedDateIdentifier(m.DataMemberId)); }
        }

        public bool UsePaging
        {
            get { return _usePaging.Value; }
            set { _usePaging.Value = value; }
        }

        public int PageSize
        {
            get { return _pageSize.Value; }
            set { _pageSize.Value = value; }
        }

        public string ExampleUri
        {
            // The two parts are joined with no separator, so any slash between them must come from
            // the container's ExampleUri or from the path.
            get { return string.Format("{0}{1}", Container.ExampleUri, Path); }
        }

        public DataType ReturnType
                {
            // Unknown while no entity is set; otherwise an object type of that entity.
            get { return DataEntity.EntityId == null ? DataType.Unknown : DataType.Object(DataEntity.EntityId); }
        }

        public IDataEntity DataEntity { get; set; }

        private void SetEntity(IEntity entity)
        {
            // Clearing the entity empties the data members but leaves the path as it was.
            if (entity == null)
            {
                CreateDataMembers(null);
                return;
            }

            Path = entity.Name;
            CreateDataMembers(entity.Identifier);
        }

        private void CreateDataMembers(EntityIdentifier entityId)
        {
            DataEntity.EntityId = entityId;
            // Existing members are dropped before the node rebuilds them for the new entity id.
            DataEntity.ChildMembers.Clear();

            var node = GetDataEntityNode();
            // All nodes are checked before the data members are refreshed from the node.
            node.CheckAllVisible(true);
            node.RefreshDataMember();
        }

        void IHasUsages.CollectUsages(AddUsageCallback usages)
        {
        }

        public bool Edit()
        {
            var parameters = new ViewParameters();
            parameters.AddParameter("PublishedRestResource", this);
            // The form's result is cast to bool. The service adds a new resource only when this
            // returns true.
            return (bool)ViewFactory.CreateView(ViewType.RestResourceForm, parameters);
        }

        public void Check(IProblems problems)
        {
            // The persistence check only applies once an entity has been set.
            if (Entity != null && !Entity.Persistable)
            {
                problems.LegacyAddError("Non-persistent entity '{0}' cannot be exposed through a REST resource.", Entity.FullName)
                    .At(this)
                    .At(Entity);
            }

            // The path doubles as the exposed entity name, so it must pass the same
            // simple-identifier rule the message describes.
            if (!RestValidation.IsValidSimpleIdentifier(Path))
            {
                problems.LegacyAddError("An exposed entity name should start with a letter followed by letters or digits and have a maximum length of 480.")
                    .At(this);
            }

        }

        public DataEntityNode GetDataEntityNode()
        {
            // A PublishedOdataService container gets OData node settings, and any other container
            // gets REST service settings.
            var dataEntityNode = new DataEntityNode(DataEntity, Container is PublishedOdataService ? KnownNodeSettings.ODataService : KnownNodeSettings.RestService)
            {
                IsExpanded = true
            };
            dataEntityNode.Check();

            return dataEntityNode;
        }

        public override string GetHelpPageName()
        {
            // Help comes from the container, so every resource shows its service's help page.
            return Container.GetHelpPageName();
        }
    }
}
