/*
 * Turns a nullable RemoteId into a string, returning null instead of throwing when the id is
 * absent.
 */
namespace Zenranix.Modeler.Integration.DataContract.Schema;

public static class RemoteIdExtensions
{
    public static string GetRemoteIdAsString(this RemoteId? remoteId)
    {
        if (!remoteId.HasValue)
        {
            return null;
        }

        return remoteId.Value.GetRemoteIdAsString();
    }
}
