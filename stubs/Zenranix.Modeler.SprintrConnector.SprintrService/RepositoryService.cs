// Stand-in for the team server's repository service (an outside server that can't be reached from here), which
// the IDE asks for the signed-in user's apps (GET repositories/) and for an app's Git address (POST
// repositories/<id>/temporary-git-url). It answers from the apps the Developer Portal stand-in beside it created:
// their bare repositories in the portal's repositories folder, each holding its user and name. The user is the one
// the bearer token names (the preferred_username of its claims, not checked: the sign-in is itself a stand-in);
// an app's temporary URL is its repository. Run it with the address to serve at and the repositories folder, e.g.
// `Zenranix.Modeler.SprintrConnector.SprintrService.exe http://localhost:8086/repository/ portal-repositories`,
// and point the IDE's setting RepositoryService at that address.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.SprintrConnector.SprintrService
{
    public sealed class RepositoryService : IDisposable
    {
        internal const string UserKey = "portal.user";
        internal const string NameKey = "portal.name";

        private readonly HttpListener listener = new HttpListener();
        private readonly string repositories;

        /// <param name="repositories">The portal stand-in's repositories folder (its setting SprintrRepositories: beside the program unless absolute).</param>
        public RepositoryService(string address, string repositories)
        {
            Address = address.EndsWith("/") ? address : address + "/";
            this.repositories = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, repositories);
            listener.Prefixes.Add(Address);
            listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "RepositoryService" }.Start();
        }

        public string Address { get; }

        public static void Main(string[] args)
        {
            using (new RepositoryService(args.Length > 0 ? args[0] : "http://localhost:8086/repository/", args.Length > 1 ? args[1] : "portal-repositories"))
            {
                Console.WriteLine("Serving; press Enter to stop.");
                Console.ReadLine();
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
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                using (context.Response)
                {
                    // Disposing the response closes its connection: so the client is told not to keep it for a next request (ReceiveFailure).
                    context.Response.KeepAlive = false;
                    try
                    {
                        Answer(context);
                    }
                    catch (Exception e)
                    {
                        Reply(context.Response, 500, new JObject { ["message"] = e.Message });
                    }
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var token = (context.Request.Headers["Authorization"] ?? "").StartsWith("Bearer ") ? context.Request.Headers["Authorization"].Substring(7) : null;
            var user = UserOf(token);
            if (user == null)
            {
                Reply(context.Response, 401, new JObject { ["message"] = "Not signed in." });
                return;
            }
            var path = context.Request.Url.AbsolutePath.Substring(new Uri(Address).AbsolutePath.Length).Trim('/').Split('/');
            var apps = Apps().Where(app => app.User == user).ToList();
            if (context.Request.HttpMethod == "GET" && path.Length == 1 && path[0] == "repositories")
            {
                Reply(context.Response, 200, new JObject
                {
                    ["items"] = new JArray(apps.Select(app => new JObject
                    {
                        ["projectId"] = app.Id, ["type"] = "Git", ["url"] = "", ["isZenranixHosted"] = true, ["projectInfo"] = new JObject { ["name"] = app.Name }
                    }))
                });
                return;
            }
            var held = apps.Where(app => path.Length == 3 && path[0] == "repositories" && path[1] == app.Id && path[2] == "temporary-git-url").ToList();
            if (context.Request.HttpMethod == "POST" && held.Count == 1)
                Reply(context.Response, 200, new JObject
                {
                    ["temporaryUrl"] = new Uri(held[0].Repository).AbsoluteUri, ["credentials"] = new JObject { ["username"] = user, ["password"] = token }
                });
            else
                Reply(context.Response, 404, new JObject { ["message"] = "Not found." });
        }

        // The user a token names: the preferred_username of its claims (the middle part of a JSON web token).
        private static string UserOf(string token)
        {
            var parts = token?.Split('.');
            if (parts == null || parts.Length != 3)
                return null;
            try
            {
                var claims = parts[1].Replace('-', '+').Replace('_', '/');
                claims = claims.PadRight(claims.Length + (4 - claims.Length % 4) % 4, '=');
                return (string)JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(claims)))["preferred_username"];
            }
            catch (Exception)
            {
                return null;
            }
        }

        private IEnumerable<(string Id, string User, string Name, string Repository)> Apps()
        {
            if (!Directory.Exists(repositories))
                yield break;
            foreach (var repository in Directory.GetDirectories(repositories, "*.git"))
                using (var git = new LibGit2Sharp.Repository(repository))
                    yield return (Path.GetFileNameWithoutExtension(repository), git.Config.Get<string>(UserKey)?.Value, git.Config.Get<string>(NameKey)?.Value, repository);
        }

        private static void Reply(HttpListenerResponse response, int status, JObject body)
        {
            var bytes = Encoding.UTF8.GetBytes(body.ToString());
            response.StatusCode = status;
            response.ContentType = "application/json";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
