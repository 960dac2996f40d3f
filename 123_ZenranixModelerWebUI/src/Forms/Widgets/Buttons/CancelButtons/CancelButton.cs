/*
 * Models a cancel button with one persisted option, ClosePage, which defaults to true. The option
 * is always written to the SDK output as closePage. In the client widget export it appears only as
 * closeForm false when switched off. The export also includes needsObject, which tells whether the
 * button sits inside a DataView.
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
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Newtonsoft.Json;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.CancelButtons
{
    [ModelClass("Forms", "MobileCancelButton")]
    public sealed class CancelButton : Button
    {
        /// <summary>
        /// This constant is also the radio-button default in CancelButtonForm, so the model and the
        /// form agree on the initial value.
        /// </summary>
        public const bool DEFAULT_CLOSE_PAGE = true;

        readonly UndoAware<bool> _closePage;

        [ModelProperty("ClosePage", RetentionType.Long)]
        public bool ClosePage
        {
            get { return _closePage.Value; }
            set { _closePage.Value = value; }
        }

        public override string GetHelpPageName()
        {
            return "Cancel+Button";
        }

        protected override void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer)
        {
            base.WriteSdkProperties(typeCache, writer);
            writer.WritePropertyName("closePage");
            writer.WriteValue(ClosePage);
        }

        protected override string GetSdkTypeName()
        {
            return "Pages$CancelButton";
        }

        public CancelButton(IWidgetContainer container, bool init = true)
            : base(container, "Cancel", "Annuleren", init)
        {
            // The initial value applies until a stored value is loaded or set.
            _closePage = new UndoAware<bool>(this, DEFAULT_CLOSE_PAGE);
        }

        /// <summary>
        /// This one-argument constructor is marked as used implicitly and forwards init as false.
        /// </summary>
        [UsedImplicitly]
        CancelButton(IWidgetContainer container)
            : this(container, false)
        {
        }

        #region Exporting

        protected override string GetClientWidgetType()
        {
            return "mxui.widget.CancelButton";
        }

        protected override void WriteWidgetProperties(JsonWriter writer, IExportContext context)
        {
            base.WriteWidgetProperties(writer, context);

            // The property is written only when the option is off; a true value is left out of the
            // export.
            if (!ClosePage)
            {
                JsonWriterUtil.WriteProperty(writer, "closeForm", false);
            }

            // The value is true when the export context finds a DataView containing this button,
            // and false otherwise.
            JsonWriterUtil.WriteProperty(writer, "needsObject",
                context.FindContaining<DataView>(this) != null);
        }

        #endregion
    }
}
