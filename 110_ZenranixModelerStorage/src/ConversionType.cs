/*
 * Tells whether a converter stores its value as a string or as binary.
 */
namespace Zenranix.Modeler.Storage
{
	public enum ConversionType
	{
		String,
		Binary
	}
}
