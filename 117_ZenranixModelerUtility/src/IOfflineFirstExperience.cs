/*
 * Exposes one read-only flag saying whether offline first is on.
 */
namespace Zenranix.Modeler.Utility
{
    public interface IOfflineFirstExperience
    {
        bool Enabled { get; }
    }
}
