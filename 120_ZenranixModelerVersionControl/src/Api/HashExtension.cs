/*
 * Cuts a hash to its first eight characters by default; shorter hashes or a negative length return
 * it whole.
 */
namespace Zenranix.Modeler.VersionControl.Api
{
    public static class HashExtension
    {
        public static string Short( this string hash, int length = Revision.HASH_MAX_DISPLAY_LENGTH ) =>
            hash.Substring( 0, length < 0 || hash.Length <= length ? hash.Length : length );
    }
}
