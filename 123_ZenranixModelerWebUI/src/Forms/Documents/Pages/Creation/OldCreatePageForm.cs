/*
 * Builds the dialog for creating a page, in which the user picks one of the project's layouts and
 * types a name. The constructor reads the layout chosen last time from project-specific plugin
 * settings. That layout is written back only when OK passes both checks, so a cancelled or
 * rejected attempt leaves the remembered layout as it was. Callers supply the name check and may
 * add their own controls, then read Layout and Name once the dialog is done.
 */
using System;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.Common;
using System.Linq;
using Zenranix.Modeler.WebUI.SelectorForms;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Pages.Creation
{
  internal sealed class OldCreatePageForm : DefaultFormSpec
  {
    private readonly Action<IGroup> collectExtraControls;
    private readonly Func<string, bool> checkName;
    private readonly IHasContext context;

    private ILayout layout;
    public ILayout Layout { get { return layout; } }

    private string name;
    public string Name { get { return name; } }

    public override string Title
    {
      get { return "Create Page"; }
    }

    public OldCreatePageForm(IHasContext context, string name, Func<string, bool> checkName, Action<IGroup> collectExtraControls)
    {
      this.context = context;
      this.name = name;
      this.checkName = checkName;
      this.collectExtraControls = collectExtraControls;

      var lastSettings = ModelerGui.Instance.GetProjectSpecificPluginSettings();

      // Resolves the remembered layout identifier against the context. If the settings key is
      // missing, the given default string is parsed instead.
      layout = IdentifierUtil.ApplyResolve(NamedDocumentIdentifier<LayoutIdentifier, Layout>.FromString(lastSettings.GetOrDefault("WebUI.CreatePageWizard.Layout", "")), context);
    }

    public override void CollectControls(IGroup grp, IUIFrameworkForm form)
    {
      GroupBoxSpec grpb = grp.AddGroupBox("General");
      var layouts = context.GetProject().GetDocuments<Layout>(false, false).OrderBy(l => l.Name);
      
      // The first callback only records the selected layout; the second also records it and
      // commits the form.
      grpb.AddPreviewSelector(form, layouts, layout, l => { layout = l; }, l => 
      { 
        layout = l;
        form.Commit();
      });
      grpb.AddTextBox("Layout", null).Get(() => layout.Apply(l => l.Name, "(none)"));
      
      // Extra controls go into the outer group, after the General group box and before the Name
      // box.
      if (collectExtraControls != null)
        collectExtraControls(grp);

      grpb.AddTextBox("Name", null).Get(() => name).Set(v => { name = v; }).Focused(true);
    }

    public override bool OnOKPressed()
    {
      if (layout == null)
      {
        Dialogs.Info("Please select a layout for the new page.");
        return false;
      }

      // No message is shown here when the name is rejected; only the return value of the caller's
      // checkName decides.
      if (!checkName(name))
      {
        return false;
      }

      var lastSettings = ModelerGui.Instance.GetProjectSpecificPluginSettings();
      lastSettings["WebUI.CreatePageWizard.Layout"] = "" + layout.Identifier;
      return true; 
    }
  }
}
