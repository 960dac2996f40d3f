/*
 * Form part that adds controls to a group and answers BeforeCommit with a bool.
 */
namespace Zenranix.Modeler.Microflows
{
	using UIFramework;

	public interface IFormPart
	{
		void CollectControls(IGroup grp);
		bool BeforeCommit();
	}
}
