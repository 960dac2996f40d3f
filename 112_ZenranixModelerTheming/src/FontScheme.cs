/*
 * Supplies the application's named UI fonts, mapping each nominal pixel size to a point size
 * chosen per operating system. Named faces are used on Windows and system fonts elsewhere. Every
 * font property except MonospaceFont builds a new Font on each access, while the monospace font is
 * created once and shared.
 */
using Eto.Drawing;
using System;
using System.Runtime.InteropServices;

namespace Zenranix.Modeler.Theming {

	public static class FontScheme {

		/// <summary>
		/// Each access returns a new instance, e.g. 6.5 points on Windows and 7 elsewhere.
		/// </summary>
		public static Font Normal9px => new Font(SystemFont.Default, _9PX_FONT_SIZE);
		public static Font Normal10px => new Font(SystemFont.Default, _10PX_FONT_SIZE);
		public static Font Normal11px => new Font(SystemFont.Default, _11PX_FONT_SIZE);
		public static Font Normal12px => new Font(SystemFont.Default, _12PX_FONT_SIZE);
		public static Font Normal14px => new Font(SystemFont.Default, _14PX_FONT_SIZE);
		public static Font Normal16px => new Font(SystemFont.Default, _16PX_FONT_SIZE);
		public static Font Normal24px => new Font(SystemFont.Default, _24PX_FONT_SIZE);

		public static Font Semibold12px => CreateSemiboldFont(_12PX_FONT_SIZE);
		public static Font Semibold14px => CreateSemiboldFont(_14PX_FONT_SIZE);

		public static Font Bold11px => CreateBoldFont(_11PX_FONT_SIZE);
		public static Font Bold32px => CreateBoldFont(_32PX_FONT_SIZE);

		public static Font Italic11px => CreateItalicFont(_11PX_FONT_SIZE);

		/// <summary>
		/// Created lazily on first access, after which every caller gets the same instance.
		/// </summary>
		public static Font MonospaceFont => lazyMonospaceFont.Value;

		private static Font CreateSemiboldFont(float size)
		{
			return CreatePlatformFont("Segoe UI Semibold", SystemFont.Bold, size);
		}

		private static Font CreateBoldFont(float size)
		{
			return CreatePlatformFont("Segoe UI Bold", SystemFont.Bold, size);
		}

		private static Font CreateItalicFont(float size)
		{
			return CreatePlatformFont("Segoe UI Italic", SystemFont.Default, size);
		}

		private static Font CreatePlatformFont(string windowsFont, SystemFont macOSFont, float size)
		{
			// Every non-Windows platform, not just macOS, takes the system-font branch, so the
			// named face is ignored there.
			if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
				return new Font(macOSFont, size);

			return new Font(windowsFont, size);
		}

		private static float GetPlatformFontSize(float windowsSize, float macOSSize)
		{
			return RuntimeInformation.IsOSPlatform(OSPlatform.Windows)
				? windowsSize
				: macOSSize;
		}

		/// <summary>
		/// Unlike the other sizes, this one is the same on every platform.
		/// </summary>
		private const float MONOSPACE_FONT_SIZE = 10;

		private static readonly float _9PX_FONT_SIZE = GetPlatformFontSize(6.5f, 7f);
		private static readonly float _10PX_FONT_SIZE = GetPlatformFontSize(7.5f, 9.5f);
		private static readonly float _11PX_FONT_SIZE = GetPlatformFontSize(8.25f, 10.5f);
		/// <summary>
		/// Sizes are fixed when the type initializes, e.g. this entry resolves to 9 points on
		/// Windows and 11 elsewhere.
		/// </summary>
		private static readonly float _12PX_FONT_SIZE = GetPlatformFontSize(9, 11f);
		private static readonly float _14PX_FONT_SIZE = GetPlatformFontSize(10.5f, 12.5f);
		private static readonly float _16PX_FONT_SIZE = GetPlatformFontSize(12, 14f);
		private static readonly float _24PX_FONT_SIZE = GetPlatformFontSize(18, 21);
		private static readonly float _32PX_FONT_SIZE = GetPlatformFontSize(24, 28.5f);
		private static readonly Lazy<Font> lazyMonospaceFont = new Lazy<Font>(
			() => Fonts.Monospace(MONOSPACE_FONT_SIZE));
	}
}
