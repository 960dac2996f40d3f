// The inline style of an element as the client is given it, written from its callers (the grid control bar
// buttons' tool export, the login text box's data-style attribute): its declarations trimmed, the empty ones
// dropped, joined on one line.
using System;
using System.Linq;

namespace Zenranix.Common.Util
{
    public static class StyleUtil
    {
        /// <summary>
        /// "color: red;\n  margin: 0;;" gives "color: red; margin: 0"; null gives "".
        /// </summary>
        public static string PrepareInlineCssObject(this string style)
        {
            if (style == null)
                return "";
            var declarations = style.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(d => string.Join(" ", d.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)))
                .Where(d => d.Length > 0);
            return string.Join("; ", declarations);
        }
    }
}
