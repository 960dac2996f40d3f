/*
 * When a new project is linked to a Sprintr project, this code adds a feedback widget to it. It
 * writes an embedded widget package into the project's widgets folder and refreshes the packages.
 * It then puts the widget at the top of the HomePage in MyFirstModule, set to the Sprintr project
 * ID. The plugin class is exported through MEF and hands out configurations, whose CollectControls
 * adds nothing. Each lookup returns quietly if nothing matches, leaving the package file written.
 */
#region

using System;
using System.IO;
using System.Linq;
using System.ComponentModel.Composition;
using System.Windows.Forms;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.WebUI.Deployment;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.VerticalFlows;
using Zenranix.Modeler.WebUI.Properties;

#endregion

namespace Zenranix.Modeler.WebUI.Projects {
  public class NewProjectConfiguration : INewProjectConfiguration {
    public void CollectControls(IGroup grp) {
    }

    public void ApplyToProject(NewProjectState state) {
      // Projects without a linked Sprintr project are left unchanged.
      if (state.SprintrProject != null) {
        AddFeedbackWidget(state);
      }
    }

    private static void AddFeedbackWidget(NewProjectState state) {
      var project = state.Project;
      File.WriteAllBytes(Path.Combine(WebUILocations.GetWidgetsDirectory(project), "SprintrFeedbackWidget.mpk"),
                         Resources.SprintrFeedbackWidget);
      // Refreshing after the write lets the package manager see the new file before the type
      // lookup below.
      ProjectUtil.RefreshWidgetPackages(project);
      var modules = project.ModulesByName("MyFirstModule");
      // Both zero and several modules with that name skip placement.
      if (modules.Count != 1) {
        return;
      }
      var page = FolderUtil.GetDocuments<Page>(modules[0], false).FirstOrDefault(f => f.Name == "HomePage");
      if (page == null) {
        return;
      }
      var widgetPackageManager = ProjectUtil.GetWidgetPackageManager(project);
      var widgetType = widgetPackageManager.FindWidgetType("SprintrFeedbackWidget.SprintrFeedback");
      if (widgetType == null) {
        return;
      }
      var widget = WidgetInstantiator.InstantiateWidget(page, widgetType);
      // If no property has this key, the widget is still placed, just without the project ID.
      var property = widget.Object.Properties.FirstOrDefault(p => p.Type.Key == "sprintrapp");
      if (property != null) {
        property.Value.PrimitiveValue = state.SprintrProject.ProjectID;
      }
      var mw = page.MainWidget;
      if (mw == null) {
        page.MainWidget = widget;
      }
      else {
        // An existing vertical flow simply gets the widget at index 0, above its current content.
        if (mw is VerticalFlow) {
          ((VerticalFlow) mw).InsertWidget(0, widget, true);
        }
        else {
          // Otherwise the new flow takes over the old widget's container. The old widget is
          // detached and inserted at 0, then the feedback widget is inserted at 0, which pushes
          // the old one to index 1.
          var vf = new VerticalFlow(mw.Container);
          mw.Container = null;
          vf.InsertWidget(0, mw, true);
          vf.InsertWidget(0, widget, true);
        }
      }
    }
  }

  [Export(typeof(INewProjectConfigurationPlugin))]
  class NewProjectConfigurationPlugin :
    INewProjectConfigurationPlugin {
    public float Weight {
      get { return 0; }
    }

    /// <summary>
    /// The configuration holds no state.
    /// </summary>
    public INewProjectConfiguration CreateConfiguration() {
      return new NewProjectConfiguration();
    }
  }
}
