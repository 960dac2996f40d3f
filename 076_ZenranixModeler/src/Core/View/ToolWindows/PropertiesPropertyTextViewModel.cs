/*
 * Backs a text-box property with an optional maximum length taken from its text box view state.
 * Edits are not committed on each change, because commitOnValueChanged is false. FocusAsync lets
 * code off the GUI thread ask the view to focus the box through the RequestFocus event.
 */
using System;
using System.Threading.Tasks;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Properties;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	internal class PropertiesPropertyTextViewModel : PropertiesPropertyViewModel<string>
	{
		private readonly IGuiThreadExecutor guiThreadExecutor;

		public event Action RequestFocus;

		public int? MaxLength { get; private set; }

		public PropertiesPropertyTextViewModel(IPropertyContext propertyContext, IGuiThreadExecutor guiThreadExecutor) :
			base(propertyContext, commitOnValueChanged: false)
		{
			if (!(propertyContext.PropertyInfo.ViewState is TextBoxPropertyViewState viewState))
			{
				throw new InvalidOperationException();
			}

			this.guiThreadExecutor = guiThreadExecutor;

			this.MaxLength = viewState.MaxLength;
		}

		public Task FocusAsync()
		{
			// Passes the RequestFocus handlers to the GUI thread executor rather than invoking
			// them on the calling thread, and returns the executor's task.
			return guiThreadExecutor.ExecuteAsyncAsTask(RequestFocus, false);
		}
	}
}
