/*
 * The mode of the demo user dialog: adding or editing.
 */
namespace Zenranix.Modeler.Core.View.Projects.Security
{
	internal enum DemoUserDialogMode
	{
		Add,

		Edit
	}
}
