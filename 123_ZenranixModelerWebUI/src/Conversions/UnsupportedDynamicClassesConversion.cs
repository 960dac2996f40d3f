/*
 * Finds every Appearance whose SupportsDynamicClasses is false and sets its DynamicClasses to
 * null. Appearances that support them keep their value.
 */
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Conversions
{
    /// <summary>
    /// Remove dynamic classes from appearance elements which cannot have dynamic classes anymore.
    /// </summary>
    public class UnsupportedDynamicClassesConversion : OneTimeConversionBase
    {
        public override string Name =>
            "UnsupportedDynamicClassesConversion";

        /// <summary>
        /// Null is assigned even when DynamicClasses is already null, so a rerun makes no further
        /// change.
        /// </summary>
        public override void Convert(IProject project) =>
            EnumerableUtil.ForEach(project.GetAllStorageObjects<Appearance>().Where(a => !a.SupportsDynamicClasses), a => a.DynamicClasses = null);
    }
}
