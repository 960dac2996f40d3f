// Stand-in for the sign-in (OpenID Connect) server, a plain one that signs a user in: it serves its configuration (where to
// authorize, where to get tokens, where its key is); its authorize page is a form asking for a user name, which sends the
// browser on to the redirect_uri it was given with a code of its own and the request's state; its token endpoint answers
// that code once (and later the refresh token it issued with it) with an access token and an ID token for that user, signed
// with a key of its own that its jwks gives. A code it did not issue, one used before, one whose PKCE verifier does not match
// and a refresh token it did not issue are refused (invalid_grant). Run it with the address to serve at, e.g.
// http://localhost:8123/, and point the IDE's setting MxId3 at it.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Jose;

namespace SignInServer
{
    public sealed class SignInServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Thread thread;
        private readonly RSACryptoServiceProvider key = new RSACryptoServiceProvider(2048);
        private readonly string keyId = Guid.NewGuid().ToString("N");
        // The codes issued and not yet used: their user, client and PKCE challenge; the refresh tokens issued: their user and
        // client. Only the thread that serves the requests uses them.
        private readonly Dictionary<string, (string User, string ClientId, string Challenge)> codes = new Dictionary<string, (string, string, string)>();
        private readonly Dictionary<string, (string User, string ClientId)> refreshTokens = new Dictionary<string, (string, string)>();

        public SignInServer(string address)
        {
            Address = address.EndsWith("/") ? address : address + "/";
            listener.Prefixes.Add(Address);
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true, Name = "SignInServer" };
            thread.Start();
        }

        public string Address { get; }

        public static void Main(string[] args)
        {
            using (new SignInServer(args.Length > 0 ? args[0] : "http://localhost:8123/"))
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
                catch (HttpListenerException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                var request = context.Request;
                var path = request.Url.AbsolutePath.TrimEnd('/');
                using (context.Response)
                {
                    // Disposing the response closes its connection: so the client is told not to keep it for a next request (ReceiveFailure).
                    context.Response.KeepAlive = false;
                    if (path.EndsWith("/.well-known/openid-configuration"))
                        Answer(context.Response, 200, "application/json", JWT.DefaultSettings.JsonMapper.Serialize(new Dictionary<string, object>
                        {
                            ["issuer"] = Address, ["authorization_endpoint"] = Address + "authorize", ["token_endpoint"] = Address + "token",
                            ["jwks_uri"] = Address + "jwks", ["response_types_supported"] = new[] { "code" }
                        }));
                    else if (path.EndsWith("/authorize") && request.HttpMethod == "POST")
                        SignIn(context.Response, Form(request));
                    else if (path.EndsWith("/authorize"))
                        Answer(context.Response, 200, "text/html", SignInForm(request.QueryString));
                    else if (path.EndsWith("/token") && request.HttpMethod == "POST")
                        Tokens(context.Response, Form(request));
                    else if (path.EndsWith("/jwks"))
                    {
                        var parameters = key.ExportParameters(false);
                        Answer(context.Response, 200, "application/json", JWT.DefaultSettings.JsonMapper.Serialize(new Dictionary<string, object>
                        {
                            ["keys"] = new[] { new Dictionary<string, object> { ["kty"] = "RSA", ["use"] = "sig", ["alg"] = "RS256", ["kid"] = keyId,
                                ["n"] = Base64Url.Encode(parameters.Modulus), ["e"] = Base64Url.Encode(parameters.Exponent) } }
                        }));
                    }
                    else
                        Answer(context.Response, 404, "text/plain", "Not found");
                }
            }
        }

        // The authorize page: a form asking for the user name, which posts it back here with the request's redirect_uri,
        // state, client and PKCE challenge.
        private static string SignInForm(NameValueCollection query)
        {
            var hidden = new StringBuilder();
            foreach (var name in new[] { "redirect_uri", "state", "client_id", "code_challenge" })
                hidden.Append($"<input type=\"hidden\" name=\"{name}\" value=\"{WebUtility.HtmlEncode(query[name] ?? "")}\">");
            return "<html><body><h1>Sign in</h1><form method=\"post\" action=\"authorize\">" + hidden +
                "<label>User name <input type=\"text\" name=\"username\" required></label> <input type=\"submit\" value=\"Sign in\"></form></body></html>";
        }

        // The form sent: a code for the user, and the browser sent on to the redirect_uri with it and the state.
        private void SignIn(HttpListenerResponse response, NameValueCollection form)
        {
            if (string.IsNullOrWhiteSpace(form["username"]) || string.IsNullOrEmpty(form["redirect_uri"]))
            {
                Answer(response, 400, "text/plain", "A user name is needed.");
                return;
            }
            var code = NewSecret();
            codes[code] = (form["username"].Trim(), form["client_id"], form["code_challenge"]);
            response.Redirect(form["redirect_uri"] + (form["redirect_uri"].Contains("?") ? "&" : "?") +
                "code=" + Uri.EscapeDataString(code) + "&state=" + Uri.EscapeDataString(form["state"] ?? ""));
        }

        private void Tokens(HttpListenerResponse response, NameValueCollection form)
        {
            (string User, string ClientId)? grant = null;
            string refreshToken = null;
            if (form["grant_type"] == "authorization_code")
            {
                // A code is used once: taken out whether or not its verifier matches.
                if (form["code"] != null && codes.TryGetValue(form["code"], out var issued))
                {
                    codes.Remove(form["code"]);
                    if (issued.Challenge == Challenge(form["code_verifier"]))
                    {
                        grant = (issued.User, issued.ClientId);
                        refreshTokens[refreshToken = NewSecret()] = grant.Value;
                    }
                }
            }
            else if (form["grant_type"] == "refresh_token")
            {
                if (form["refresh_token"] != null && refreshTokens.TryGetValue(form["refresh_token"], out var issued))
                    grant = issued;
            }
            if (grant == null)
            {
                Answer(response, 400, "application/json", JWT.DefaultSettings.JsonMapper.Serialize(new Dictionary<string, object>
                    { ["error"] = "invalid_grant", ["error_description"] = "The code or refresh token is not one this server issued, or was used before." }));
                return;
            }
            var tokens = new Dictionary<string, object>
            {
                ["token_type"] = "Bearer", ["expires_in"] = 3600,
                ["access_token"] = Token(grant.Value.User, grant.Value.ClientId), ["id_token"] = Token(grant.Value.User, grant.Value.ClientId)
            };
            if (refreshToken != null)
                tokens["refresh_token"] = refreshToken;
            Answer(response, 200, "application/json", JWT.DefaultSettings.JsonMapper.Serialize(tokens));
        }

        // A token for the user, signed with this server's key: its claims name the user and give the user's profile.
        private string Token(string user, string clientId)
        {
            var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            var claims = new Dictionary<string, object>
            {
                ["iss"] = Address, ["sub"] = user, ["aud"] = clientId ?? "", ["iat"] = now, ["exp"] = now + 3600, ["preferred_username"] = user,
                ["mx:user:profile:v1"] = new Dictionary<string, object> { ["display_name"] = user, ["user_name"] = user, ["email"] = user }
            };
            return JWT.Encode(claims, key, JwsAlgorithm.RS256, new Dictionary<string, object> { ["kid"] = keyId });
        }

        private static string Challenge(string verifier)
        {
            using (var sha256 = SHA256.Create())
                return verifier == null ? null : Base64Url.Encode(sha256.ComputeHash(Encoding.ASCII.GetBytes(verifier)));
        }

        private static string NewSecret()
        {
            var bytes = new byte[32];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(bytes);
            return Base64Url.Encode(bytes);
        }

        // The fields of a form sent (not through System.Web: under Mono, its configuration takes the domain's appSettings over).
        private static NameValueCollection Form(HttpListenerRequest request)
        {
            var form = new NameValueCollection();
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                foreach (var field in reader.ReadToEnd().Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var parts = field.Split(new[] { '=' }, 2);
                    form[WebUtility.UrlDecode(parts[0])] = WebUtility.UrlDecode(parts.Length > 1 ? parts[1] : "");
                }
            return form;
        }

        private static void Answer(HttpListenerResponse response, int status, string contentType, string body)
        {
            var bytes = Encoding.UTF8.GetBytes(body);
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
