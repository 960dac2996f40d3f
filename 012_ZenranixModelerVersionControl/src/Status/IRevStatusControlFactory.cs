/*
 * Declares a factory that creates a revision status control.
 */
namespace Zenranix.Modeler.VersionControl.Status
{
	public interface IRevStatusControlFactory
	{
		IRevStatusControl Create();
	}
}
