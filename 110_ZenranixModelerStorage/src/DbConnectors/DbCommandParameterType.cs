/*
 * Optional type hints for a database command parameter.
 */
namespace Zenranix.Modeler.Storage.DbConnectors
{
	public enum DbCommandParameterType
	{
		Integer,
		Real,
		Text,
		Blob
	}
}
