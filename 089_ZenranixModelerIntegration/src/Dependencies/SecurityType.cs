/*
 * Dependency security options; None is value 0, so default(SecurityType) gives None.
 */
namespace Zenranix.Modeler.Integration.Dependencies
{
	public enum SecurityType
	{
		None,
		Basic,
		Session,
		Custom
	}
}
