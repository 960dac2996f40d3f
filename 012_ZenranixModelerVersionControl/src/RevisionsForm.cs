/*
 * A revisions form titled "Changes" for a fixed start and end revision. It fills the inherited
 * start and end fields, and renames the cancel button "Close". Show clears the inherited
 * pageSizeOption to Option.None each time before the base form is shown.
 */
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Sprintr;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
	class RevisionsForm : BaseRevisionsForm
	{
		public override string Title
		{
			get { return "Changes"; }
		}

		public RevisionsForm(IRemoteRepository repository, IRevLine branch, Revision start, Revision end, bool isSprintrProject)
			: base(repository, branch, isSprintrProject)
		{
			this.start = start;
			this.end = end;
		}

		public override string CancelButtonCaption
		{
			get { return "Close"; }
		}

		protected override string RetrieveItemsMessage
		{
			get { return "Retrieving changes..."; }
		}

		public override bool Show()
		{
			pageSizeOption = Option.None;
			return base.Show();
		}
	}
}
