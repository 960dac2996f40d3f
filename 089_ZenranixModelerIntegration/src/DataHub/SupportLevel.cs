/*
 * Three-level support grade: full, partial or none, in that order.
 */
namespace Zenranix.Modeler.Integration.DataHub
{
	public enum SupportLevel
	{
		Full, 
		Partial,
		None
	}
}
