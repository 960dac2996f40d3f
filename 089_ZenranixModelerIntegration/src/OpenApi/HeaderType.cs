/*
 * OpenAPI header types; Array is 4 here but 5 in ParameterType.
 */
namespace Zenranix.Modeler.Integration.OpenApi
{
	public enum HeaderType
	{
		String,
		Number,
		Integer,
		Boolean,
		Array
	}
}
