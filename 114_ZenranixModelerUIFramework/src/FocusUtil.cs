/*
 * Focuses the control tied to a given object, first selecting each enclosing tab page so that
 * control is visible.
 */
using Eto.Forms;
using Zenranix.Modeler.Controls;

namespace Zenranix.Modeler.UIFramework;

/// <summary>
///     Used by <see cref="UIFrameworkControl" />, this class wraps the logic to focus to a specific control.
/// </summary>
static class FocusUtil
{
    /// <summary>
    /// Returns true at the first child, in Children order, whose Tag is the same object reference
    /// or that is an IFocusableObjectContainer able to focus the object itself; returns false for
    /// null or when nothing matches.
    /// </summary>
    public static bool Focus(Container startingPoint, object obj)
    {
        if (obj == null)
        {
            return false;
        }

        foreach (var child in startingPoint.Children)
        {
            if (child.Tag == obj)
            {
                FocusOnControlInTabPage(child);
                return true;
            }

            if (child is IFocusableObjectContainer focusableObjectContainer && focusableObjectContainer.FocusElement(obj))
            {
                FocusOnControlInTabPage(child);
                return true;
            }
        }

        return false;
    }

    private static void FocusOnControlInTabPage(Control control)
    {
        ActivateTabPagesToEnsureVisibility(control);
        control.Focus();
    }

    private static void ActivateTabPagesToEnsureVisibility(Control current)
    {
        // Walking up to the root selects every enclosing TabPage, innermost first, so nested tabs
        // all show the control.
        while (current != null)
        {
            if (current is TabPage page)
            {
                ((TabControl)page.Parent).SelectedPage = page;
            }

            current = current.Parent;
        }
    }
}
