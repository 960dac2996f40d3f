/*
 * Models a save button with two persisted options: SyncAutomatically, which defaults to false, and
 * ClosePage, which defaults to true. A button built with init set gets the Success style. The SDK
 * output always writes both options. The client widget export writes closeForm false only when
 * ClosePage is off, always writes needsObject according to whether a DataView contains the button,
 * and writes syncAutomatically through WritePropertyIfTrue.
 */
using System.ComponentModel.Composition;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Newtonsoft.Json;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.SaveButtons
{
    [ModelClass("Forms", "MobileSaveButton")]
    public sealed class SaveButton : Button
    {
        /// <summary>
        /// Both defaults are reused as the radio defaults in SaveButtonForm, so the model and the
        /// form agree.
        /// </summary>
        public const bool DEFAULT_SYNC_AUTOMATICALLY = false;
        public const bool DEFAULT_CLOSE_PAGE = true;

        readonly UndoAware<bool> _syncAutomatically;
        readonly UndoAware<bool> _closePage;

        [ModelProperty("SyncAutomatically", RetentionType.Long)]
        public bool SyncAutomatically
        {
            get { return _syncAutomatically.Value; }
            set { _syncAutomatically.Value = value; }
        }

        [ModelProperty("ClosePage", RetentionType.Long)]
        public bool ClosePage
        {
            get { return _closePage.Value; }
            set { _closePage.Value = value; }
        }

        public override string GetHelpPageName()
        {
            return "Save+Button";
        }

        protected override void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer)
        {
            base.WriteSdkProperties(typeCache, writer);
            // Both options are written in every case, unlike the client export, which omits them
            // conditionally.
            writer.WritePropertyName("syncAutomatically");
            writer.WriteValue(SyncAutomatically);
            writer.WritePropertyName("closePage");
            writer.WriteValue(ClosePage);            
        }

        protected override string GetSdkTypeName()
        {
            return "Pages$SaveButton";
        }

        public SaveButton(IWidgetContainer container, bool init = true)
            : base(container, "Save", "Opslaan", init)
        {
            _syncAutomatically = new UndoAware<bool>(this, DEFAULT_SYNC_AUTOMATICALLY);
            _closePage = new UndoAware<bool>(this, DEFAULT_CLOSE_PAGE);

            // The Success style is set only on the init path. The one-argument constructor passes
            // false, so it leaves ButtonStyle as the base sets it.
            if (init)
            {
                ButtonStyle = ButtonStyle.Success;
            }
        }

        /// <summary>
        /// This one-argument constructor is marked as used implicitly and forwards init as false,
        /// which skips the style assignment.
        /// </summary>
        [UsedImplicitly]
        SaveButton(IWidgetContainer container)
            : this(container, false)
        {
        }

        #region Exporting

        protected override string GetClientWidgetType()
        {
            return "mxui.widget.SaveButton";
        }

        protected override void WriteWidgetProperties(JsonWriter writer, IExportContext context)
        {
            base.WriteWidgetProperties(writer, context);

            // Only false is written, so a close-page value of true produces no closeForm property.
            if (!ClosePage)
            {
                JsonWriterUtil.WriteProperty(writer, "closeForm", false);
            }

            // The value is true when the export context finds a DataView containing this button.
            JsonWriterUtil.WriteProperty(writer, "needsObject",
                context.FindContaining<DataView>(this) != null);
            // The helper's name and its use here indicate that syncAutomatically is written only
            // when the option is on.
            JsonWriterUtil.WritePropertyIfTrue(writer, "syncAutomatically",
                SyncAutomatically);
        }

        #endregion
    }
}
