/*
 * Arranges dialog buttons for the current platform. OrderButtons regroups the list in place, and
 * AddButtons lays a list out as table columns. On Windows the given order is kept. Elsewhere the
 * buttons are regrouped: non-dismissing ones first, then dismissing ones that are neither cancel
 * nor default, then cancel, then default. AddButtons places one auto-expanding spacer column
 * before the first qualifying button. This pushes the following buttons apart from the ones placed
 * before it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework
{
    [Service]
    internal class FormButtonsPlatformHandler
            : IFormButtonsPlatformHandler
    {
        public void OrderButtons(IList<ButtonSpec> buttonSpecs)
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                return; // On Windows the default buttons need to stay at the end
            }

            // Snapshot the list before clearing it, because the list is then refilled from this
            // copy.
            var allButtons = buttonSpecs.ToArray();
            buttonSpecs.Clear();
            // Each filter keeps relative order. For example, [OK (default), Cancel, Apply
            // (non-dismissing)] becomes [Apply, Cancel, OK].
            allButtons.Where(buttonSpec =>
                                        {
                                            return buttonSpec.IsDismissingDialog == false
                                                   && !buttonSpec.IsDefaultButton
                                                   && !buttonSpec.IsCancelButton;
                                        })
                      .ForEach(buttonSpecs.Add);
            allButtons.Where(buttonSpec => buttonSpec.IsDismissingDialog == true
                                           && !buttonSpec.IsDefaultButton
                                           && !buttonSpec.IsCancelButton)
                      .ForEach(buttonSpecs.Add);
            allButtons.Where(buttonSpec =>
                                        {
                                            return buttonSpec.IsDismissingDialog == true
                                                   && !buttonSpec.IsDefaultButton
                                                   && buttonSpec.IsCancelButton == true;
                                        })
                      .ForEach(buttonSpecs.Add);
            allButtons.Where(buttonSpec => buttonSpec.IsDefaultButton == true).ForEach(buttonSpecs.Add);
        }

        public void AddButtons(TableSpec tableSpec, IList<ButtonSpec> buttonSpecs)
        {
            var spacerNeeded = true;
            var lastButton = buttonSpecs.LastOrDefault();
            var tabIndex = 0;
            foreach (var buttonSpec in buttonSpecs)
            {
                // Centering the buttons on MacOS by making an 'AutoExpand' column 
                if (spacerNeeded)
                {
                    // On Windows the spacer goes before the first button that is not a help
                    // button, so a help button stays at the left edge. On macOS it goes before the
                    // first dismissing button.
                    if ((RuntimeInformation.IsOSPlatform(OSPlatform.Windows) && buttonSpec is not HelpButton) ||
                        (RuntimeInformation.IsOSPlatform(OSPlatform.OSX) && buttonSpec.IsDismissingDialog))
                    {
                        tableSpec.AddColumn(ColumnWidth.AutoExpand);
                        spacerNeeded = false;
                    }
                }

                var columnSpec = tableSpec.AddColumn(ColumnWidth.SizeToContent);
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    // Other buttons get tab indexes 0, 1, 2 and so on in list order. A help button
                    // gets the button count, so with 3 buttons it gets 3 and is reached after the
                    // others.
                    columnSpec.TabIndex = buttonSpec is HelpButton ? buttonSpecs.Count : tabIndex++;
                }

                columnSpec.Elements.Add(buttonSpec);
                // Spacing is added only between buttons, never after the last one.
                if (lastButton != buttonSpec)
                {
                    tableSpec.AddSpacing();
                }
            }
        }
    }
}
