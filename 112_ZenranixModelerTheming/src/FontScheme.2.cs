/*
 * Supplies fonts at platform-specific sizes, choosing between Windows and non-Windows values when
 * the class first initializes.
 */
using Eto;
using Eto.Drawing;

namespace Zenranix.Modeler.Theming
{
	public static class FontScheme
	{
		/// <summary>
		/// Fixed once at type initialization: 12 on Windows, 14 elsewhere.
		/// </summary>
		private static readonly float _16PX_FONT_SIZE =
			EtoEnvironment.Platform.IsWindows ? 12F : 14F;

		private static readonly float _32PX_FONT_SIZE =
			EtoEnvironment.Platform.IsWindows ? 24F : 28.5F;

		public static Font Normal16px
		{
			// Each read creates a new Font instance rather than returning a shared one.
			get
			{
				return new Font(SystemFont.Default, _16PX_FONT_SIZE);
			}
		}

		public static Font Bold32px
		{
			get
			{
				return CreateBoldFont(_32PX_FONT_SIZE);
			}
		}

		/// <summary>
		/// Both candidate fonts are built on every call, and CreateFont returns only the one for
		/// the current platform.
		/// </summary>
		private static Font CreateBoldFont(float platformSize)
		{
			return CreateFont(
				new Font("Segoe UI Bold", platformSize),
				new Font(SystemFont.Bold, platformSize));
		}

		private static Font CreateFont(Font windowsFont, Font nonWindowsFont)
		{
			if (!EtoEnvironment.Platform.IsWindows)
			{
				return nonWindowsFont;
			}

			return windowsFont;
		}
	}
}
