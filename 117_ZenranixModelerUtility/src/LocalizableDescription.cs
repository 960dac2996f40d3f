using System;
using System.Collections.Concurrent;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler
{
    /// <summary>
    /// The descriptions of <see cref="Description"/> as localizable texts, for captions, titles
    /// and problems shown in the current UI language: a type reads as the localizable name
    /// registered for it (the document type registry registers each document type's name), else
    /// as the English description of <see cref="Description"/>.
    /// </summary>
    public static class LocalizableDescription
    {
        static readonly ConcurrentDictionary<Type, LocalizableString> typeNames = new ConcurrentDictionary<Type, LocalizableString>();

        /// <summary>
        /// Registers the localizable name of a type.
        /// </summary>
        public static void RegisterTypeName(Type type, LocalizableString name)
        {
            typeNames[type] = name;
        }

        /// <summary>
        /// The name of the element's type, or of the type itself when a Type is given; lower-case
        /// when toLower is set.
        /// </summary>
        public static LocalizableString Type(object obj, bool toLower = false)
        {
            var type = obj as Type;
            if (type != null || !(obj is IDescribable))
            {
                for (var t = type ?? obj.GetType(); t != null; t = t.BaseType)
                {
                    if (typeNames.TryGetValue(t, out var registered))
                        return toLower ? new LocalizableString(registered.OriginalValue.ToLowerInvariant(), registered.LocalizedValue.ToLowerInvariant()) : registered;
                }
            }
            return English(Description.Type(obj, toLower));
        }

        /// <summary>
        /// The element's type and name, e.g. "Microflow 'Process'": the type lower-case when
        /// withArticle is set (the form used inside a sentence), the name without quotes when quote
        /// is not set, and the name alone when showTypeOfObject is not set.
        /// </summary>
        public static LocalizableString TypeAndName(object obj, bool withArticle = false, bool quote = true, bool showTypeOfObject = true)
        {
            if (showTypeOfObject && quote)
                return English(Description.TypeAndName(obj, withArticle));
            var name = obj is INamedObject named ? named.Name : obj?.ToString();
            var text = quote ? "'" + name + "'" : name;
            return showTypeOfObject ? Type(obj, withArticle).Concat(" " + text) : English(text);
        }

        /// <summary>
        /// The fullest description of the element: its own detailed description where it gives
        /// one, else its type and name.
        /// </summary>
        public static LocalizableString Detailed(object obj, bool toLower = false)
        {
            return English(Description.Detailed(obj, toLower));
        }

        static LocalizableString English(string text) => new LocalizableString(text, text);
    }
}
