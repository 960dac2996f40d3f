/*
 * Pairs a language code with a text inside a Text. Text changes go through UndoManager.PropDo onto
 * UndoAware storage, while the language code is set only at construction. StructuralEquality
 * compares the code and the text, which is what Text.IsEqualTo relies on.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Texts
{
	/// <summary>
	/// A translated text for a single language.
	/// </summary>
	[ModelClass("Texts", "Translation", SdkName = "Texts$Translation")]
	[DebuggerDisplay("Translation {" + nameof(LanguageCode) + "}={" + nameof(Text) + "}")]
	public sealed class Translation : DocumentObject<Text>, IDescribable
	{
		public const string DEFAULT_LANGUAGE_CODE = "";
		public const string DEFAULT_TEXT = "";

		private string languageCode;

		private readonly UndoAware<string> _text;

		public string Text
		{
			get { return TextStorage; }
			// The change is registered with the undo manager under the property name "text".
			set { UndoManager.PropDo(this, "text", () => TextStorage = value); }
		}

		public static IEqualityComparer<Translation> StructuralEquality
		{
			// A new comparer instance is created on every access.
			get { return new EqualityComparer(); }
		}

		string IDescribable.GetCustomDescription(DescriptionType descriptionType)
		{
			switch (descriptionType)
			{
				case DescriptionType.Element:
					return Description.Type(GetType());
				case DescriptionType.Messages:
					return Language.FromCode(LanguageCode).Description;
				case DescriptionType.Project:
					// Example: an en_US translation "Hello" gives the type description, then
					// "\"Hello\"", then the language description in brackets; texts longer than 25
					// characters are shortened with an ellipsis.
					return Description.Type(GetType()) + 
						" \"" + Text.TruncateWithEllipsis(25) + 
						"\" [" + Language.FromCode(LanguageCode).Description + "]";
				default:
					throw new ArgumentOutOfRangeException("descriptionType", descriptionType, null);
			}
		}

		public Translation(Text container, string languageCode, string text) : base(container)
		{
			this.languageCode = languageCode;
			this._text = new UndoAware<string>(this, text);
		}

		/// <summary>
		/// Supplies empty code and text for the single-argument construction path.
		/// </summary>
		[UsedImplicitly]
		private Translation(Text container) : this(container, "", "")
		{

		}

		[ModelProperty("LanguageCode", RetentionType.Pointer, SdkName = "languageCode")]
		public string LanguageCode
		{
			get { return languageCode;  }
			private set { languageCode = value; }
		}

		[ModelProperty("Text", RetentionType.Pointer, SdkName = "text")]
		private string TextStorage
		{
			get { return _text.Value; }
			set { _text.Value = value; }
		}

		public override string GetHelpPageName()
		{
			return "translatable-texts";
		}

		private class EqualityComparer : System.Collections.Generic.EqualityComparer<Translation>
		{
			public override bool Equals(Translation translation1, Translation translation2)
			{
				if (translation1 == null)
				{
					return translation2 == null;
				}
				if (translation2 == null)
				{
					return false;
				}
				// String == compares ordinally, so case and culture differences make two
				// translations unequal.
				return translation1.languageCode == translation2.languageCode && translation1.TextStorage == translation2.TextStorage;
			}

			public override int GetHashCode(Translation translation)
			{
				// Mixes the two hashes with 397 so that code and text contribute unevenly.
				return translation == null ? 0 : (translation.languageCode.GetHashCode()*397 ^ translation.TextStorage.GetHashCode());
			}
		}
	}
}
