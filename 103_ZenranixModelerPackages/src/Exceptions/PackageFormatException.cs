/*
 * Plain exception type that carries only a message string.
 */
namespace Zenranix.Modeler.Packages.Exceptions;

public class PackageFormatException : Exception
{
	public PackageFormatException(string message)
		: base(message)
	{
	}
}
