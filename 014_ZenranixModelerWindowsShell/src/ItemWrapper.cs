/*
 * Wraps any object with a caller-supplied formatter, so ToString shows the formatter's text while
 * Value keeps the original.
 */
using System;

namespace Zenranix.Modeler.WindowsShell
{
    public class ItemWrapper
    {
        public ItemWrapper(Object value, Func<Object, String> convert)
        {
            Value = value;
            Convert = convert;
        }

        public object Value { get; private set; }
        private Func<Object, String> Convert { get; set; }

        public override string ToString()
        {
            // The formatter runs on every call; its result is not cached.
            return Convert(Value);
        }
    }
}
