/*
 * Standard REST operation kinds; GetAll is value 0, the default.
 */
namespace Zenranix.Modeler.Integration
{
	public enum RestOperationStandardMethod
	{
		GetAll,
		GetByKey,
		Delete,
		Post,
		Patch
	}
}
