/*
 * Removes and disposes the children of a StackLayout or Panel that are not in usedControls; any
 * other container type throws InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;

namespace Zenranix.Modeler.UIFramework;

internal static class ContainerControlUtil
{
    internal static void RemoveUnusedControls(Container container, ISet<Control> usedControls)
    {
        // ToList takes a snapshot, so the loops below can remove items from the container while
        // they iterate.
        var unusedControls = container.Controls.Except(usedControls).ToList();
        switch (container)
        {
            case StackLayout stackLayout:
                {
                    foreach (var unusedControl in unusedControls)
                    {
                        // First throws if no StackLayout item holds the control.
                        var item = stackLayout.Items.First(item => item.Control == unusedControl);
                        stackLayout.Items.Remove(item);
                    }

                    break;
                }

            case Panel panel:
                {
                    foreach (var unusedControl in unusedControls)
                    {
                        // A Panel has a single Content, so only that child is removed; every
                        // unused control is still disposed below.
                        if (panel.Content == unusedControl)
                        {
                            panel.Remove(unusedControl);
                        }
                    }

                    break;
                }

            default:
                {
                    throw new InvalidOperationException("The container control should be either a StackLayout or a Panel.");
                }
        }

        if (unusedControls.Count > 0)
        {
            ControlUtil.DisposeControls(unusedControls);
        }
    }
}
