/*
 * Flags a property descriptor as accepting typed text. ChoicePropertyInfoConverter reads this flag
 * to decide whether its drop-down is exclusive. When the attribute is absent, the collection
 * indexer falls back to the public static Default, which has typing off.
 */
using System;

namespace Zenranix.Modeler.UIFramework.PropertyGrid
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    // Used for indicating whether the combobox is editable
    internal class AllowTypingAttribute : Attribute
    {
        public static readonly AllowTypingAttribute Default = new AllowTypingAttribute(false);

        private readonly bool allowTyping;

        internal AllowTypingAttribute(bool allowTyping)
        {
            this.allowTyping = allowTyping;
        }

        internal bool AllowTyping => allowTyping;
    }
}
