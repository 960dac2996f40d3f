/*
 * Kinds of analytics menu action, each with a lowercase Description string.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Core.View.Menus.Analytics
{
	public enum MenuActionType
	{
		[Description("close")]
		Close,

		[Description("open")]
		Open
	}
}
