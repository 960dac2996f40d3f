/*
 * Builds a resizable demo dialog that shows a fixed, hard-coded project tree in a "Project Model"
 * tab, next to a "Best Practice" tab with no content. The constructor builds the nodes once,
 * stores them in the TreeViewModel field, and hands that same model to the tree control. The Debug
 * button reads the same model and walks its nodes recursively. It prints each label with its
 * IsEnabled value in a message box, so you can compare the model's state with what the tree shows.
 */
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Dialogs;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Dialogs
{
  internal class StaticAssistTreeDemoDialog : DialogBase
  {
    /// <summary>
    /// Shared by the tree control and the Debug handler; both must see the same node instances.
    /// </summary>
    private TreeViewModel<StaticCodeAnalysisProjectModelTreeItemModel> projectModelViewModel;

    public override bool CanBeOwner => true;

    public override bool SendAnalyticsEventOnOpen => false;

    public StaticAssistTreeDemoDialog()
    {
      Title = "Static Assist Configuration [Demo]";
      Size = new Size(600, 600);
      Resizable = true;
      // CreateTreeNodes returns a deferred LINQ query, so ToList is required. Without it, every
      // enumeration would build new node objects, and the Debug dump would not show changes made
      // in the tree.
      var projectModelTreeNodes = CreateTreeNodes().ToList();
      projectModelViewModel = new TreeViewModel<StaticCodeAnalysisProjectModelTreeItemModel>
      {
        Nodes = projectModelTreeNodes,

      };

      var projectModelTabPage = new TabPage()
      {
        Text = "Project Model",
        Content = CreateProjectModelContent(projectModelViewModel),
        Padding = new Padding(6, 0, 6, 6),
      };
      var bestPracticeTabPage = new TabPage()
      {
        Text = "Best Practice",
        Padding = new Padding(6, 0, 6, 6),
      };


      var configurationTabPages = new TabControl();

      configurationTabPages.Pages.Add(projectModelTabPage);
      configurationTabPages.Pages.Add(bestPracticeTabPage);

      var configurationGroupBox = new GroupBox
      {
        Text = "Configuration",
        Content = configurationTabPages,
        Padding = new Padding(6, 0, 6, 6),
      };
      Content = configurationGroupBox;
      Padding = new Padding(6, 0, 6, 6);

    }

    private Control CreateProjectModelContent(TreeViewModel<StaticCodeAnalysisProjectModelTreeItemModel> viewModel)
    {
      return new StackLayout
      {
        Items =
        {
          new StackLayoutItem(
            new StaticCodeAnalysisProjectModelTree(viewModel)
            , HorizontalAlignment.Stretch, expand: true),
          CreateDebugButton()
        }
      };
    }

    /// <summary>
    /// Returns the Button as a StackLayoutItem by relying on Eto's implicit conversion from a
    /// control.
    /// </summary>
    private StackLayoutItem CreateDebugButton()
    {

      var button = new Button();
      button.Text = "Debug";
      button.Click += OnClickDebug;

      return button;
    }

    private void OnClickDebug(object sender, System.EventArgs e)
    {
      MessageBox.Show(NodesAsText(projectModelViewModel.Nodes));
    }

    /// <summary>
    /// Recursive: prints this node's line with two spaces per indent level, then its children one
    /// level deeper. For example, Module_1 prints as "Module_1:False", and its "Domain Models"
    /// child prints as "  Domain Models:True".
    /// </summary>
    private string NodeAsText(INode<StaticCodeAnalysisProjectModelTreeItemModel> n, int indent = 0)
    {
      var indentText = new string(' ', indent * 2);

      return indentText + n.Object.Label + ":" + n.Object.IsEnabled + System.Environment.NewLine
             + NodesAsText(n.GetChildNodes(), indent + 1);
    }

    /// <summary>
    /// Renders a sibling list at one indent level and joins the results with newlines; an empty
    /// list yields an empty string, which ends the recursion.
    /// </summary>
    private string NodesAsText(IEnumerable<INode<StaticCodeAnalysisProjectModelTreeItemModel>> nodes, int indent = 0)
    {
      
      var itemTexts = nodes.Select(n => NodeAsText(n, indent));

      return string.Join(System.Environment.NewLine, itemTexts);

    }

    /// <summary>
    /// Five modules, each built independently, so no node instance is shared between modules.
    /// </summary>
    private static IEnumerable<StaticCodeAnalysisProjectModelTreeNode> CreateTreeNodes()
    {
      return new[]
        {
          "Module_1",
          "Module_2",
          "Module_3",
          "Module_4",
          "Module_5",
        }.Select(CreateModuleWithChildren)
        ;
    }

    /// <summary>
    /// Each module is created disabled and gets three group nodes with three leaves each: 1 + 3 + 9
    /// = 13 nodes per module, 65 in all.
    /// </summary>
    private static StaticCodeAnalysisProjectModelTreeNode CreateModuleWithChildren(string name)
    {
      // Passes false, so every module starts unchecked even though some of its children are
      // enabled.
      var module = CreateModuleTreeNode(name, false);
      var domainModels = CreateDomainModelsTreeNode();
      AddDomainModelsTo(domainModels);
      var microflows = CreateMicroflowsTreeNode();
      AddMicroflowsTo(microflows);

      var pages = CreatePagesTreeNode();
      AddPagesTo(pages);

      // Groups are filled before they are attached, so the module receives complete subtrees.
      module.AddRange(new INode<StaticCodeAnalysisProjectModelTreeItemModel>[] { domainModels, microflows, pages });
      return module;
    }

    /// <summary>
    /// Leaves whose labels end in "_disabled" are the only ones created with isEnabled false.
    /// </summary>
    private static void AddPagesTo(StaticCodeAnalysisProjectModelTreeNode module)
    {
      module.AddRange(new INode<StaticCodeAnalysisProjectModelTreeItemModel>[] {
        CreatePagesTreeNode("Page_1"),
        CreatePagesTreeNode("Page_2"),
        CreatePagesTreeNode("Page_3_disabled", false) });
    }

    private static void AddMicroflowsTo(StaticCodeAnalysisProjectModelTreeNode module)
    {
      module.AddRange(new INode<StaticCodeAnalysisProjectModelTreeItemModel>[] {
        CreateMicroflowTreeNode("Microflow_1_disabled", false),
        CreateMicroflowTreeNode("Microflow_2"),
        CreateMicroflowTreeNode("Microflow_3_disabled", false)
      });
    }

    private static void AddDomainModelsTo(StaticCodeAnalysisProjectModelTreeNode module)
    {
      module.AddRange(new INode<StaticCodeAnalysisProjectModelTreeItemModel>[] {
        CreateMicroflowTreeNode("Domain_Model_1"),
        CreateMicroflowTreeNode("Domain_Model_2_disabled", false),
        CreateMicroflowTreeNode("Domain_Model_3_disabled", false)
      });
    }

    private static StaticCodeAnalysisProjectModelTreeNode CreateDomainModelsTreeNode()
    {
      return CreateDomainModelTreeNode("Domain Models");
    }

    /// <summary>
    /// Each factory differs only in the TypeOfElement it sets; isEnabled defaults to true.
    /// </summary>
    private static StaticCodeAnalysisProjectModelTreeNode CreateDomainModelTreeNode(string label, bool isEnabled = true)
    {
      return new StaticCodeAnalysisProjectModelTreeNode(new StaticCodeAnalysisProjectModelTreeItemModel
      {
        Label = label,
        TypeOfElement = TypeOfElement.DomainModel,
        IsEnabled = isEnabled,
      }
      );
    }

    private static StaticCodeAnalysisProjectModelTreeNode CreateModuleTreeNode(string label, bool isEnabled)
    {
      return new StaticCodeAnalysisProjectModelTreeNode(new StaticCodeAnalysisProjectModelTreeItemModel
      {
        Label = label,
        TypeOfElement = TypeOfElement.Module,
        IsEnabled = isEnabled,
      }
      );
    }

    private static StaticCodeAnalysisProjectModelTreeNode CreateMicroflowsTreeNode()
    {
      return CreateMicroflowTreeNode("Microflows");
    }

    private static StaticCodeAnalysisProjectModelTreeNode CreateMicroflowTreeNode(string label, bool isEnabled = true)
    {
      return new StaticCodeAnalysisProjectModelTreeNode(new StaticCodeAnalysisProjectModelTreeItemModel
      {
        Label = label,
        TypeOfElement = TypeOfElement.Microflow,
        IsEnabled = isEnabled,
      }
      );
    }

    /// <summary>
    /// The group node reuses the leaf factory, so the "Pages" group and its pages share
    /// TypeOfElement.Page.
    /// </summary>
    private static StaticCodeAnalysisProjectModelTreeNode CreatePagesTreeNode()
    {
      return CreatePagesTreeNode("Pages");
    }

    private static StaticCodeAnalysisProjectModelTreeNode CreatePagesTreeNode(string label, bool isEnabled = true)
    {
      return new StaticCodeAnalysisProjectModelTreeNode(new StaticCodeAnalysisProjectModelTreeItemModel
      {
        Label = label,
        TypeOfElement = TypeOfElement.Page,
        IsEnabled = isEnabled,
      }
      );
    }
  }
}
