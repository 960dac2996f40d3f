/*
 * Models the open-link action: a link type, plus an address that is either a literal string or an
 * attribute path from the context object. As an IAttributePathContextProvider it gives the address
 * editor the entity to start from, and it allows only string attributes reached over references.
 * Check refuses an attribute address when no entity encloses the action. The export writes the
 * link type in lower case. It then writes either the attribute's client path, with the context
 * object as argument, or the literal address.
 */
using Newtonsoft.Json;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Exporter;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
    /// <summary>
    /// Opens a web address, starts an e-mail, a call or a text message; the address is a literal
    /// or an attribute of the context object.
    /// </summary>
    [ModelClass("Forms", "OpenLinkClientAction", SdkName = "Pages$OpenLinkClientAction")]
    [UIName("Open link")]
    public sealed class OpenLinkClientAction : ClientAction, IAttributePathContextProvider
    {
        private readonly UndoAware<LinkType> _linkType;
        private readonly UndoAware<StaticOrDynamicString> _address;

        public OpenLinkClientAction(IActionContainer container) : base(container)
        {
            _linkType = new UndoAware<LinkType>(this, LinkType.Web);
            _address = new UndoAware<StaticOrDynamicString>(this, null);
            // The field starts null and the property then installs an empty literal owned by this
            // action, so a new action starts with a non-null, empty address.
            Address = new StaticOrDynamicString(this, "");
        }

        [ModelProperty("LinkType", RetentionType.Document, SdkName = "linkType", IsPublic = true)]
        public LinkType LinkType
        {
            get { return _linkType.Value; }
            set { _linkType.Value = value; }
        }

        [ModelProperty("Address", RetentionType.Owned, SdkName = "address", IsPublic = true)]
        public StaticOrDynamicString Address
        {
            get { return _address.Value; }
            set
            {
                _address.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        protected override string ActionType => "openLink";

        /// <summary>
        /// The same enclosing entity that Check and the export use, so the editor, the check and
        /// the client path all start from one object.
        /// </summary>
        IEntity IAttributePathContextProvider.ContextEntity => this.FindEnclosingEntity();

        /// <summary>
        /// The address can come from a string attribute of the context object, over references.
        /// </summary>
        IAttributePathConfig IAttributePathContextProvider.AttributePathConfig =>
            new AttributePathConfigFromLegacy(new LegacyAttributePathConfig { PathType = PathAssociationType.Ref, AllowedTypes = new[] { typeof(StringAttributeType) } });

        /// <summary>
        /// An address from an attribute needs an object around the action.
        /// </summary>
        public bool CheckEnclosingEntity() => !Address.IsDynamic || this.FindEnclosingEntity() != null;

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            // When the context object is missing, the address itself is not checked, so only this
            // one error is reported.
            if (!CheckEnclosingEntity())
                problems.LegacyAddError("The address of this link comes from an attribute, but there is no object to take it from.").AtProperty(this, "Address");
            else
                Address.Check(problems);
        }

        protected override void WriteActionConfig(JsonWriter writer, IExportContext context)
        {
            // For example, LinkType.Web exports as "web".
            writer.WriteProperty("linkType", LinkType.ToString().ToLowerInvariant());
            if (Address.IsDynamic)
                writer.WriteProperty("attribute", Address.AttributePath.GetClientPath(this.FindEnclosingEntity()));
            else
                writer.WriteProperty("address", Address.Value);
        }

        protected override void WriteArgMap(JsonWriter writer, IExportContext context)
        {
            if (Address.IsDynamic)
                WriteContextParameter("$object", writer, context);
        }
    }
}
