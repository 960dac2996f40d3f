using System.Collections.Generic;
using System.Linq;


namespace Zenranix.BusinessEvents.SyviNor.Util
{
    /// <summary>
    /// Static helpers for filtering out null items; there are no other dependencies.
    /// </summary>
    public static class IEnumerableExtensions
    {
        //Some of the older Linq APIs could not infer the return types in some scenarios where the enumerable had nullable reference types.
        //Solving this by introducing this new API serves to make the code at the call site not get cluttered with unnecessary casts
        public static IEnumerable<T> WhereNotNull<T>(this IEnumerable<T?> enumerable) where T : class
        {
            // The null-forgiving operator turns IEnumerable<T?> into IEnumerable<T>; this is sound
            // because the filter above leaves no nulls. Evaluation is deferred, like Where.
            return enumerable.Where(v => v is not null)!;
        }
    }

    public static class StringExtensions
    {
        const string ELLIPSIS = "…";
        /// <summary>
        /// The result is at most maxLength characters, because the ellipsis is a single character.
        /// For example, "abcdef" with maxLength 4 gives "abc…", and "abc" with maxLength 4 is
        /// returned unchanged.
        /// </summary>
        public static string TruncateWithEllipsis(this string? value, int maxLength)
        {
            // Null and empty inputs are returned as they are, so null passes straight through to
            // the caller despite the non-nullable return type.
            if (string.IsNullOrEmpty(value) || value.Length <= maxLength)
            {
                return value!;
            }
            // Keeps maxLength - 1 characters to leave room for the single-character ellipsis.
            return value.Substring(0, maxLength - 1) + ELLIPSIS;
        }
    }
}
