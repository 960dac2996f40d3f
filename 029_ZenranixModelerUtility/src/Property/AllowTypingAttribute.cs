/*
 * Attribute that marks whether a property's value may be typed freely instead of picked from its
 * standard values.
 */
using System;

namespace Zenranix.Modeler.Utility.Property
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    internal class AllowTypingAttribute : Attribute
    {
        private readonly bool allowTyping;

        internal AllowTypingAttribute(bool allowTyping)
        {
            this.allowTyping = allowTyping;
        }

        internal bool AllowTyping
        {
            get { return allowTyping; }
        }

        /// <summary>
        /// The AttributeCollection type indexer returns this static Default when the attribute is
        /// absent, so an unmarked property counts as not allowing typing.
        /// </summary>
        public static readonly AllowTypingAttribute Default = new AllowTypingAttribute(false);
    }
}
