/*
 * Registers the icons for Java action call activities. The Eto mapping gives one image per action
 * type. The legacy mapping gives a function that builds a System.Drawing image for a requested
 * size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using EtoIcons = Zenranix.Modeler.Theming.EtoIcons;


namespace Zenranix.Modeler.JavaActions.CallActions
{
    [Service]
    public class JavaActionCallActionIconProvider : MultiScaleIconProvider
    {
        protected override Dictionary<Type, Eto.Drawing.Image> IconMapping { get; } = new Dictionary<Type, Eto.Drawing.Image>()
        {
            { typeof(JavaActionCallAction), EtoIcons.MFJavaActionCall }
        };
        
        /// <summary>
        /// Storing a function rather than an image lets a separate image be produced for each
        /// IconSize asked for.
        /// </summary>
        protected override Dictionary<Type, Func<IconSize, Image>> LegacyIconWithSizeMapping { get; } = new Dictionary<Type, Func<IconSize, Image>>()
        {
            { typeof(JavaActionCallAction), Icons.MFJavaActionCallWithSize }
        };
    }
}
