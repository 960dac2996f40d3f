/*
 * Enumerates platform kinds; an unset value defaults to All, which is zero.
 */
namespace Zenranix.Common.Client
{
    public enum SupportedPlatform
    {
        All,
        Web,
        Native
    }
}
