
/*
 * Maps a REST operation parameter kind to its OpenAPI location. Path, Body and Header keep their
 * names, and Form becomes FormData.
 */
namespace Zenranix.Modeler.Integration.OpenApi
{
	public static class RestOperationParameterTypeExtensions
	{
		public static ParameterLocation GenerateParameterLocation(this RestOperationParameterType restOperationParameterType)
		{
			// Any value not listed, including an undefined enum value, falls back to Query.
			return restOperationParameterType switch
			{
				RestOperationParameterType.Path => ParameterLocation.Path, 
				RestOperationParameterType.Body => ParameterLocation.Body, 
				RestOperationParameterType.Header => ParameterLocation.Header, 
				RestOperationParameterType.Form => ParameterLocation.FormData, 
				_ => ParameterLocation.Query, 
			};
		}
	}
}
