/*
 * Maps each FontSize value to a point size: ToValue reads the current Styling label sizes, while
 * ToLegacy returns fixed constants; any other enum value throws ArgumentOutOfRangeException.
 */
using System;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.UIFramework
{
	public static class FontSizeConverter
	{
		internal static float ToValue(this FontSize fontSize)
		{
			switch (fontSize)
			{
				case FontSize.Body:
					return Zenranix.Modeler.Theming.Styling.LabelBodyFontSize;
				case FontSize.Heading:
					return Zenranix.Modeler.Theming.Styling.LabelHeadingFontSize;
				case FontSize.Title:
					return Zenranix.Modeler.Theming.Styling.LabelTitleFontSize;
				default:
					throw new ArgumentOutOfRangeException("fontSize", fontSize, null);
			}
		}

		/// <summary>
		/// These constants do not read Styling, so changing the theme's label sizes leaves this
		/// mapping unchanged.
		/// </summary>
		internal static float ToLegacy(this FontSize fontSize)
		{
			switch (fontSize)
			{
				case FontSize.Body:
					return 8.25f;
				case FontSize.Heading:
					return 12.375f;
				case FontSize.Title:
					return 18f;
				default:
					throw new ArgumentOutOfRangeException("fontSize", fontSize, null);
			}
		}
	}
}
