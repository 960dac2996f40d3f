/*
 * Verifies an id token's RSA signature against the provider's published keys and returns the
 * token's decoded JSON payload. Decode chains the steps as Results. It reads the kid header,
 * fetches the JWK set from the context's JwksUri and picks the key with the matching kid. It then
 * builds an RSA public key from that key's modulus and exponent, decodes the token with it and
 * requires a preferred_username claim. The first failing step ends the chain: its message, or a
 * generic one, goes into the context's ErrorMessage and is logged, and the caller gets null.
 */
using System.Security;
using System.Security.Cryptography;

using Jose;
using Zenranix.Modeler.Rest;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Newtonsoft.Json.Linq;
using RestSharp;

namespace Zenranix.Modeler.UserManagement
{
    [Service]
    internal class IdTokenDecoder : IIdTokenDecoder
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private readonly IRestClientFactory restClientFactory;

        public IdTokenDecoder(IRestClientFactory restClientFactory)
        {
            this.restClientFactory = restClientFactory;
        }

        public SecureString Decode(SecureString idToken, ISsoContext ssoContext)
        {
            var result = Result.CatchExceptions(() =>
            {
                var getJwkFromToken = GetJwkFromToken(idToken, ssoContext);

                return getJwkFromToken
                    .Then(jwk => DecodeJwt(idToken, CreateCryptoServiceProvider(jwk)))
                    .Then(VerifyPreferredUserName);
            });

            if (result.Failed)
            {
                // Falls back to a generic message when the failure carries no localized text.
                ssoContext.ErrorMessage = result.ErrorMessage.LocalizedValue ?? "Could not verify id token.";
                LoggerUtil.ErrorException(logger, ssoContext.ErrorMessage, result.Exception);
            }

            return !result.Successful ? null : result.Value;
        }

        /// <summary>
        /// The kid is read first, so a token without one fails before any network request is made.
        /// </summary>
        private Result<Jwk> GetJwkFromToken(SecureString token, ISsoContext ssoContext)
        {
            return GetKidHeader(token)
                .Then(kidHeader =>
                {
                    return RequestJwkSet(ssoContext)
                        .Then(jwkSet => GetKeyWithKidHeader(jwkSet.Keys, kidHeader));
                });
        }

        private static Result<string> GetKidHeader(SecureString token)
        {
            // Reads only the token's header, without checking the signature. A missing kid leaves
            // header null.
            JWT.Headers(token.ToUnsecuredString()).TryGetValue("kid", out var header);
            var kidHeader = header?.ToString();
            if (kidHeader == null)
            {
                return Result.Failure<string>("Id token does not contain kid header");
            }

            return Result.Success(kidHeader);
        }

        private static Result<Jwk> GetKeyWithKidHeader(System.Collections.Generic.List<Jwk> keys, string kidHeader)
        {
            // The match is exact and case-sensitive. If several keys share a kid, the first one in
            // the set wins.
            Jwk jwk = keys.Find(k => string.Equals(kidHeader, k.Kid));
            if (jwk == null)
            {
                return Result.Failure<Jwk>($"JWK header does not contain key {kidHeader}.");
            }

            return Result.Success(jwk);
        }

        private Result<JwkSet> RequestJwkSet(ISsoContext ssoContext)
        {
            var jwkClient = restClientFactory.Create(ssoContext.OpenIdConfig.JwksUri, ssoContext.UserAgent);
            var jwkRequest = new RestRequest(Method.GET);
            var jwkResponse = jwkClient.Execute<JwkSet>(jwkRequest);

            // A status other than Completed is only logged here. Whether the step fails is decided
            // below, by whether Data was deserialized.
            if (jwkResponse.ResponseStatus != ResponseStatus.Completed)
            {
                var message = $"Jwk request failed. Status code: {jwkResponse.ResponseStatus}. Error message: {jwkResponse.ErrorMessage}";
                LoggerUtil.Error(logger, message);
            }

            var jwkSet = jwkResponse.Data;
            if (jwkSet == null)
            {
                return Result.Failure<JwkSet>($"Getting JWK Set failed. {jwkResponse.GetErrorMessage()}");
            }

            return Result.Success(jwkSet);
        }

        /// <summary>
        /// Only the public modulus and exponent are imported, which is enough to verify a
        /// signature. JWK values are base64url without padding, hence Base64Url.Decode.
        /// </summary>
        private static RSACryptoServiceProvider CreateCryptoServiceProvider(Jwk jwk)
        {
            var cryptoServiceProvider = new RSACryptoServiceProvider();
            cryptoServiceProvider.ImportParameters(new RSAParameters
            {
                Modulus = Base64Url.Decode(jwk.N),
                Exponent = Base64Url.Decode(jwk.E)
            });

            return cryptoServiceProvider;
        }

        private static Result<SecureString> DecodeJwt(SecureString token, RSACryptoServiceProvider cryptoServiceProvider)
        {
            // Decoding with the RSA key checks the signature and yields the payload JSON.
            var json = JWT.Decode(token.ToUnsecuredString(), cryptoServiceProvider);
            if (!string.IsNullOrEmpty(json))
            {
                return Result.Success(json.ToSecureString());
            }

            return Result.Failure<SecureString>("JWT payload is empty.");
        }

        /// <summary>
        /// Parses the payload and requires a non-empty preferred_username. The payload is returned
        /// unchanged, so callers store it as the id token.
        /// </summary>
        private static Result<SecureString> VerifyPreferredUserName(SecureString decodedToken)
        {
            var decodedJson = JObject.Parse(decodedToken.ToUnsecuredString());

            var preferredUserName = decodedJson.GetValue("preferred_username")?.Value<string>();

            if (string.IsNullOrEmpty(preferredUserName))
            {
                return Result.Failure<SecureString>("Invalid IdToken. Does not contain 'preferred_username'");
            }

            return Result.Success(decodedToken);
        }
    }
}
