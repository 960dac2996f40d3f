/*
 * Describes a widget stored as model class "Forms"/"ExternalLink". It extends the trigger base
 * with a URL string and two attribute paths, one for the caption and one for the URL, each tagged
 * with its stored property name and retention kind.
 */
using Zenranix.Modeler.DomainModels.Paths;

using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Conversion
{
    [ModelClass("Forms", "ExternalLink"), UINameAttribute("External link")]
    public class OldExternalLink : OldTrigger
    {
        /// <summary>
        /// Marked as used implicitly, so it is reached by reflection rather than by direct calls.
        /// </summary>
        [UsedImplicitly]
        public OldExternalLink(IWidgetContainer container) : base(container) { }

        [ModelProperty("Url", RetentionType.Containment)]
        public string Url { get; set; }

        [ModelProperty("CaptionAttributePath", RetentionType.Storage)]
        public AttributePath CaptionAttributePath { get; set; }

        [ModelProperty("UrlAttributePath", RetentionType.Storage)]
        public AttributePath UrlAttributePath { get; set; }
    }
}
