/*
 * Tests HttpUtils.DownloadApp against mocked services. The authentication service hands back a
 * token, and the client service returns one mocked client that records every request and answers
 * with four fixed bytes. The settings supply the package base address. The first test checks the
 * request's address and bearer header, and that the bytes land in a file of the given name inside
 * a directory of its own. The second checks that names escaping that directory throw IOException
 * before any request is made.
 */
using System.Net;
using System.Net.Http;
using System.Security;
using Moq;
using Xunit;
using Zenranix.Modeler.Marketplace.Settings;
using Zenranix.Modeler.Marketplace.Utils;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.Modeler.Marketplace.Tests;

public class DownloadTests
{
    /// <summary>
    /// Shared by Http() and the assertions; xUnit makes a new class instance per test, so requests
    /// starts empty in every test.
    /// </summary>
    private readonly Mock<IHttpClient> httpClient = new();
    private readonly List<HttpRequestMessage> requests = new();

    private HttpUtils Http()
    {
        // SecureString has no constructor taking a string, so the token is appended one character
        // at a time.
        var token = new SecureString();
        foreach (var c in "tok") token.AppendChar(c);
        var authentication = new Mock<IUserAuthenticationService>();
        authentication.Setup(a => a.TryRetrieveCredentialsAsync()).ReturnsAsync(("ann", token));
        httpClient.Setup(c => c.SendAsync(It.IsAny<HttpRequestMessage>(), It.IsAny<CancellationToken>()))
            .Callback<HttpRequestMessage, CancellationToken>((request, _) => requests.Add(request))
            .ReturnsAsync(() => new HttpResponseMessage(HttpStatusCode.OK) { Content = new ByteArrayContent(new byte[] { 80, 75, 3, 4 }) });
        var clients = new Mock<IHttpClientService>();
        clients.Setup(s => s.CreateHttpClient()).Returns(httpClient.Object);
        var settings = Mock.Of<IMarketplaceSettings>(s => s.AppStorePackages == "https://packages.test.invalid/");
        return new HttpUtils(clients.Object, authentication.Object, settings, Mock.Of<ILogService>());
    }

    [Fact]
    public void PackageIsDownloadedWithTheUsersTokenIntoAFolderOfItsOwn()
    {
        var (isSuccess, filePath) = Http().DownloadApp("42", "module.mpk");
        try
        {
            Assert.True(isSuccess);
            Assert.Equal("module.mpk", Path.GetFileName(filePath));
            Assert.Equal(new byte[] { 80, 75, 3, 4 }, File.ReadAllBytes(filePath));
            var request = Assert.Single(requests);
            Assert.Equal("https://packages.test.invalid/version/42/download?Source=Marketplace-In-IDE", request.RequestUri.AbsoluteUri);
            Assert.Equal("Bearer tok", request.Headers.Authorization.ToString());
        }
        finally
        {
            // Deletes the download's directory recursively, not just the file, so nothing remains
            // after the test.
            Directory.Delete(Path.GetDirectoryName(filePath), true);
        }
    }

    [Theory]
    [InlineData("../module.mpk")]
    [InlineData("..")]
    [InlineData("/tmp/module.mpk")]
    public void FileNamesLeavingTheDownloadFolderAreRefusedBeforeAnyRequest(string fileName)
    {
        Assert.Throws<IOException>(() => Http().DownloadApp("42", fileName));
        // An empty request list shows the file name is refused before the download starts.
        Assert.Empty(requests);
    }
}
