/*
 * Demonstrates label options: font sizes, wrapping on and off inside group boxes, an error text
 * color, and a top padding that a numeric up/down control edits through the TopPadding property.
 */
using System;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.UIFramework.Test
{
	public class UIFrameworkControlsDemoLabel : IComponentTest
	{
		/// <summary>
		/// Starts at 30; the numeric up/down below accepts values from 1 to Int32.MaxValue.
		/// </summary>
		int TopPadding { get; set; } = 30;

		public void CollectControls(IGroup grp)
		{
			grp.AddLabel("This is a title").FontSize(FontSize.Title);
			grp.AddLabel("This is a heading").FontSize(FontSize.Heading);
			grp.AddLabel("This is the default text size.");

			grp.AddGroupBox("By default labels wrap the text when it doesn't fit").AddLabel("Lorem ipsum dolor sit amet, consectetur adipiscing elit, sed do eiusmod tempor incididunt ut labore et dolore magna aliqua. Ut enim ad minim veniam, quis nostrud exercitation ullamco laboris nisi ut aliquip ex ea commodo consequat. Duis aute irure dolor in reprehenderit in voluptate velit esse cillum dolore eu fugiat nulla pariatur. Excepteur sint occaecat cupidatat non proident, sunt in culpa qui officia deserunt mollit anim id est laborum.");
			// Uses the same text as the box above, and WrapText(false) is the only difference
			// between the two.
			grp.AddGroupBox("Line wrapping can be disabled").AddLabel("Lorem ipsum dolor sit amet, consectetur adipiscing elit, sed do eiusmod tempor incididunt ut labore et dolore magna aliqua. Ut enim ad minim veniam, quis nostrud exercitation ullamco laboris nisi ut aliquip ex ea commodo consequat. Duis aute irure dolor in reprehenderit in voluptate velit esse cillum dolore eu fugiat nulla pariatur. Excepteur sint occaecat cupidatat non proident, sunt in culpa qui officia deserunt mollit anim id est laborum.").WrapText(false);

			var noteGroup = grp.AddGroupBox("Labels can have non-standard colors");

			// These three labels repeat the sizes shown at the top, each with
			// ColorScheme.Text.Error as its text color.
			noteGroup.AddLabel("This is a title").FontSize(FontSize.Title).TextColor(ColorScheme.Text.Error);
			noteGroup.AddLabel("This is a heading").FontSize(FontSize.Heading).TextColor(ColorScheme.Text.Error);
			noteGroup.AddLabel("This is the default text size.").TextColor(ColorScheme.Text.Error);

			// TopPadding is read once, when this call runs, so a new value from the control below
			// reaches this label only when CollectControls runs again.
			grp.AddLabel("Labels can also have a customized top padding.", this.TopPadding);
			grp.AddNumericUpDown("Adjust top padding", 1, Int32.MaxValue).Get(() => this.TopPadding).Set((v) => this.TopPadding = v);
		}
	}
}
