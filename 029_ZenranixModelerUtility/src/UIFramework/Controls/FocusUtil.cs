/*
 * Searches a control tree depth-first for the control whose Tag is the given object, or a
 * container that can focus it, selects each enclosing tab page so it shows, then focuses it.
 */
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.UIFramework.Controls {
  internal static class FocusUtil {
    public static bool Focus(Control startingPoint, object obj) {
      foreach (Control x in startingPoint.Controls) {
        if (x.Tag == obj) {
          ActivateTabPagesToEnsureVisibility(x);
          x.Focus();
          return true;
        }

        var focusableControlContainer = x as IFocusableObjectContainer;
        if (focusableControlContainer != null) {
          if (focusableControlContainer.FocusElement(obj)) {
            ActivateTabPagesToEnsureVisibility(x);
            x.Focus();
            return true;
          }
        }

        // Descends before moving on, so a match deep inside an earlier child wins over a later
        // sibling.
        if (Focus(x, obj)) {
          return true;
        }
      }
      return false;
    }

    private static void ActivateTabPagesToEnsureVisibility(Control current) {
      for (; current != null; current = current.Parent) {
        var tabCtrl = current as TabPage;
        if (tabCtrl != null) {
          var tabControl = (TabControl)tabCtrl.Parent;
          tabControl.SelectedTab = tabCtrl;
        }
      }
    }

  }
}
