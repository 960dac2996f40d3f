// Stand-in for the Data Hub catalogue (setting DataHubCatalog). It holds the services registered in its folder, one OData
// contract each, laid out as <application>/<service>/<version>/$metadata, all published in one production environment of
// this machine ("Local"). It answers the catalogue's search (data?query=...) with the services of which each word of the
// query is part of a word (the service's or application's name, or an entity type or entity set of its contract), and a
// service's details (services/<application>/<service>/<version>, the search result's Self link) with its contract. Its
// contract type is read from the contract's edmx version. Run it with the address to serve at and its folder, e.g.
// DataHubCatalogServer.exe http://localhost:8142/ catalog, and point the setting DataHubCatalog at the address.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;
using System.Xml.Linq;

namespace DataHubCatalogServer
{
    public sealed class DataHubCatalogServer : IDisposable
    {
        private const string ContractFileName = "$metadata";
        private readonly HttpListener listener = new HttpListener();
        private readonly Thread thread;
        private readonly List<string> requests = new List<string>();

        public DataHubCatalogServer(string address, string folder)
        {
            Address = address.EndsWith("/") ? address : address + "/";
            Folder = Path.GetFullPath(folder);
            listener.Prefixes.Add(Address);
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true, Name = "DataHubCatalogServer" };
            thread.Start();
        }

        public string Address { get; }

        public string Folder { get; }

        /// <summary>The method, path and query, and Authorization header of each request served, in order.</summary>
        public IReadOnlyList<string> Requests
        {
            get { lock (requests) return requests.ToArray(); }
        }

        public static void Main(string[] args)
        {
            using (new DataHubCatalogServer(args.Length > 0 ? args[0] : "http://localhost:8142/", args.Length > 1 ? args[1] : "catalog"))
            {
                Console.WriteLine("Serving; press Enter to stop.");
                Console.ReadLine();
            }
        }

        private sealed class Service
        {
            public string Application, Name, Version, Contract, ContractType, DetailsUrl;
            public List<string> EntitySets, Words;
        }

        // What the folder holds now: each <application>/<service>/<version>/$metadata.
        private List<Service> Services()
        {
            var files = Directory.Exists(Folder) ? Directory.GetFiles(Folder, ContractFileName, SearchOption.AllDirectories) : new string[0];
            return files.Select(file => file.Substring(Folder.Length).Trim(Path.DirectorySeparatorChar).Split(Path.DirectorySeparatorChar))
                .Where(parts => parts.Length == 4)
                .Select(parts => Read(parts[0], parts[1], parts[2]))
                .OrderBy(s => s.Application).ThenBy(s => s.Name).ThenBy(s => s.Version).ToList();
        }

        private Service Read(string application, string name, string version)
        {
            var contract = File.ReadAllText(Path.Combine(Folder, application, name, version, ContractFileName));
            var xml = XDocument.Parse(contract);
            string Names(string element) => string.Join(" ", xml.Descendants().Where(e => e.Name.LocalName == element).Select(e => (string)e.Attribute("Name")));
            var edmxVersion = (string)xml.Root.Attribute("Version") ?? "";
            return new Service
            {
                Application = application, Name = name, Version = version, Contract = contract,
                ContractType = edmxVersion.StartsWith("4.") ? "OData_4_0_Xml" : "OData_3_0",
                DetailsUrl = Address + "services/" + string.Join("/", new[] { application, name, version }.Select(Uri.EscapeDataString)),
                EntitySets = xml.Descendants().Where(e => e.Name.LocalName == "EntitySet").Select(e => (string)e.Attribute("Name")).ToList(),
                Words = (application + " " + name + " " + Names("EntityType") + " " + Names("EntitySet")).ToLowerInvariant().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList()
            };
        }

        private static string Id(string text)
        {
            using (var md5 = MD5.Create())
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(text))).ToString();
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
                        Write(context.Response, 500, "text/plain", e.Message);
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
            var path = request.Url.AbsolutePath.Substring(new Uri(Address).AbsolutePath.Length);
            var segments = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
            if (request.HttpMethod == "GET" && segments.Length == 1 && segments[0] == "data")
            {
                var words = (request.QueryString["query"] ?? "").ToLowerInvariant().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                var found = Services().Where(s => words.All(word => s.Words.Any(w => w.Contains(word)))).ToList();
                var limit = int.TryParse(request.QueryString["limit"], out var l) ? l : 20;
                var offset = int.TryParse(request.QueryString["offset"], out var o) ? o : 0;
                Json(response, new
                {
                    data = found.Skip(offset).Take(limit).Select(s => new
                    {
                        uuid = Id(s.DetailsUrl), name = s.Name, version = s.Version, contractType = s.ContractType, description = "",
                        environment = new { name = "Local", uuid = Id("Local"), type = "Production" },
                        application = new { name = s.Application, uuid = Id(s.Application) },
                        tags = new object[0],
                        // The entity sets are counted, not listed: the IDE reads them from the contract.
                        totalItems = s.EntitySets.Count, items = new object[0],
                        links = new[] { new { rel = "Self", href = s.DetailsUrl }, new { rel = "Catalog", href = s.DetailsUrl } }
                    }),
                    links = new object[0], limit, totalResults = found.Count
                });
                return;
            }
            var service = request.HttpMethod == "GET" && segments.Length == 4 && segments[0] == "services"
                ? Services().FirstOrDefault(s => s.Application == segments[1] && s.Name == segments[2] && s.Version == segments[3])
                : null;
            if (service == null)
            {
                Write(response, 404, "text/plain", "Not found");
                return;
            }
            Json(response, new
            {
                versionText = service.Version,
                location = Address + "odata/" + string.Join("/", new[] { service.Application, service.Name, service.Version }.Select(Uri.EscapeDataString)) + "/",
                service = new
                {
                    name = service.Name, contractType = service.ContractType,
                    links = new[] { new { rel = "DataHubLocation", href = service.DetailsUrl } }
                },
                contracts = new[] { new { type = "Metadata", value = service.Contract, includes = new object[0] } }
            });
        }

        private static void Json(HttpListenerResponse response, object value)
        {
            Write(response, 200, "application/json", new JavaScriptSerializer { MaxJsonLength = int.MaxValue }.Serialize(value));
        }

        private static void Write(HttpListenerResponse response, int status, string contentType, string body)
        {
            var bytes = Encoding.UTF8.GetBytes(body);
            response.StatusCode = status;
            response.ContentType = contentType;
            // Disposing the response closes its connection: so the client is told not to keep it for a next request (ReceiveFailure).
            response.KeepAlive = false;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
