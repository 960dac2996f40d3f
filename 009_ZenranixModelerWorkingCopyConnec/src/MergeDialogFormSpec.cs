/*
 * Builds a sync-with-Web-Modeler dialog whose buttons depend on the dialog type: Error gets Close,
 * Information gets Sync and Cancel. The message area shows the warning only for Error, then fixed
 * explanatory text and three numbered steps, each laid out as a small table. ShowDialog turns the
 * clicked button label into a bool that is true only when the Information dialog's Sync button was
 * pressed.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.WorkingCopyConnector {
	internal class MergeDialogFormSpec : DialogFormSpec {
		readonly string warning;
		const string SYNC = "Sync";

		public MergeDialogFormSpec(DialogType dialogType, string warning = "") : base(dialogType, "") {
			this.warning = warning;

			if (DialogType == DialogType.Error) {
				AddCustomButton("Close");
			}
			if (DialogType == DialogType.Information) {
				AddCustomButton(SYNC);
				AddCustomButton("Cancel");
			}
		}

		public override string Title {
			get {
				return "Sync with Web Modeler";
			}
		}

		public override bool AllowHorizontalResize { get { return false; } }

		protected override void CollectMessageControls(IGroup grp) {
			if (DialogType == DialogType.Error) {
				grp.AddPanel().AddLabel(warning);
			}

			grp.AddLabel("All the changes made to this project with the Web Modeler will be merged into the current version and committed to the Team Server. " +
									 "During this process, the Web Modeler will be locked to prevent additional changes. " +
									 "The merge will follow these steps:");

			AddListItem(grp, "1.", "The merge is automatic (unless there are conflicts, which should be resolved manually).");
			AddListItem(grp, "2.", "Click \"Finish sync with Web Modeler\" to complete the process. To abort, click \"Cancel sync/Unlock Web Modeler\".");
			AddListItem(grp, "3.", "The Web Modeler project is updated and the lock is removed.");
		}

		public bool ShowDialog() {
			string result = base.ShowDialog();
			if (DialogType == DialogType.Error) {
				return false;
			}
			// The result is matched against the same SYNC constant used to add the button, so the
			// label and this check cannot drift apart.
			return result == SYNC;
		}

		static void AddListItem(IGroup grp, string bullet, string contents) {
			var tbl = grp.AddTable().Margin(6);
			tbl.AddColumn(20, true).AddLabel(bullet);
			// This column holds no label, so it only spaces the bullet from the text.
			tbl.AddColumn(6, true);
			tbl.AddColumn(1, false).AddLabel(contents);
		}
	}
}
