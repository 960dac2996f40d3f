using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Texts
{
	/// <summary>
	/// A translated text, used user interface settings.
	/// This class can only be used within project documents.
	/// </summary>
	[ModelClass("Texts", "Text", SdkName = "Texts$Text")]
	[DebuggerDisplay("Text {CurrentText}")]
	public sealed class Text : DocumentObject<IDocumentObject>, ICheckable
	{
		private readonly UndoAwareList<Translation> translations;

		/// <summary>
		/// Creates a new <see cref="Text"/> with the given English caption and no translation in any other locale.
		/// </summary>
		/// <param name="container">The container (holder) of this text.</param>
		/// <param name="englishCaption">The default text.</param>
		public Text(IDocumentObject container, string englishCaption) : this(container)
		{
			Init(new[] { new Translation(this, "en_US", englishCaption) });
		}

		/// <summary>
		/// Creates a new <see cref="Text"/> with the given English and Dutch captions.
		/// </summary>
		/// <param name="container">The container (holder) of this text.</param>
		/// <param name="englishCaption">The English caption.</param>
		/// <param name="dutchCaption">The Dutch caption.</param>
		public Text(IDocumentObject container, string englishCaption, string dutchCaption) : this(container)
		{
			// Items keeps this order: Dutch first, then English.
			Init(new[]
			{
				new Translation(this, "nl_NL", dutchCaption),
				new Translation(this, "en_US", englishCaption),
			});
		}

		private void Init(IEnumerable<Translation> defaultItems)
		{
			UndoManager.JustDo(this, () =>
			{
				this.translations.Clear();
				this.translations.AddRange(defaultItems);
			});
		}

		public ReadOnlyList<Translation> Items
		{
			get { return translations.ReadOnly(); }
		}

		public string CurrentText
		{
			get
			{
				var proj = ModelerCore.Instance.Project;
				// Without an open project this is always empty.
				return proj == null ? string.Empty : GetInternal(proj.Settings.LanguageSettings.ActiveLanguage.Apply(l => l.Code), true);
			}
			// Requires an open project with an active language.
			set { Set(ModelerCore.Instance.Project.Settings.LanguageSettings.ActiveLanguage.Code, value); }
		}

		private void Add(string languageCode, string text)
		{
			translations.Add(new Translation(this, languageCode, text));
		}

		/// <summary>
		/// Lookup order is the exact language, then the project default language, then en_US, and
		/// an empty string when none of these exist. An existing but empty translation is returned
		/// as is, with no fallback. Example: "nl_NL" is missing and the default is "Save", so the
		/// result is "&lt;Save&gt;" with brackets or "Save" without.
		/// </summary>
		internal string GetInternal(string languageCode, bool placeDefaultTextBetweenAngleBrackets)
		{
			var translation = FindTranslation(languageCode);
			if (translation != null)
			{
				return translation.Text;
			}

			var defaultTranslation = FindDefaultTranslation();
			var defaultText = defaultTranslation == null ? "" : defaultTranslation.Text;

			return placeDefaultTextBetweenAngleBrackets && defaultText != ""
				? "<" + defaultText + ">"
				: defaultText;
		}

		private Translation FindDefaultTranslation()
		{
			// Falls back to en_US when there is no project or the default language has no
			// translation.
			return GetProject().Apply(p => FindTranslation(p.Settings.LanguageSettings.DefaultLanguageCode)) ??
				FindTranslation("en_US");
		}

		public string Get(string languageCode)
		{
			return GetInternal(languageCode, false);
		}

		/// <summary>
		/// Adds a translation when the code is missing. Otherwise only the first translation with
		/// that code is updated.
		/// </summary>
		public void Set(string languageCode, string text)
		{
			Translation translation = FindTranslation(languageCode);
			if (translation == null)
			{
				Add(languageCode, text);
				return;
			}

			translation.Text = text;
		}

		public void Move(string srcCode, string dstCode)
		{
			Copy(srcCode, dstCode);
			Delete(srcCode);
		}

		/// <summary>
		/// A missing source deletes the destination, so afterwards the destination mirrors the
		/// source in both cases.
		/// </summary>
		public void Copy(string srcCode, string dstCode)
		{
			var trans = FindTranslation(srcCode);
			if (trans == null)
			{
				Delete(dstCode);
				return;
			}
			Set(dstCode, trans.Text);
		}

		/// <summary>
		/// "TEMP" is a scratch code, and any existing TEMP translation is lost. A missing side
		/// swaps too: the other code ends up without a translation.
		/// </summary>
		public void Swap(string code1, string code2)
		{
			Move(code1, "TEMP");
			Move(code2, code1);
			Move("TEMP", code2);
		}

		/// <summary>
		/// Removes every translation with the code, including duplicates.
		/// </summary>
		public void Delete(string languageCode)
		{
			translations.RemoveAll(t => t.LanguageCode == languageCode);
		}

		/// <summary>
		/// Removes only this instance. Other translations with the same code stay.
		/// </summary>
		internal void UnsafeDeleteTranslation(Translation translation)
		{
			this.translations.Remove(translation);
		}

		[ModelProperty("Items", RetentionType.Selectors, SdkName = "translations", Mergeable = true)]
		private IList<Translation> TranslationsStorage
		{
			get { return translations; }
		}

		/// <summary>
		/// With duplicate codes, only the first match is returned.
		/// </summary>
		public Translation FindTranslation(string languageCode)
		{
			return translations.FirstOrDefault(t => t.LanguageCode == languageCode);
		}

		public void MakeEqualTo(Text source)
		{
			this.translations.Clear();
			foreach (var translation in source.Items)
			{
				// Creates new Translation objects owned by this text instead of sharing the
				// source's.
				this.translations.Add(new Translation(this, translation.LanguageCode, translation.Text));
			}
		}

		public bool IsEmpty(string languageCode)
		{
			var trans = FindTranslation(languageCode);
			return trans == null || string.IsNullOrEmpty(trans.Text);
		}

		public void ErrorIfEmpty(IProblems problems, IDocumentObject obj, string propertyName, string messageFormat, params object[] args)
		{
			MessageIf(true, true, problems, obj, () => propertyName, messageFormat, () => args);
		}

		public void ErrorIfEmpty(IProblems problems, IDocumentObject obj, Func<string> getPropertyName, string messageFormat,
			Func<object[]> getArgs = null)
		{
			MessageIf(true, true, problems, obj, getPropertyName, messageFormat, getArgs);
		}

		public void WarningIfEmpty(IProblems problems, IDocumentObject obj, string propertyName, string messageFormat, params object[] args)
		{
			MessageIf(true, false, problems, obj, () => propertyName, messageFormat, () => args);
		}

		public void WarningIfEmpty(IProblems problems, IDocumentObject obj, Func<string> getPropertyName, string messageFormat,
			Func<object[]> getArgs = null)
		{
			MessageIf(true, false, problems, obj, getPropertyName, messageFormat, getArgs);
		}

		/// <summary>
		/// Only the default language and languages with CheckCompleteness are checked. An error is
		/// raised only for the default language when isError is set. Every other problem is a
		/// warning.
		/// </summary>
		private void MessageIf(bool empty, bool isError, IProblems problems, IDocumentObject obj,
			Func<string> getPropertyName, string messageFormat, Func<object[]> getArgs)
		{
			var project = GetProject();
			foreach (var language in project.Settings.LanguageSettings.Languages)
			{
				bool isLanguageDefault = language.Code == project.Settings.LanguageSettings.DefaultLanguageCode;
				if (!isLanguageDefault && !language.CheckCompleteness)
				{
					continue;
				}
				Translation trans = FindTranslation(language.Code);
				var problem = empty ? (trans == null || trans.Text == "") : (trans != null && trans.Text != "");
				if (!problem)
				{
					continue;
				}

				// The format is applied only when arguments exist, so braces in a message without
				// arguments stay literal. The language description is appended, e.g. "Caption is
				// empty. [Dutch]".
				var args = (getArgs == null ? null : getArgs()) ?? new object[0];
				string message = (args.Length == 0 ? messageFormat : string.Format(messageFormat, args)) 
					+ ". [" + language.Description + "]";
				if (isError && isLanguageDefault)
				{
					problems.LegacyAddError(message).AtProperty(obj, getPropertyName());
				}
				else
				{
					problems.AddWarning(ProblemDescriptions.CW0263__TEXT_WARNING__TEXT(message))
						.AtProperty(obj, getPropertyName());
				}
			}
		}

		public Text(IDocumentObject container) : base(container)
		{
			this.translations = new UndoAwareList<Translation>(this);
		}

		public override string GetHelpPageName()
		{
			return "translatable-texts";
		}

		/// <summary>
		/// Sets the given text to the 'English" and the project's default text.
		/// </summary>
		/// <param name="text">The default text to use.</param>
		/// <returns>This text object, so you can chain configuration calls.</returns>
		public Text SetEnglishAndDefault(string text)
		{
			Set("en_US", text);
			// The container must implement IHasContext, or the cast throws. When the default
			// language is en_US, the same translation is set twice.
			Set(((IHasContext)Container).GetProject().Settings.LanguageSettings.DefaultLanguageCode, text);
			return this;
		}

		/// <summary>
		/// Returns whether this text contains the same translations as the other text.
		/// Note that this method only looks at translation language codes and the translation texts,
		/// not at the internal reference or caption of the text.
		/// </summary>
		/// <param name="other">The text to compare with.</param>
		/// <returns>Whether this text contains the same translations as the other text.</returns>
		public bool IsEqualTo(Text other)
		{
			// A null other is never equal. Only language codes and texts are compared, through
			// StructuralEquality.
			return other != null &&
				translations.AreEquivalent(other.translations, Translation.StructuralEquality);
		}

		public void Check(IProblems problems)
		{
			// The same language code appearing more than once is an error. The attached task opens
			// a dialog for removing the extras by hand.
			var dups = translations.Duplicates(t => t.LanguageCode).ToList();
			if (dups.Any())
			{
				problems.AddError(ProblemDescriptions.CE3945__ELEMENT_HAS_DUPLICATE_TRANSLATIONS(string.Join(", ", dups)))
					.At(this)
					.AddTasks(r => r.RegisterAction("Manually remove duplicate translations.", ShowDeleteDuplicateTranslationsDialog));
			}
		}

		private void ShowDeleteDuplicateTranslationsDialog()
		{
			DeleteDuplicatesForm<Translation>.ShowDeleteDuplicatesDialog(
				translations,
				"Language code", t => t.LanguageCode,
				"Translation text", t => t.Text
			);
		}
	}
}
