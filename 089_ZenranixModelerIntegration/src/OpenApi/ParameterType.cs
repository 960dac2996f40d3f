/*
 * OpenAPI parameter types, including Object and File beyond HeaderType's set.
 */
namespace Zenranix.Modeler.Integration.OpenApi
{
	public enum ParameterType
	{
		String,
		Number,
		Integer,
		Boolean,
		Object,
		Array,
		File
	}
}
