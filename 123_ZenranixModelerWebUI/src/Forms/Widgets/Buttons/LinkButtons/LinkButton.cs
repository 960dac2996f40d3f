/*
 * Model element for a button that opens an address of a chosen kind. It stores the link type and
 * an address that is either a fixed string or an attribute path, and it checks that address for
 * problems. On export it writes both to the client widget's JSON. The link type becomes an action
 * string. The address becomes either a literal or a client attribute path resolved against the
 * enclosing entity.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Newtonsoft.Json;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.LinkButtons
{
    [ModelClass("Forms", "LinkButton")]
    public class LinkButton : Button
    {
        public const LinkType DEFAULT_LINK_TYPE = LinkType.Web;

        private readonly UndoAware<LinkType> _linkType;

        private StaticOrDynamicString address;

        /// <summary>
        /// Both fields are set even when init is false, so the link type always starts as Web and
        /// the address always starts from a fixed default string.
        /// </summary>
        public LinkButton(IWidgetContainer container, bool init = true) : base(container, "Link", "Koppeling", init)
        {
            _linkType = new UndoAware<LinkType>(this, LinkType.Web);
            Address = new StaticOrDynamicString(this, "http://www.vendor.example/");
        }

        /// <summary>
        /// Passes init false to the main constructor; it is marked as used and has no visible
        /// caller.
        /// </summary>
        [UsedImplicitly]
        protected LinkButton(IWidgetContainer container) : this(container, false) {}

        [ModelProperty("LinkType", RetentionType.Element)]
        public LinkType LinkType { get { return _linkType.Value; } set { _linkType.Value = value; } }

        [ModelProperty("Address", RetentionType.Element)]
        public StaticOrDynamicString Address
        {
            get { return address; }
            // The value must not be null, because its PropertyName is set right away.
            set
            {
                address = value;
                value.PropertyName = "Address";
            }
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);

            Address.Check(problems);
        }

        protected override string GetClientWidgetType()
        {
            return "mxui.widget.LinkButton";
        }

        protected override void WriteWidgetProperties(JsonWriter writer, IExportContext context)
        {
            base.WriteWidgetProperties(writer, context);

            // For example, LinkType.Email writes action email. A dynamic address writes
            // addressAttribute, with the path taken relative to the enclosing entity; otherwise
            // address carries the literal value.
            writer.WriteProperty("action", GetTypeValue(LinkType));
            if (Address.IsDynamic)
            {
                writer.WriteProperty("addressAttribute", Address.AttributePath.GetClientPath(FindEnclosingEntity()));
            }
            else
            {
                writer.WriteProperty("address", Address.Value);
            }
        }

        private static string GetTypeValue(LinkType type)
        {
            switch (type)
            {
                case LinkType.Web:
                    return "open";
                case LinkType.Email:
                    return "email";
                case LinkType.Call:
                    return "call";
                case LinkType.Text:
                    return "text";
                default:
                    // Any LinkType outside the four handled values throws here and aborts the
                    // widget export.
                    throw new System.InvalidOperationException();
            }
        }

        public override string GetHelpPageName()
        {
            return "Link+Button";
        }

        protected override string GetSdkTypeName()
        {
            return "Pages$LinkButton";
        }
    }
}
