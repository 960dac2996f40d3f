/*
 * Pairs an enum value with a caption function, so list controls that display ToString show the
 * caption while code reads Value.
 */
using System;

namespace Zenranix.Modeler.AppStore.Windows
{
    public class ItemWrapper<TEnum> where TEnum : Enum
    {
        public ItemWrapper(TEnum value, Func<Enum, string> convert)
        {
            Value = value;
            Convert = convert;
        }
        public TEnum Value { get; }
        private Func<Enum, string> Convert { get; }
        public override string ToString() => Convert(Value);
    }
}
