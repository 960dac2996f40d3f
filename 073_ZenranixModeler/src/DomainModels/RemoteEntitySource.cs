/*
 * Defines the abstract base for entity sources that come from a remote service. Subclasses supply
 * the document identifier, schema attributes, remote id and documentation. The base gives
 * conservative capability defaults that subclasses override: create, delete, update and send are
 * off, while identifier filtering, counting, top and skip are on. The capabilities object wraps
 * this source, and the runtime-only creatable flag combines the creatable capability with local
 * create permission.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Capabilities;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Storage;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    [ModelClass("DomainModels", "RemoteEntitySource", SdkName = "DomainModels$RemoteEntitySource")]
    public abstract class RemoteEntitySource : EntitySource
    {
        public abstract INamedDocumentIdentifier DocumentId { get; }

        public abstract IEnumerable<Integration.DataContract.Schema.IAttribute> SchemaAttributes { get; }
        public abstract string DisplayName { get; }
        public abstract Integration.DataContract.Schema.IEntity SchemaEntity { get; }

        public abstract MappedValue AttributeValue(Integration.DataContract.Schema.IAttribute schemaAttribute, Attr attribute);
        public abstract string GetRemoteName();
        public abstract RemoteId RemoteId { get; }

        public abstract ElementDocumentation GetDocumentation();

        public virtual bool CanBeSent => false;
        public virtual bool IsCreatable => false;

        /// <summary>
        /// True when the service allows creation or local create/change is allowed. For example,
        /// IsCreatable false with AllowCreateChangeLocally true still gives true.
        /// </summary>
        private bool GetCreatableRuntime()
        {
            return this.IsCreatable || this.AllowCreateChangeLocally;
        }

        public virtual bool IsDeletable => false;
        public virtual bool IsUpdatable => false;
        public virtual bool IsFilterableByIdentifier => true;
        public virtual bool IsCountable => true;
        public virtual bool IsTopSupported => true;
        public virtual bool IsSkipSupported => true;

        public virtual bool SupportsAccessRuleConstraints => true;

        public virtual bool AllowCreateChangeLocally => false;

        /// <summary>
        /// Defaults to no setter; the option holds an action only where a subclass supplies one.
        /// </summary>
        public virtual Option<Action<bool>> SetAllowCreateChangeLocally =>
            Option.None;

        public virtual bool HasCapabilities => false;
        /// <summary>
        /// Builds a new wrapper around this source on each read.
        /// </summary>
        public override IEntityCapabilities Capabilities => new RemoteEntityCapabilities(this);

        protected RemoteEntitySource(IEntity container) : base(container)
        {
        }

        [ModelProperty("CreatableRuntime", RetentionType.RuntimeOnly, SdkName = "creatableRuntime")]
        private bool CreatableRuntime => this.GetCreatableRuntime();
    }
}
