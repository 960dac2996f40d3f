/*
 * Dialog for editing one header entry: a key text box validated on its trimmed text, and an
 * expression editor for the value using the entry's context. The key is trimmed again before
 * commit, so stored keys carry no outer whitespace.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using System.Linq;

namespace Zenranix.Modeler.MicroFlows
{
	internal class HttpHeaderEntryForm : FormObject
	{
		// constant copied and massaged from RFC 2616
		private const string SEPARATORS = "()<>@,;:\\\"/[]?={} \t";
		private readonly HttpHeaderEntry entry;

		/// <summary>
		/// Allows printable ASCII from 32 to 126 except the separators, so a space is rejected.
		/// X-Trace-Id passes, while Content Type and a:b do not.
		/// </summary>
		private static bool IsValidHeaderChar(char c)
		{
			if (SEPARATORS.Contains(c))
				return false;
			int ci = (int)c;
			return 32 <= ci && ci <= 126;
		}

		public HttpHeaderEntryForm(HttpHeaderEntry entry)
		{
			this.entry = entry;
		}

		public override void CollectControls(FormSpec form)
		{
			base.CollectControls(form);

            Zenranix.Modeler.Utility.Forms.GroupBaseUtil.AddTextBox(form, "Key")
                .Get(() => entry.Key)
                .Set(v => entry.Key = v)
                .Validate(() =>
                {
                    string key = entry.Key.Trim();
                    if (key == "")
                        return new Validation(ValidationType.Error, "Please enter a key.");
                    if (!key.All(IsValidHeaderChar))
                        return new Validation(ValidationType.Error, "HTTP Header keys may only contain letters, digits and some punctuation.");
                    return null;
                });

			form.AddExpressionEditor("Value", PointerUtil.New(() => entry.Value, v => entry.Value = v), () => entry.Context);
		}

		public override bool BeforeCommit()
		{
			// remove whitespace added by accident
			entry.Key = entry.Key.Trim();
			return base.BeforeCommit();
		}
	}
}
