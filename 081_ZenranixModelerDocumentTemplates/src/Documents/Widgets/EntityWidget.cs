/*
 * Base class for document template widgets that are bound to an entity through a path. The binding
 * is stored as an EntityRef and exposed as an EntityPath by converting in both directions. A
 * runtime-only string form of the path is computed from the enclosing entity. Drag and drop and
 * the connector hand entity paths to the subclass's Accepts and GetConnectorNodes, so each
 * subclass only defines which paths and tree nodes it allows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.DocumentTemplates.Properties;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Structures;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets
{
    [ModelClass("DocumentTemplates", "EntityWidget", SdkName = "DocumentTemplates$EntityWidget")]
    public abstract class EntityWidget : 
            Widget,
			IEntityPathContainer,
			IEntityContainer,
			IEntityPathContainerView,
            IConnectorTarget,
			IDragDropTarget
    {
        protected EntityWidget(IWidgetContainer container) : base(container)
        {
            _entityRef = new UndoAware<DomainModels.Refs.EntityRef>(this, null, false);
        }

        readonly UndoAware<DomainModels.Refs.EntityRef> _entityRef;

        /// <summary>
        /// Legacy stored path kept for loading. The public EntityPath reads and writes
        /// EntityRefStorage instead.
        /// </summary>
        [ModelProperty("EntityPath", RetentionType.Mandatory)]
        internal EntityPath OldEntityPath { get; set; }

        /// <summary>
        /// Gets or sets the reference to the entity this widget is bound to.
        /// </summary>
        /// <value>The entity reference.</value>
        [ModelProperty("EntityRef", RetentionType.Modelsdk, SdkName = "entityRef", Optional = true)]
        private DomainModels.Refs.EntityRef EntityRefStorage
        {
            get
            {
                return this._entityRef.Value;
            }
            set
            {
                // Assigning Container after the store ties the new reference to this widget; a
                // null value is stored as is.
                this._entityRef.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        // Note: data structures using this property don't get stored in the model
        [Browsable(false)]
        public EntityPath EntityPath
        {
            // Null when no reference is stored; otherwise the path is rebuilt from the reference
            // on every read.
            get { return EntityRefStorage?.ToPath(); }
            // Runs inside an undo step named "entity". The current reference and the new path are
            // both passed to FromPath to produce the stored reference.
            set { UndoManager.PropDo(this, "entity", () => EntityRefStorage = RefsUtil.FromPath(EntityRefStorage, value)); }
        }

        /// <summary>
        /// Read-only and recomputed on every read from the enclosing entity and the current path,
        /// so it never holds a stale value.
        /// </summary>
        [ModelProperty("EntityPath", RetentionType.Runtime, SdkName = "entityPathRuntime")]
        private string RuntimeEntityPathWithStartpoint
        {
            get { return GetRuntimeEntityPathWithStartpoint(); }
        }

        private string GetRuntimeEntityPathWithStartpoint()
        {
            return DomainModels.Paths.EntityPath.ToRuntimeStringWithStartpoint(this.FindEnclosingEntity(), this.EntityPath);
        }

        protected abstract Result Accepts(EntityPath entityPath);

        Result IDragDropTarget.Accepts(object obj)
        {
            // Any object that is not an EntityPath, including null, is refused with a message
            // naming this widget's type; real paths go to the subclass rule.
            EntityPath path = obj as EntityPath;
            if (path == null)
                return Result.Failure("{0} only accepts an entity (path).", Description.Type(this, false));

            return this.Accepts(path);
        }

        /// <summary>
        /// Objects that are not paths are ignored; a path is assigned through EntityPath, so the
        /// drop becomes an undo step.
        /// </summary>
        void IDragDropTarget.Drop(object obj, System.Drawing.Point location)
        {
            EntityPath path = obj as EntityPath;
            if (path != null)
                this.EntityPath = path;
        }

        public abstract Result<IReadOnlyList<INode>> GetConnectorNodes();

        /// <summary>
        /// The connector form the editor calls: the nodes on success; on failure null, with the
        /// reason in disableReason.
        /// </summary>
        public List<Zenranix.Modeler.Controls.Tree.Node> GetConnectorNodes(ref string disableReason)
        {
            // On success only Node entries are kept and disableReason is left unchanged; on
            // failure the error message is written to disableReason and null is returned.
            var nodes = GetConnectorNodes();
            if (nodes.Successful)
            {
                return System.Linq.Enumerable.ToList(System.Linq.Enumerable.OfType<Zenranix.Modeler.Controls.Tree.Node>(nodes.Value));
            }
            disableReason = nodes.ErrorMessage;
            return null;
        }

        [Browsable(false)]
        public IEntityPathContainer Element
        {
            get
            {
                return this;
            }
        }

        [Browsable(false)]
        public EntityIdentifier EntityId
        {
            // Endpoint identifier of the bound path, taken through Apply on EntityPath.
            get { return EntityPath.Apply(path => path.EndPointId); }
        }
    }
}
