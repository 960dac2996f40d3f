/*
 * Caches System.Drawing fonts so that each distinct combination of family, size, bold and italic
 * is created once and the same Font instance is returned on every later request. GetFont builds a
 * FontInfo key from its arguments, looks it up in the shared static dictionary, and creates and
 * stores a Font only on a miss.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Styling
{
	public static class FontCache
	{
		public static Font GetFont(MxFontFamily family, int size, bool bold, bool italic)
		{
			// Sizes below 1 are raised to 1 before the key is built, so requests for size 0 or -3
			// share the size-1 entry.
			if (size < 1)
			{
				size = 1;
			}
			FontInfo key = new FontInfo(family, size, bold, italic);
			if (!fonts.ContainsKey(key))
			{
				// FontStyle.Regular is zero, so the OR leaves only the requested flags; bold and
				// italic together give Bold|Italic.
				fonts[key] = new Font(family.ToString(), size, (bold ? FontStyle.Bold : FontStyle.Regular) | (italic ? FontStyle.Italic : FontStyle.Regular));
			}
			return fonts[key];
		}

		private static readonly Dictionary<FontInfo, Font> fonts = new Dictionary<FontInfo, Font>();

		private class FontInfo
		{
			/// <summary>
			/// Family for font.
			/// </summary>
			public MxFontFamily Family { get; set; }

			/// <summary>
			/// Size of font.
			/// </summary>
			public int Size { get; set; }

			/// <summary>
			/// Font is bold?
			/// </summary>
			public bool Bold { get; set; }

			/// <summary>
			/// Font is italic?
			/// </summary>
			public bool Italic { get; set; }

			public FontInfo(MxFontFamily family, int size, bool bold, bool italic)
			{
				this.Family = family;
				this.Size = size;
				this.Bold = bold;
				this.Italic = italic;
			}

			/// <summary>
			/// Keys compare by all four fields, so two separately constructed FontInfo objects with
			/// equal values find the same dictionary entry.
			/// </summary>
			public override bool Equals(object obj)
			{
				FontInfo other = obj as FontInfo;
				if (other == null)
				{
					return false;
				}
				return this.Family == other.Family && this.Size == other.Size && 
					this.Bold == other.Bold && this.Italic == other.Italic;
			}

			public override int GetHashCode()
			{
				return this.Family.GetHashCode() ^ this.Size.GetHashCode() ^ 
					this.Bold.GetHashCode() ^ this.Italic.GetHashCode();
			}
		}
	}
}
