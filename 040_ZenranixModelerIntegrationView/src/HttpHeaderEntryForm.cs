/*
 * Dialog that edits one HTTP header entry: a key checked against HTTP token rules and a value
 * expression evaluated in the entry's context. The key is trimmed during validation and again when
 * OK is pressed, so stored keys never carry surrounding whitespace.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
	internal class HttpHeaderEntryForm : DefaultFormSpec
	{
		private const string SEPARATORS = "()<>@,;:\\\"/[]?={} \t";

		private readonly HttpHeaderEntry entry;

		public override string Title { get; }

		/// <summary>
		/// Accepts printable ASCII from 0x20 to 0x7E minus the separators, so space and tab are
		/// rejected. For example, "X-Trace-Id" passes while "Content Type" fails.
		/// </summary>
		private static bool IsValidHeaderChar(Char c)
		{
			// See http://stackoverflow.com/questions/1561978/c-sharp-and-regex-validate-http-header-field
			return !SEPARATORS.Contains(c) && 0x20 <= c && c <= 0x7E;
		}

		public HttpHeaderEntryForm(HttpHeaderEntry entry, string formTitle)
		{
			this.entry = entry;
			Title = formTitle;
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			grp.AddTextBox("Key").Get(() => entry.Key).Set(v => entry.Key = v)
				.Validate(() =>
				{
					var name = entry.Key.Trim();
					if (name == "")
						return Validation.FromString(ValidationType.Error, "Please enter a key.");

					if (!name.All(IsValidHeaderChar))
						return Validation.FromString(ValidationType.Error, "HTTP Header keys may only contain letters, digits and some punctuation.");

					return null;
				});

			grp.AddExpressionEditor("Value", PointerUtil.New(() => entry.Value, v => entry.Value = v), () => entry.Context);
		}

		public override bool OnOKPressed()
		{
			entry.Key = entry.Key.Trim();
			return base.OnOKPressed();
		}
	}
}
