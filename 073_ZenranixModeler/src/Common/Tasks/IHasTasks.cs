using System.Drawing;

namespace Zenranix.Modeler.Common.Tasks
{
	/// <summary>
	///     An object that registers context sensitive tasks for a certain location in an editor.
	/// </summary>
	public interface IHasTasks
	{
		/// <summary>
		///     Register the tasks of this object in the given registry.
		/// </summary>
		void RegisterTasks(TaskRegistry registry, ITabbedEditor tabbedEditor, Point location);
	}
}
