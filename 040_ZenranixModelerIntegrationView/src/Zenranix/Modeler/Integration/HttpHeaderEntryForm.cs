/*
 * Edit form for one HTTP header entry, with a validated text box for the key and an expression
 * editor for the value; the key is trimmed before commit.
 */
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using System.Linq;

namespace Zenranix.Modeler.Integration
{
  class HttpHeaderEntryForm : FormObject
  {
    private const string SEPARATORS = "()<>@,;:\\\"/[]?={} \t";

    private readonly HttpHeaderEntry entry;

    /// <summary>
    /// Accepts only printable ASCII (0x20 to 0x7E) that is not a separator, so space and tab fail,
    /// as does any non-ASCII letter such as 'é'.
    /// </summary>
    private static bool IsValidHeaderChar(char c)
    {
      if (SEPARATORS.Contains(c))
        return false;
      int ic = c;
      return 0x20 <= ic && ic <= 0x7E;
    }

    public HttpHeaderEntryForm(HttpHeaderEntry entry)
    {
      this.entry = entry;
    }

    public override void CollectControls(FormSpec form)
    {
      base.CollectControls(form);

      form.AddTextBox("Key")
        .Get(() => entry.Key)
        .Set(v => entry.Key = v)
        .Validate(() =>
        {
          // Validation checks the trimmed key, and BeforeCommit stores that trimmed form, so
          // surrounding spaces never cause an error.
          string key = entry.Key.Trim();
          if (key == "")
            return new Validation(ValidationType.Error, "Please enter a key.");
          if (!key.All(IsValidHeaderChar))
            return new Validation(ValidationType.Error, "HTTP Header keys may only contain letters, digits and some punctuation.");
          return null;
        });

      form.AddExpressionEditor("Value", PointerUtil.New<MicroflowExpression>(() => entry.Value, (v) => entry.Value = v), () => entry.Context);
    }

    public override bool BeforeCommit()
    {
      entry.Key = entry.Key.Trim();
      return base.BeforeCommit();
    }
  }
}
