/*
 * Lays out the editor for a system text collection as a single resizable, margin-free grid with
 * category, item, text and parameters columns for each system text. Only the Text column has a
 * setter, so it is the only column the user can edit. The other three are styled to look
 * read-only, and that styling depends on the platform. On macOS they get a disabled text color,
 * and on other platforms an alternate cell background.
 */
using Eto.Drawing;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Controls.Grids.Columns;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.UIFramework;
using System.Linq;
using System.Runtime.InteropServices;

namespace Zenranix.Modeler.Core.View.Texts
{
    internal class SystemTextCollectionControlSpec : DefaultControlSpec
    {
        private readonly SystemTextCollection systemTextCollection;

        public override int ControlMargin => 0;

        public SystemTextCollectionControlSpec(SystemTextCollection systemTextCollection)
        {
            this.systemTextCollection = systemTextCollection;
        }

        public override void CollectControls(IGroup grp, IUIFrameworkControl control)
        {
            // The rows come from a lambda, so SystemTexts is read whenever the grid requests it
            // rather than captured once here.
            grp.AddGrid("System Texts", () => systemTextCollection.SystemTexts, InitGrid, 400).Resizable().Margin(0);
        }

        private static void InitGrid(IEtoGridConfig<SystemText> config)
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                // Of all the columns, only Category is sortable.
                config.AddTextColumn("Category", 20, t => t.SystemTextInfo.Category).ForeColor(GetRowForegroundColor).Sort();
                config.AddTextColumn("Item", 20, t => t.SystemTextInfo.Item).ForeColor(GetRowForegroundColor);
                config.AddTextColumn("Text", 40, t => t.CurrentText).Set((t, v) => t.CurrentText = v);
                config.AddTextColumn("Parameters", 20, GetSystemTextParametersText).ForeColor(GetRowForegroundColor);

                return;
            }

            config.AddTextColumn("Category", 20, t => t.SystemTextInfo.Category).BackColor(GetRowBackgroundColor).Sort();
            config.AddTextColumn("Item", 20, t => t.SystemTextInfo.Item).BackColor(GetRowBackgroundColor);
            config.AddTextColumn("Text", 40, t => t.CurrentText).Set((t, v) => t.CurrentText = v);

            // Local functions can be called before their declaration, which is why the macOS
            // branch above can already use them.
            Color GetRowBackgroundColor(object a) =>
                ColorScheme.Controls.Grid.CellBackgroundAlternate;

            Color GetRowForegroundColor(object a) =>
                ColorScheme.Controls.Common.TextDisabled;

            // Parameters are numbered from 1, so parameters [name, count] give "1 = name, 2 =
            // count"; an empty parameter list gives an empty string.
            string GetSystemTextParametersText(SystemText systemText) =>
                string.Join(", ", systemText.SystemTextInfo.Parameters.Select((parameter, index) => $"{index + 1} = {parameter}"));

            config.AddTextColumn("Parameters", 20, GetSystemTextParametersText).BackColor(GetRowBackgroundColor);
        }
    }
}
