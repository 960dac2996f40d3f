/*
 * Describes a clickable label: builds a WinForms LinkLabel that runs the click action and then
 * rebuilds the owning control, with an optional hover-only underline and one text color for every
 * link state.
 */
using Zenranix.Modeler.Utility;
using System.Windows.Forms;

namespace Zenranix.Modeler.UIFramework.Specs {
	public class LinkLabelSpec : LabelSpecBase<LinkLabelSpec> {
		private readonly System.Action onClick;
		private bool hideUnderline;

		public LinkLabelSpec(string text, System.Action onClick, int topPadding) : base(text, topPadding) {
			this.onClick = onClick;
		}

		/// <summary>
		/// Also compares the click delegate and underline flag, so specs differing only in action
		/// or underline are not treated as equivalent.
		/// </summary>
		internal override bool IsEquivalentTo(LinkLabelSpec other)
			=> base.IsEquivalentTo(other) && FuncUtil.CompareDelegates(onClick, other.onClick) && other.hideUnderline == hideUnderline;

		protected override System.Windows.Forms.Control CreateInnerControl(UIFrameworkControl uiFrameworkControl) {
			var ll = new System.Windows.Forms.LinkLabel();
			ll.LinkClicked += (sender, args) => {
				onClick();
				// Runs after the action, so changes it made appear.
				uiFrameworkControl.RebuildContents();
			};
			// Read only at creation; UpdateInnerControl refreshes text alone.
			if (hideUnderline) {
				ll.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			}

			SetLabelProperties(ll);

			if (textColor != null) {
				// All four states share the color, so clicking or visiting never recolors it.
				ll.DisabledLinkColor = ll.VisitedLinkColor = ll.ActiveLinkColor = ll.LinkColor = textColor.Value;
			}
			return ll;
		}

		protected override void UpdateInnerControl(Control innerControl) {
			var lb = (System.Windows.Forms.LinkLabel)innerControl;
			UpdateLabelText(lb);
		}

		public LinkLabelSpec HideUnderline(bool hide) {
			this.hideUnderline = hide;
			return this;
		}
	}
}
