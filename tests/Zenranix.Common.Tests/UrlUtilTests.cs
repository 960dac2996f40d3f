/*
 * Tests UrlUtil. AsAbsoluteUrl tells absolute links apart from page names. IsValidHelpUrl accepts
 * only https links on the documentation domain or GitHub file views, and otherwise reports the
 * link's host in an error message. The Resolver stub answers only GetDocumentationDomain and
 * throws for every other member, so these tests also show that the checks use nothing else from
 * the resolver.
 */
using Xunit;
using Zenranix.Common;
using Zenranix.Common.Util;

namespace Zenranix.Common.Tests
{
    /// <summary>How a help link is told from a page name and which absolute links count as documentation.</summary>
    public class UrlUtilTests
    {
        private sealed class Resolver : IUrlResolver
        {
            public Uri GetAbsoluteHelpPageUrl(string pageNameOrUrl) => throw new NotSupportedException();
            public string ResolveDocumentationUrl() => throw new NotSupportedException();
            public string ResolveHowToBaseUrl() => throw new NotSupportedException();
            public string ResolveMyAppsUrl() => throw new NotSupportedException();
            /// <summary>
            /// The leading dot means a host must end with this text as a whole label:
            /// help.docs.example matches, while evil-docs.example does not.
            /// </summary>
            public string GetDocumentationDomain() => ".docs.example";
        }

        [Theory]
        [InlineData("app-settings/#solution")]
        [InlineData("studio-pro-overview")]
        [InlineData("")]
        public void A_page_name_is_no_absolute_url(string pageName)
        {
            // A relative path with a fragment, a bare page name and an empty string all give null
            // rather than throwing.
            Assert.Null(UrlUtil.AsAbsoluteUrl(pageName));
        }

        [Fact]
        public void An_absolute_link_is_kept_as_given()
        {
            // An absolute link comes back unchanged, fragment included.
            Assert.Equal(new Uri("https://help.docs.example/refguide/x#y"), UrlUtil.AsAbsoluteUrl("https://help.docs.example/refguide/x#y"));
        }

        [Theory]
        [InlineData("https://help.docs.example/refguide/page")]
        [InlineData("https://github.com/owner/repo/blob/main/README.md")]
        public void Documentation_and_github_documents_are_valid_help_links(string url)
        {
            // On success the out message is null, not empty.
            Assert.True(UrlUtil.IsValidHelpUrl(new Uri(url), new Resolver(), out var errorMessage));
            Assert.Null(errorMessage);
        }

        /// <summary>
        /// Cases: http instead of https; a host ending in docs.example without the dot before it; a
        /// host that only starts with docs.example; and a GitHub archive download rather than a
        /// blob file view.
        /// </summary>
        [Theory]
        [InlineData("http://help.docs.example/refguide/page")]
        [InlineData("https://evil-docs.example/page")]
        [InlineData("https://docs.example.attacker.test/page")]
        [InlineData("https://github.com/owner/repo/archive/main.zip")]
        public void Other_links_are_refused_with_a_reason(string url)
        {
            Assert.False(UrlUtil.IsValidHelpUrl(new Uri(url), new Resolver(), out var errorMessage));
            Assert.Contains(url.Split('/')[2], errorMessage);
        }
    }
}
