/*
 * Models a "Close page" button that adds no stored properties to Button. It only supplies its help
 * page name, its SDK and client widget type names, and the English and Dutch captions it passes to
 * the base constructor.
 */
using System.ComponentModel.Composition;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Newtonsoft.Json;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.BackButtons
{
    [ModelClass("Forms", "MobileBackButton")]
    [UINameAttribute("Close page button")]
    public sealed class BackButton : Button
    {
        public override string GetHelpPageName()
        {
            return "Close+Page+Button";
        }

        protected override void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer)
        {
            // Only the base button properties are written, because this button has none of its
            // own.
            base.WriteSdkProperties(typeCache, writer);
        }

        protected override string GetSdkTypeName()
        {
            return "Pages$BackButton";
        }

        /// <summary>
        /// The init parameter defaults to true and is passed to the base constructor together with
        /// the default captions.
        /// </summary>
        public BackButton(IWidgetContainer container, bool init = true)
            : base(container, "Close page", "Pagina sluiten", init)
        {
        }

        /// <summary>
        /// This one-argument constructor is marked as used implicitly and forwards init as false.
        /// </summary>
        [UsedImplicitly]
        BackButton(IWidgetContainer container)
            : this(container, false)
        {
        }

        #region Exporting

        protected override string GetClientWidgetType()
        {
            return "mxui.widget.BackButton";
        }

        #endregion
    }
}
