/*
 * Prepares a GET request for the register resource. The initializer sends it and disposes it right
 * after, when the check probe fails.
 */
#nullable disable

using System.Net.Http;
using System.Text.Json;
using Zenranix.DatabaseConnector.Library.DTO;

namespace Zenranix.DatabaseConnector.LivePreview.Rest;

public class MxRestRegisterAdminAction(string aBaseURL) : MxConsumeRestServiceGet(aBaseURL, "register")
{
}
