using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Xunit;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UserManagement;

namespace Zenranix.Modeler.Tests
{
    public sealed class DeploymentTests
    {
        [Fact(Skip = "The export runs; the import validates package.xml against Properties.Resources.package_xsd (with modeler_project_xsd and client_module_xsd), schemas whose .resx is not in the tree")]
        public void ModuleExportedAsMpkIsImportedIntoASecondApp()
        {
            using var source = TestApps.Create("Orders", "Sales");
            using var target = TestApps.Create("Shop", "Main");
            var module = source.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Sales");
            var packageFile = Path.Combine(source.Directory, "Sales.mpk");

            source.Container.Resolve<IModulePackageExporter>().Export(module, new string[0], packageFile);
            var imported = target.Container.Resolve<IModulePackageImporter>().ImportModule(target.Project, packageFile);

            Assert.True(imported.HasValue);
            Assert.Contains(target.Project.GetModules(ModuleTypeFilter.Source), m => m.Name == "Sales");
        }

        /// <summary>
        /// Stands in for the Marketplace's package APIs on this machine: the template categories and
        /// their templates (v3) and one version's details (v2), as JSON; it records each request's path
        /// and Authorization header. Nothing in it is bought: it sells nothing and grants nothing.
        /// </summary>
        private sealed class MarketplaceStandIn : IDisposable
        {
            private readonly HttpListener listener = new HttpListener();
            public readonly ConcurrentQueue<(string Path, string Authorization)> Requests = new ConcurrentQueue<(string, string)>();

            public MarketplaceStandIn()
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                var port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                Url = $"http://localhost:{port}/";
                listener.Prefixes.Add(Url);
                listener.Start();
                Task.Run(Serve);
            }

            public string Url { get; }

            private void Serve()
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    var path = context.Request.Url.AbsolutePath;
                    Requests.Enqueue((context.Request.Url.PathAndQuery, context.Request.Headers["Authorization"]));
                    var json = path == "/v3/new-app-filters" ? "[{\"displayName\":\"Starters\",\"filters\":[{\"filterName\":\"category\",\"value\":\"starter\"}]}]"
                        : path == "/v3/versions" ? "[{\"uuid\":\"t-1\",\"title\":\"Blank Web App\"},{\"uuid\":\"t-2\",\"title\":\"Event Booking\"}]"
                        : path == "/v2/version/x-9" ? "{\"version\":{\"versionUUID\":\"x-9\",\"name\":\"Expense Tracker\"}}"
                        : null;
                    context.Response.StatusCode = json == null ? 404 : 200;
                    var bytes = Encoding.UTF8.GetBytes(json ?? "");
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            }

            public void Dispose() => listener.Close();
        }

        /// <summary>
        /// Runs <paramref name="test"/> in a second application domain whose configuration file is this one's with
        /// the given appSettings added: the program reads its settings there (117 ConfigurationProvider), as from an
        /// installation's file, and Mono reads that file once a domain. Returns what the test threw, or null.
        /// </summary>
        internal static string RunWithAppSettings(CrossAppDomainDelegate test, params (string Name, string Value)[] settings)
        {
            var configuration = XDocument.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            var appSettings = configuration.Root.Element("appSettings");
            if (appSettings == null)
                configuration.Root.Add(appSettings = new XElement("appSettings"));
            appSettings.Add(settings.Select(setting => new XElement("add", new XAttribute("key", setting.Name), new XAttribute("value", setting.Value))));
            var file = Path.Combine(Path.GetTempPath(), "zx-settings-" + Guid.NewGuid().ToString("N") + ".config");
            configuration.Save(file);
            var domain = AppDomain.CreateDomain("settings", null,
                new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = file });
            try
            {
                domain.DoCallBack(test);
                return (string)domain.GetData("failure");
            }
            finally
            {
                AppDomain.Unload(domain);
                File.Delete(file);
            }
        }

        internal static SecureString Secure(string text)
        {
            var secure = new SecureString();
            foreach (var c in text)
                secure.AppendChar(c);
            return secure;
        }

        // Job 7 of issue 21: the App Store's template list by category and an app's details, through 067's
        // provider and the clients the IDE's factory makes for a signed-in user, from the stand-in. (The store's
        // window, 003, lists through the SOAP client, whose named endpoint Mono's WCF looks up by scanning every
        // loaded assembly's types, which stops at the IDE's WPF types.)
        [Fact(Skip = "passes once 073's AppStoreConnections.cs is in (its IAppStoreClientFactory and IAppTemplateProviderFactory): " +
                     "the file compiles since its calls of 067's V2/V3 clients and template provider were pointed at the built ones, " +
                     "and comes in at the next not-yet lists")]
        public void TheAppStoreListsTemplatesByCategoryAndGivesAnAppsDetailsOnlyToASignedInUser()
        {
            using var marketplace = new MarketplaceStandIn();

            var failure = RunWithAppSettings(ListTemplatesAndGetDetails, ("AppTemplate", marketplace.Url + "v3/"), ("AppStorePackages", marketplace.Url + "v2/"));

            Assert.True(failure == null, failure);
            Assert.Contains(marketplace.Requests, r => r.Path.StartsWith("/v3/versions?category=starter&"));
            Assert.Contains(marketplace.Requests, r => r.Path == "/v2/version/x-9");
            Assert.All(marketplace.Requests, r => Assert.Equal("Bearer access-1", r.Authorization));
        }

        private static void ListTemplatesAndGetDetails()
        {
            try
            {
                var container = TestApps.CreateContainer();
                var provider = container.Resolve<IAppTemplateProvider>();
                // Nobody signed in: the client factory refuses.
                var refused = Assert.ThrowsAsync<InvalidOperationException>(() => provider.GetCategoriesAsync()).GetAwaiter().GetResult();
                Assert.Equal("The user is not signed in.", refused.Message);

                // The tokens the identity server answers, stored as the sign-in's callback stores them.
                container.Resolve<ITokenStore>().StoreCredentials(Secure("access-1"), Secure("refresh-1"), Secure(""), 3600);
                Assert.True(container.Resolve<ISignInManager>().SignIn());

                var details = provider.GetAppAsync("x-9").GetAwaiter().GetResult();
                var categories = provider.GetCategoriesAsync().GetAwaiter().GetResult().ToList();

                Assert.Equal(("x-9", "Expense Tracker"), (details.AppId, details.Name));
                Assert.Equal("Starters", categories.Single().Name);
                Assert.Equal(new[] { "Blank Web App", "Event Booking" }, categories.Single().AppTemplateOverviewDataSources.Select(a => a.Title).ToArray());
            }
            catch (Exception e)
            {
                AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
        }
    }
}
