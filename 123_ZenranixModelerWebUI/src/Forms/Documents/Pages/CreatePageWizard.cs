/*
 * Asks for a layout and a name for a new page, and remembers the chosen layout in the
 * project-specific plugin settings. The constructor registers this object as its own form and
 * preselects the layout last stored under the setting key, resolved against the context.
 * CollectControls builds a "General" group with a layout selector, a text box showing the chosen
 * layout's name, optional caller-supplied controls and a focused name box. OnFinish refuses to
 * finish without a layout or when the caller's checkName rejects the name. Only after both checks
 * pass does it store the layout's identifier, so the next wizard starts with it. Callers read
 * Layout and Name afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Wizards;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.SelectorForms;
using Zenranix.Modeler.Utility;
using Aga.Controls.Tree;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Pages
{
	internal sealed class CreatePageWizard : WizardFormSpec, IFinalWizardForm
	{
		private const string LAYOUT_SETTING_KEY = "WebUI.CreatePageWizard.Layout";
		private readonly IHasContext context;
		private ILayout layout;
		private string name;
		private readonly Func<string, bool> checkName;
		private readonly Action<IGroup> collectExtraControls;

		public CreatePageWizard(IHasContext context, string name, Func<string, bool> checkName, Action<IGroup> collectExtraControls)
		{
			this.context = context;
			this.name = name;
			this.checkName = checkName;
			this.collectExtraControls = collectExtraControls;

			SetForm(this);
			// The resolved layout can be null, and OnFinish then blocks finishing until one is
			// selected.
			layout = InitialLayoutId.ApplyResolve(context);
		}

		private static LayoutIdentifier InitialLayoutId {
			get {
				string value = ModelerGui.Instance.GetProjectSpecificPluginSettings().GetOrDefault(LAYOUT_SETTING_KEY, "");
				return NamedDocumentIdentifier<LayoutIdentifier, Layout>.FromString(value);
			}
			set {
				// Concatenating with "" gives the identifier's string form, which the getter
				// parses back with FromString.
				ModelerGui.Instance.GetProjectSpecificPluginSettings()[LAYOUT_SETTING_KEY] = "" + value;
			}
		}

		public ILayout Layout {
			get { return layout; }
		}

		public string Name {
			get { return name; }
		}

		string IWizardForm.Title {
			get {
				return "Create Page";
			}
		}

		public void Activated() {
		}

		public void CollectControls(IGroup grp, WizardFormSpec controller) {
			GroupBoxSpec c1 = grp.AddGroupBox("General");

			IEnumerable<Layouts.Layout> layouts = context.GetProject().GetAllStorageObjects<Layouts.Layout>().OrderBy(l => l.Name);
			// The selector's callback is the only code that changes layout after construction. The
			// layout text box below reads the field lazily, so it follows the selection.
			c1.AddSelectorControl<ILayout>(controller.MainForm, layouts, layout, delegate(ILayout l) { layout = l; });

			c1.AddTextBox("Layout").Get(() => layout.Apply(l => l.Name, "(none)"));

			if (collectExtraControls != null) {
				collectExtraControls(grp);
			}

			c1.AddTextBox("Name").Get(() => name).Set(v => name = v).Focused(true);
		}

		public bool OnFinish() {
			if (layout == null) {
				Dialogs.Info("Please select a layout for the new page.");
				return false;
			}
			// The wizard shows no message of its own when checkName fails, unlike the
			// missing-layout case.
			if (!checkName(name)) {
				return false;
			}

			// Save the layout setting when the page can actually be created using the given name
			InitialLayoutId = layout.Identifier;

			return true;
		}
	}
}
