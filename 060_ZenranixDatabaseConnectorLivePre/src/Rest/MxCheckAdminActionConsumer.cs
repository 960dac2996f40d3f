/*
 * Prepares a GET request for the check resource under the given base URL.
 */
#nullable disable

namespace Zenranix.DatabaseConnector.LivePreview.Rest;

internal class MxCheckAdminActionConsumer : MxConsumeRestServiceGet
{
    public MxCheckAdminActionConsumer(string aBaseURL) : base(aBaseURL, "check")
    {
    }
}
