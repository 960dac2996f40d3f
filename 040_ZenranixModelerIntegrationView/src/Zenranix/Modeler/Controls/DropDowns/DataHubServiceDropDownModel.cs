/*
 * Immutable item for the service drop-down: an icon, a name, and secondary text shown next to the
 * name.
 */
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.DataHub.Catalog;
using System;

namespace Zenranix.Modeler.Controls.DropDowns
{
    public class DataHubServiceDropDownModel
    {
        public DataHubServiceDropDownModel([NotNull] string name, [NotNull] Image icon, [NotNull] string secondaryInfo)
        {
            // Each of the three arguments is required. A null argument throws
            // `ArgumentNullException` naming that parameter.
            Name = name ?? throw new ArgumentNullException(nameof(name));
            Icon = icon ?? throw new ArgumentNullException(nameof(icon));
            SecondaryInfo = secondaryInfo ?? throw new ArgumentNullException(nameof(secondaryInfo));
        }

        public Image Icon { get; }
        public string Name { get; }
        public string SecondaryInfo { get; }
        /// <summary>
        /// Joins the two parts with one space. For example, name "CustomerApi" and info "1.0 •
        /// Production" give "CustomerApi 1.0 • Production".
        /// </summary>
        public string Text => $"{Name} {SecondaryInfo}";
    }
}
