using System.Collections.Generic;
using Microsoft.OpenApi.Models;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    /// <summary>
    /// Respective to the GUI and associated metamodel definitions, this class maps security settings to
    /// OpenAPI version 3.0 security scheme and security requirements.
    /// For the security scheme, API Key and OAuth2 are NOT supported for security reasons (see metamodel comments).
    /// For security requirements, global document level requirements are generated.
    /// </summary>
    internal static class OpenApiSecurityBuilder
    {
        /// <summary>
        /// The id links the scheme registered in SecuritySchemes to the reference in
        /// SecurityRequirements, so both must use this same constant.
        /// </summary>
        private const string BasicSecuritySchemeId = "basicAuth";

        /// <summary>
        /// Returns an empty dictionary when basic authentication is not in effect, so callers get
        /// no scheme rather than null.
        /// </summary>
        internal static IDictionary<string, OpenApiSecurityScheme> SecuritySchemes(this PublishedODataService service)
        {
            var securitySchemes = new Dictionary<string, OpenApiSecurityScheme>();

            if (service.BasicSecurityEnabled())
            {
                var basicAuthScheme = new OpenApiSecurityScheme
                {
                    Type = SecuritySchemeType.Http,
                    Scheme = "basic"
                };

                securitySchemes.Add(BasicSecuritySchemeId, basicAuthScheme);
            }

            return securitySchemes;
        }

        internal static IEnumerable<OpenApiSecurityRequirement> SecurityRequirements(
            this PublishedODataService service)
        {
            // Must use the same condition as SecuritySchemes; a requirement without a matching
            // scheme would reference an undefined id.
            if (service.BasicSecurityEnabled())
            {
                var basicAuthScheme = new OpenApiSecurityScheme
                {
                    Reference = new OpenApiReference
                    {
                        Type = ReferenceType.SecurityScheme,
                        Id = BasicSecuritySchemeId
                    }
                };

                // Basic HTTP authentication has no scopes, so the scope list is empty.
                yield return new OpenApiSecurityRequirement
                {
                    { basicAuthScheme, new List<string>() }
                };
            }
        }

        private static bool BasicSecurityEnabled(this PublishedODataService service)
        {
            // Basic authentication only counts when project security is not Off, even if Basic is
            // listed among the authentication types.
            return service.GetProject().Security.SecurityLevel != Zenranix.Modeler.Projects.Security
                .SecurityLevel.CheckNothing && service.AuthenticationTypes.Contains(RestAuthenticationType.Basic);
        }
    }
}
