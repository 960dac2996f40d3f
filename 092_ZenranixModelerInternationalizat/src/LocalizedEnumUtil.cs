/*
 * Returns the caption for an enum value: the translated description from its
 * LocalizableDescriptionAttribute when that has non-empty localized text, otherwise whatever
 * EnumUtil.GetCaption gives.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Internationalization;

public static class LocalizedEnumUtil
{
    public static LocalizableString GetLocalizedCaption<TEnum>(this TEnum enumValue) where TEnum : Enum
    {
        var localizedAttribute = EnumUtil.GetAttribute<LocalizableDescriptionAttribute, TEnum>(enumValue);

        return localizedAttribute != null && !string.IsNullOrEmpty(localizedAttribute.LocalizedDescription.LocalizedValue)
            ? localizedAttribute.LocalizedDescription
            : EnumUtil.GetCaption(enumValue);
    }
}
