/*
 * Builds an HTTP Authorization header for a REST call from its authentication scheme. From only
 * handles basic authentication whose username and password are both constant references, and
 * returns None in every other case. Each constant is resolved through its container. Its text is
 * then taken from the active configuration's value, read through the secret manager, or else from
 * the constant's own default.
 */
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Settings;
using System.Linq;

namespace Zenranix.Modeler.Integration
{
    public static class AuthenticationHeaderGenerator
    {
        private const string AUTHORIZATION_HEADER = "Authorization";

        /// <summary>
        /// The result is a (header name, header value) pair wrapped in an Option, so callers add a
        /// header only when one was produced.
        /// </summary>
        public static Option<(string, string)> From(AuthenticationScheme authentication, IConfiguration configuration, ISecretManager secretManager)
        {
            // All three pattern checks must pass. A basic scheme whose username or password is
            // some other kind of Value yields no header.
            if (authentication is BasicAuthenticationScheme basicAuthenticationScheme &&
                basicAuthenticationScheme.Username is ConstantValue usernameConstantValue &&
                basicAuthenticationScheme.Password is ConstantValue passwordConstantValue)
            {
                var username = GetConstantValue(usernameConstantValue, configuration, secretManager);
                var password = GetConstantValue(passwordConstantValue, configuration, secretManager);

                // Builds the Basic scheme value as "username:password" in Base64 (UTF-8 bytes); for
                // example, user "a" and password "b" gives "Basic " plus the encoding of "a:b".
                return (Option<(string, string)>)(AUTHORIZATION_HEADER, "Basic " + System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes($"{username}:{password}")));
            }
            // Reached for non-basic schemes as well as for basic schemes with non-constant values.
            return Option.None;
        }

        /// <summary>
        /// Returns the configuration override if one exists, otherwise the constant's default
        /// value. When the identifier does not resolve, the result is null, and the header then
        /// carries an empty part on that side of the colon.
        /// </summary>
        private static string GetConstantValue(ConstantValue constantValue, IConfiguration configuration, ISecretManager secretManager)
        {
            // Resolution is relative to the value's container, which the BasicAuthenticationScheme
            // setters set to the scheme itself.
            var constant = constantValue.ValueId.Resolve(constantValue.Container);

            // Takes only the first configuration entry whose ConstantId equals the constant's
            // identifier, so any later duplicates are ignored.
            static Option<Settings.ConstantValue> GetConfigurationValue(IConfiguration configuration, IConstant constant)
            {
                return configuration.ConstantValues.Where(value => value.ConstantId.Equals(constant?.Identifier)).FirstOrNone();
            }

            // The default is only read when no configuration entry matched, because ValueOrElse
            // takes a delegate.
            return GetConfigurationValue(configuration, constant)
                .Select(c => c.GetStringValue(secretManager))
                .ValueOrElse(() => constant?.DefaultValue);
        }
    }
}
