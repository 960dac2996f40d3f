/*
 * Maps the JavaScript action call type to its icon in two forms. One is an Eto image, and the
 * other is a System.Drawing image whose size can vary.
 */
using System.Collections.Generic;
using System.Drawing;
using Eto.Drawing;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using MA = Zenranix.Modeler.JavaScriptActions.CallActions;
using static Zenranix.Modeler.Theming.EtoIcons;

namespace Zenranix.Modeler.JavaScriptActions.CallActions
{
    [Service]
    public class JavaScriptActionCallActionIconProvider : Zenranix.Modeler.MultiScaleIconProvider
    {
        /// <summary>
        /// Keyed by the action type. Javascript is the image from the statically imported EtoIcons
        /// class.
        /// </summary>
        protected override Dictionary<System.Type, Eto.Drawing.Image> IconMapping { get; } = new Dictionary<System.Type, Eto.Drawing.Image>
        {
            { typeof(MA.JavaScriptActionCallAction), Javascript }
        };

        /// <summary>
        /// The legacy entry is a function rather than an image, so a bitmap is produced for
        /// whichever IconSize is requested.
        /// </summary>
        protected override Dictionary<System.Type, System.Func<IconSize, System.Drawing.Image>> LegacyIconWithSizeMapping { get; } = new Dictionary<System.Type, System.Func<IconSize, System.Drawing.Image>>
        {
            { typeof(MA.JavaScriptActionCallAction), Icons.JavascriptWithSize }
        };
    }
}
