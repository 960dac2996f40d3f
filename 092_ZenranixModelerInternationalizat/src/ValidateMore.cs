/*
 * Argument checks for LocalizableString parameters that throw ArgumentException naming the
 * parameter. The strict check needs a non-empty original and a non-null localized text; the
 * lenient check needs only both halves non-null.
 */
using System;

namespace Zenranix.Modeler.Internationalization;

public static class ValidateMore
{
    public static void LocalizableStringArgument(LocalizableString argument, string argumentName)
    {
        // An empty original is rejected, but an empty localized text passes.
        if (string.IsNullOrEmpty(argument.OriginalValue))
        {
            throw new ArgumentException("OriginalValue cannot be null or empty.", argumentName);
        }

        if (argument.LocalizedValue == null)
        {
            throw new ArgumentException("LocalizedValue cannot be null.", argumentName);
        }
    }

    public static void LocalizableStringArgumentNotNull(LocalizableString argument, string argumentName)
    {
        if (argument.OriginalValue == null)
        {
            throw new ArgumentException("OriginalValue cannot be null.", argumentName);
        }

        if (argument.LocalizedValue == null)
        {
            throw new ArgumentException("LocalizedValue cannot be null.", argumentName);
        }
    }
}
