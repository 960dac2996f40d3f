/*
 * Reflection helpers for enum values. A caption comes from the member's DescriptionAttribute or,
 * failing that, from its name split into words by StringUtil.DeCamelCase. Attribute lookup turns
 * the value into its member name and reads that field. The rest parse names, list values and test
 * flag bits.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Utility
{
    public static class EnumUtil
    {
        /// <summary>
        /// Example: a member OrderLine without a description gives "Order line"; a value with no
        /// member name falls back to its ToString text.
        /// </summary>
        public static string GetCaption<TEnum>(this TEnum enumValue) 
        {
            return
                enumValue.GetAttribute<System.ComponentModel.DescriptionAttribute, TEnum>()?.Description 
                ?? StringUtil.DeCamelCase(enumValue.ToString());
        }
        
        /// <summary>
        /// The caption of the member of the enumeration type that a stored value names.
        /// </summary>
        public static string GetCaption(Type enumType, string memberName)
        {
            // Enum.Parse throws for a name the type lacks. Passing the boxed Enum works because
            // GetAttribute reads the runtime type, not TEnum.
            return ((Enum)Enum.Parse(enumType, memberName)).GetCaption();
        }

        public static TAttribute? GetAttribute<TAttribute, TEnum>(this TEnum enumValue) 
            where TAttribute : Attribute 
        {
            Validate.ArgumentNotNull(enumValue, nameof(enumValue));

            Type type = enumValue.GetType();

            Validate.Argument(type.IsEnum, $"{nameof(enumValue)} must be an enumeration value");

            // Enum.GetName gives null for a value that no single member has, such as a flag
            // combination, so such values have no attribute.
            string? name = Enum.GetName(type, enumValue);
            if (name == null)
                return null;
            return (TAttribute?)Attribute.GetCustomAttribute(type.GetField(
                name), typeof(TAttribute));
        }
        
        public static bool HasAttribute<TAttribute, TEnum>(this TEnum enumValue) 
            where TAttribute : Attribute => enumValue.GetAttribute<TAttribute, TEnum>() != null;
        
        public static TEnum? Parse<TEnum>(string value)
        {
            try
            {
                return (TEnum) Enum.Parse(typeof(TEnum), value);
            }
            catch
            {
                return default;
            }
        }

        public static List<TEnum> GetValues<TEnum>() => Enum.GetValues(typeof(TEnum)).Cast<TEnum>().ToList();

        /// <summary>
        /// The captions (GetCaption) of every value of the enumeration, in declaration order.
        /// </summary>
        public static IEnumerable<string> GetCaptions<TEnum>() => GetValues<TEnum>().Select(value => value.GetCaption());

        public static bool HasFlag(this Enum enumeration, Enum flag)
        {
            // True when any bit is shared, so a multi-bit flag matches on just one of its bits; a
            // zero flag gives false.
            return (Convert.ToUInt32(enumeration) & Convert.ToUInt32(flag)) != 0;
        }
    }
}
