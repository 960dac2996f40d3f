/*
 * Defines the supported client platform values; All is the default value because it is the first
 * member.
 */
namespace Zenranix.Modeler.Core.Client
{
    public enum SupportedPlatform
    {
        All,
        Web,
        Native
    }
}
