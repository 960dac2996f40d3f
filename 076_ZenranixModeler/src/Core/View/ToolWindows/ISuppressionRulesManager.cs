/*
 * Holds suppression rules: it returns them, opens them for editing, signals changes through an
 * event, and builds a warning suppression menu item from suppressible warnings.
 */
using System;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Suppressions;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    public interface ISuppressionRulesManager
    {
        event Action SuppressionRulesChanged;
        void EditSuppressionRules();
        SuppressionRules GetSuppressionRules();
        MenuItemModel BuildWarningSuppressionMenuItems(bool isNotSuppressible, SuppressibleWarningViewModel[] suppressibleWarnings);
    }
}
