/*
 * Abstract trigger widget stored as model class "Forms"/"Trigger". It adds a caption text, a
 * render mode and an image identifier to the conditionally visible widget, and it reports itself
 * as not being a layout widget.
 */
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Texts;

using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Conversion
{
    [ModelClass("Forms", "Trigger")]
    public abstract class OldTrigger : ConditionallyVisibleWidget
    {
        protected OldTrigger(IWidgetContainer container) : base(container)
        {
        }
        
        [ModelProperty("Caption", RetentionType.Containment)]
        public Text CaptionText { get; set; }

        [ModelProperty("RenderMode", RetentionType.Containment)]
        public RenderModeType RenderMode { get; set; }

        [ModelProperty("Image", RetentionType.Containment)]
        public ImageIdentifier ImageId { get; set; }

        /// <summary>
        /// Fixed to false here for every subclass that does not override it.
        /// </summary>
        public override bool IsLayoutWidget
        {
            get
            {
                return false;
            }
        }
    }
}
