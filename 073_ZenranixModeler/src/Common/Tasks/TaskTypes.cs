using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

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

	/// <summary>
	///     We need to extend the toolbox tab in several ways. This interface should unifiy how a tab is set up so that we don't
	///     have to alter
	///     the toolbox every time we want to add more features. We can do this by having a tab per document type, and insert
	///     things like zoom
	///     level buttons. A task registry (or more aptly context sensitive VM) should transform the generics-based and
	///     unsafed corners in the UI ("task" is not
	///     the right word for any of this..).
	///     The second part is the task registry. This will go in the future. Tasks will not be 'action' buttons, but one of:
	///     - a dropdown with a unique name (optional).
	///     - a textbox that expects unique names (optional) (...)
	///     No icons!
	///     Tasks are associated with errors
	/// </summary>
	public interface ITaskRegistry
	{
		/// <summary>
		///     Gets all tasks in their categories.
		/// </summary>
		IEnumerable<TaskCategory> OrderedCategories { get; }

		/// <summary>
		///     Register a certain category (given a weight, see below).
		///     There exists an ordering on categories and the smallest ones are always taken first.
		///     Most often, this means that we're ordering based on relevance.
		///     Types that are more relevant are listed above types that are less relevant.
		///	
		///     After categories are registered, tasks can be added by using category names
		/// </summary>
		string RegisterCategory(string name, float weight);

		/// <summary>
		/// Query if a certain category has been registered
		/// </summary>
		/// <param name="name">Category to query</param>
		/// <returns>Whether the category has been registered</returns>
		bool HasCategory(string name);

		/// <summary>
		///     Permits the registration of an <see cref="Action" /> on a certain object.
		///     This is not allowed to throw exceptions.
		/// </summary>
		void RegisterAction(string name, Result<Action> actionResult, string categoryName = "", Image image = null, Keys shortcutKeys = Keys.None, bool checkMark = false);

		/// <summary>
		///     Permits the registration of an <see cref="Action" /> on a certain object.
		///     @note whenever no isEnabled value is provided, the caller wants to interpret
		///     a null action as an information UI element. Otherwise, it should be disabled if the action is null.
		/// </summary>
		void RegisterAction(string name, Action action, string categoryName = "", Result? isEnabled = null, Image image = null, Keys shortcutKeys = Keys.None, bool checkMark = false);

		/// <summary>
		///     Register a simple action; this will typically be turned into a button later on. Note that you can
		///     pass null, indicating that the UI will not be enabled.
		/// </summary>
		void RegisterBasicAction(string name, Action action, string categoryName = "", Result? isEnabled = null, bool checkMark = false);

		/// <summary>
		///     Register a "jump to document" action to go to another document.
		/// </summary>
		void RegisterShowAction<T>(IHasContext context, Identifier<T> identifier, string categoryName) where T : class, IIdentifiable;

		/// <summary>
		///     Create a context sensitive menu on the task bar.
		/// </summary>
		TaskRegistry RegisterMenu(string categoryName, string name, Image image = null);

		/// <summary>
		///     Register a 'widget'.
		///     This widget will be placed in a category.
		/// </summary>
		void RegisterTask(string category, Task task);

		/// <summary>
		///     Register a task to open the documentation with context sensitive location based on name.
		///     The categoryName is either the <see cref="CustomizedName" /> of a widget or the friendly name of a document
		///     type, e.g. 'Queries'.
		/// </summary>
		void RegisterHelpPageAction(string caption, string helpPageName);
	}
}
