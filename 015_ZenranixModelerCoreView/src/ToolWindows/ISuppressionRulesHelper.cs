/*
 * Gets and edits the suppression rules, signals when they change, and builds the
 * warning-suppression menu item for a problem.
 */
using System;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Suppressions;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	internal interface ISuppressionRulesHelper
	{
		SuppressionRules GetSuppressionRules();

		void EditSuppressionRules();

		event Action SuppressionRulesChanged;

		MenuItemModel BuildWarningSuppressionMenuItems(ProblemViewModel problem);
	}
}
