/*
 * OpenAPI security scheme kinds; Basic is value 0, the default.
 */
namespace Zenranix.Modeler.Integration.OpenApi
{
	public enum SecuritySchemeType
	{
		Basic,
		ApiKey,
		Oauth2
	}
}
