namespace Zenranix.Common
{
    /// <summary>
    /// Regular expressions the pages offer as ready-made checks. They hold no single quote, so they
    /// can stand inside a quoted string of an expression, e.g. isMatch($value, '...').
    /// </summary>
    public static class CommonRegex
    {
        /// <summary>
        /// An e-mail address: a local part, '@', and a domain of dot-separated labels ending in a
        /// top-level name of at least two letters.
        /// </summary>
        public const string Email = @"^[A-Za-z0-9._%+-]+@[A-Za-z0-9-]+(\.[A-Za-z0-9-]+)*\.[A-Za-z]{2,}$";
    }
}
