/*
 * Where a REST operation parameter comes from; Path is value 0.
 */
namespace Zenranix.Modeler.Integration
{
	public enum RestOperationParameterType
	{
		Path,
		Query,
		Body,
		Header,
		Form,
		Cookie
	}
}
