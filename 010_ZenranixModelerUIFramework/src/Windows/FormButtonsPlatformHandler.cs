using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework.Windows
{
	/// <summary>
	/// Implementation to support WPF buttons, which do not use the default room for Drop-Downs
	/// </summary>
	[Service]
	internal class FormButtonsPlatformHandler : IFormButtonsPlatformHandler
	{
		/// <summary>
		/// The order of the buttons is left as supplied.
		/// </summary>
		public void OrderButtons(IList<ButtonSpec> buttonSpecs)
		{
			//nop
		}

		/// <summary>
		/// Beginning from the last button to the first. Same order as WinForms.
		/// This is because lower tab indices have priority
		/// </summary>
		/// <param name="buttonSpecs"></param>
		public void SetTabIndices(IList<ButtonSpec> buttonSpecs)
		{
			// Indices count down from int.MaxValue, so the first button gets the highest index and
			// the last gets the lowest; with three buttons they are MaxValue, MaxValue-1 and
			// MaxValue-2.
			var tabIndex = int.MaxValue;
			buttonSpecs.ForEach(spec => spec.TabIndex = tabIndex--);
		}

		public void AddButtons(TableSpec tableSpec, IList<ButtonSpec> buttonSpecs)
		{
			// Leading help buttons come before a single auto-expanding column, which pushes all
			// later buttons to the right.
			var myColumn = true;
			var lastButtonSpec = buttonSpecs.LastOrDefault();

			foreach (var buttonSpec in buttonSpecs)
			{
				if (myColumn && !(buttonSpec is HelpButton))
				{
					tableSpec.AddColumn(ColumnWidth.AutoExpand);
					myColumn = false;
				}
				tableSpec.AddColumn(ColumnWidth.SizeToContent).Elements.Add(buttonSpec);
				// A 6-pixel gap column separates the buttons, and no gap follows the last one.
				if (lastButtonSpec != buttonSpec)
				{
					tableSpec.AddColumn(ColumnWidth.Absolute(6));
				}
			}
		}
	}
}
