/*
 * Where an OpenAPI parameter is sent; Query is value 0, the default.
 */
namespace Zenranix.Modeler.Integration.OpenApi
{
	public enum ParameterLocation
	{
		Query,
		Header,
		Path,
		FormData,
		Body
	}
}
