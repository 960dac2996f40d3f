// Stand-in for the Marketplace's package API (setting AppStorePackages: a version's details and its file) and its app template
// API (setting AppTemplate: the template categories and the versions of a category). It serves the packages it holds in its
// folder, one .mpk a version, laid out as <category>/<name>/<version>.mpk (an add-on module's: <version>.mxmodule); a package
// whose package.xml holds a project (an app package, not a module) is a template, and the categories that hold templates
// are the new-app categories. A version's id is made from its category, name and version. It sells and grants nothing: every request other than these reads (to
// buy, unlock or rate) is refused. Run it with the address to serve at and its folder, e.g.
// MarketplaceServer.exe http://localhost:8141/ marketplace, and point the settings AppStorePackages at <address>v2/,
// AppTemplate at <address>v3/ and AppStore at <address>ws/.
// It also answers on the Marketplace's own address (setting MarketplaceUrl, <address> without its last slash): its home, a
// list of the packages it holds, for a request whose bearer token the sign-in server (the third argument, default
// http://localhost:8123/) issued, checked with the key its jwks gives (else 401): this is the Marketplace extension's
// availability check; and link/idecomponent/<package id>, a plain details page of a package (a name in a category) whose
// Install buttons post InstallModule to the web view with a version's details.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;
using System.Xml.Linq;
using Jose;
using Microsoft.Data.Sqlite;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json.Linq;

namespace MarketplaceServer
{
    public sealed class MarketplaceServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Thread thread;
        private readonly List<string> requests = new List<string>();

        public MarketplaceServer(string address, string folder, string signInAddress = null)
        {
            Address = address.EndsWith("/") ? address : address + "/";
            Folder = Path.GetFullPath(folder);
            SignInAddress = signInAddress == null || signInAddress.EndsWith("/") ? signInAddress : signInAddress + "/";
            listener.Prefixes.Add(Address);
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true, Name = "MarketplaceServer" };
            thread.Start();
        }

        public string Address { get; }

        public string Folder { get; }

        public string SignInAddress { get; }

        /// <summary>The method, path and query, and Authorization header of each request served, in order.</summary>
        public IReadOnlyList<string> Requests
        {
            get { lock (requests) return requests.ToArray(); }
        }

        public static void Main(string[] args)
        {
            using (new MarketplaceServer(args.Length > 0 ? args[0] : "http://localhost:8141/", args.Length > 1 ? args[1] : "marketplace",
                args.Length > 2 ? args[2] : "http://localhost:8123/"))
            {
                Console.WriteLine("Serving; press Enter to stop.");
                Console.ReadLine();
            }
        }

        private sealed class Package
        {
            public string Id, PackageId, Category, Name, Version, File;
            public int AppNumber;
            public bool IsTemplate;
        }

        // What the folder holds now: each <category>/<name>/<version>.mpk or .mxmodule.
        private List<Package> Packages()
        {
            var files = Directory.Exists(Folder) ? Directory.GetFiles(Folder, "*.*", SearchOption.AllDirectories).Where(f => f.EndsWith(".mpk") || f.EndsWith(".mxmodule")).ToArray() : new string[0];
            var packages = files.Select(file => file.Substring(Folder.Length).Trim(Path.DirectorySeparatorChar).Split(Path.DirectorySeparatorChar))
                .Where(parts => parts.Length == 3)
                .Select(parts => new Package
                {
                    Category = parts[0], Name = parts[1], Version = Path.GetFileNameWithoutExtension(parts[2]),
                    File = Path.Combine(Folder, parts[0], parts[1], parts[2]), Id = Id(string.Join("/", parts)), PackageId = Id(parts[0] + "/" + parts[1])
                })
                .OrderBy(p => p.Category).ThenBy(p => p.Name).ThenBy(p => p.Version).ToList();
            var names = packages.Select(p => p.Category + "/" + p.Name).Distinct().ToList();
            foreach (var package in packages)
            {
                package.AppNumber = names.IndexOf(package.Category + "/" + package.Name) + 1;
                package.IsTemplate = HoldsProject(package.File);
            }
            return packages;
        }

        private static string Id(string text)
        {
            using (var md5 = MD5.Create())
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(text))).ToString();
        }

        private static bool HoldsProject(string file)
        {
            using (var zip = ZipFile.OpenRead(file))
            {
                var packageXml = zip.GetEntry("package.xml");
                if (packageXml == null)
                    return false;
                using (var stream = packageXml.Open())
                    return XDocument.Load(stream).Descendants().Any(e => e.Name.LocalName == "project");
            }
        }

        // The Studio Pro version the package was made with: the product version of its project file, a SQLite database (a
        // module or app package) or a BSON document (an add-on module).
        private static string MadeWith(string file)
        {
            using (var zip = ZipFile.OpenRead(file))
            {
                var mpr = zip.Entries.First(e => e.FullName.EndsWith(".mpr"));
                var copy = Path.GetTempFileName();
                try
                {
                    mpr.ExtractToFile(copy, true);
                    if (!File.ReadAllText(copy).StartsWith("SQLite format 3"))
                        using (var reader = new BsonDataReader(File.OpenRead(copy)))
                            return (string)JObject.Load(reader)["_ProductVersion"];
                    using (var connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = copy, Pooling = false }.ToString()))
                    using (var command = connection.CreateCommand())
                    {
                        connection.Open();
                        command.CommandText = "SELECT _ProductVersion FROM _MetaData";
                        return (string)command.ExecuteScalar();
                    }
                }
                finally
                {
                    File.Delete(copy);
                }
            }
        }

        // Whether the request's bearer token is one the sign-in server issued: signed with the key of its jwks that it names.
        private bool SignedIn(HttpListenerRequest request)
        {
            var authorization = request.Headers["Authorization"] ?? "";
            if (SignInAddress == null || !authorization.StartsWith("Bearer "))
                return false;
            var token = authorization.Substring("Bearer ".Length);
            string keys;
            using (var client = new WebClient())
                keys = client.DownloadString(SignInAddress + "jwks");
            try
            {
                var kid = JWT.Headers(token).TryGetValue("kid", out var id) ? (string)id : null;
                var jwk = ((IEnumerable)JWT.DefaultSettings.JsonMapper.Parse<Dictionary<string, object>>(keys)["keys"]).Cast<IDictionary<string, object>>()
                    .FirstOrDefault(k => (string)k["kid"] == kid);
                if (jwk == null)
                    return false;
                using (var key = new RSACryptoServiceProvider())
                {
                    key.ImportParameters(new RSAParameters { Modulus = Base64Url.Decode((string)jwk["n"]), Exponent = Base64Url.Decode((string)jwk["e"]) });
                    return JWT.Decode(token, key, JwsAlgorithm.RS256) != null;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                var request = context.Request;
                lock (requests)
                    requests.Add(request.HttpMethod + " " + request.Url.PathAndQuery + " " + request.Headers["Authorization"]);
                using (context.Response)
                {
                    try
                    {
                        Answer(request, context.Response);
                    }
                    catch (Exception e) when (!(e is ObjectDisposedException))
                    {
                        Write(context.Response, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message));
                    }
                    // A request the listener itself answered (e.g. a POST without a length: 411).
                    catch (ObjectDisposedException)
                    {
                    }
                }
            }
        }

        private void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            var segments = request.Url.AbsolutePath.Trim('/').Split('/');
            var last = segments[segments.Length - 1];
            if (request.HttpMethod != "GET")
            {
                Write(response, 403, "text/plain", Encoding.UTF8.GetBytes("This marketplace sells and grants nothing."));
                return;
            }
            var packages = Packages();
            if (last == "" && !SignedIn(request))
            {
                Write(response, 401, "text/plain", Encoding.UTF8.GetBytes("Sign in first."));
                return;
            }
            if (last == "")
            {
                Page(response, "Marketplace", string.Concat(packages.GroupBy(p => p.PackageId).Select(g =>
                    $"<li><a href=\"link/idecomponent/{g.Key}\">{WebUtility.HtmlEncode(g.First().Category + "/" + g.First().Name)}</a></li>")));
                return;
            }
            if (segments.Length == 3 && segments[0] == "link" && segments[1] == "idecomponent" && packages.Any(p => p.PackageId == last))
            {
                var versions = packages.Where(p => p.PackageId == last).ToList();
                Page(response, WebUtility.HtmlEncode(versions[0].Name + " (" + versions[0].Category + ")"), string.Concat(versions.Select(p =>
                {
                    var details = new JavaScriptSerializer().Serialize(new Dictionary<string, string>
                    {
                        ["packageUuid"] = p.PackageId, ["packageName"] = p.Name, ["packageFileName"] = p.Name + Path.GetExtension(p.File),
                        ["spTargetVersion"] = MadeWith(p.File), ["versionId"] = p.Id, ["packageType"] = p.IsTemplate ? "Project" : "Module",
                        ["packageVersionNumber"] = p.Version
                    });
                    return $"<li>{WebUtility.HtmlEncode(p.Version)} <button data-install=\"{WebUtility.HtmlEncode(details)}\" onclick=\"install(this)\">Install</button></li>";
                })), "<script>function install(button) { window.chrome.webview.postMessage({ message: \"InstallModule\", data: JSON.parse(button.dataset.install) }); }</script>");
                return;
            }
            if (last == "new-app-filters")
            {
                Json(response, packages.Where(p => p.IsTemplate).Select(p => p.Category).Distinct()
                    .Select(category => new { displayName = category, filters = new[] { new { filterName = "category", value = category } } }));
                return;
            }
            if (last == "versions")
            {
                var limit = int.TryParse(request.QueryString["limit"], out var l) ? l : 100;
                var offset = int.TryParse(request.QueryString["offset"], out var o) ? o : 0;
                Json(response, packages.Where(p => p.Category == request.QueryString["category"]).Skip(offset).Take(limit)
                    .Select(p => new { uuid = p.Id, title = p.Name, description = p.Name + " " + p.Version, screenshots = new object[0] }));
                return;
            }
            // .../version/<id> and .../version/<id>/download
            var at = Array.LastIndexOf(segments, "version");
            var package = at >= 0 && at + 1 < segments.Length ? packages.FirstOrDefault(p => p.Id == segments[at + 1]) : null;
            if (package != null && at + 2 == segments.Length)
                Json(response, new
                {
                    version = new { versionUUID = package.Id, versionNum = package.Version, name = package.Name },
                    categorys = new[] { new { categoryName = package.Category } },
                    app = new { appNumber = package.AppNumber }
                });
            else if (package != null && at + 3 == segments.Length && last == "download")
                Write(response, 200, "application/octet-stream", File.ReadAllBytes(package.File));
            else
                Write(response, 404, "text/plain", Encoding.UTF8.GetBytes("Not found"));
        }

        private static void Page(HttpListenerResponse response, string title, string items, string script = "")
        {
            Write(response, 200, "text/html", Encoding.UTF8.GetBytes($"<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>{title}</title></head><body><h1>{title}</h1><ul>{items}</ul>{script}</body></html>"));
        }

        private static void Json(HttpListenerResponse response, object value)
        {
            Write(response, 200, "application/json", Encoding.UTF8.GetBytes(new JavaScriptSerializer().Serialize(value)));
        }

        private static void Write(HttpListenerResponse response, int status, string contentType, byte[] body)
        {
            response.StatusCode = status;
            response.ContentType = contentType;
            // Disposing the response closes its connection: so the client is told not to keep it for a next request (ReceiveFailure).
            response.KeepAlive = false;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
