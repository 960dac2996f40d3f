/*
 * Exposes the root context's properties to the project-context grid. It raises a Properties change
 * whenever the root context reports any change, and removes the subscription made in the
 * constructor on disposal.
 */
using Zenranix.Modeler.Core.State;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	using System.Collections.Generic;
	using System.Linq;

	internal class ProjectContentViewModel : ToolWindowContentViewModelBase
	{
		private readonly IRootContext rootContext;

		public ProjectContentViewModel(IRootContext rootContext)
		{
			this.rootContext = rootContext;
			this.rootContext.PropertyChanged += this.RootRootPropertyChanged;
		}

		public IEnumerable<ProjectContextProperty> Properties
		{
			// Each read builds a new list from the current root context.
			get { return this.rootContext.GetProperties().ToList(); }
		}

		private void RootRootPropertyChanged(PropertySelector obj)
		{
			this.OnPropertyChanged(nameof(this.Properties));
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (disposing)
			{
				this.rootContext.PropertyChanged -= this.RootRootPropertyChanged;
			}
		}
	}
}
