/*
 * Adds the editing and navigation side of the action. Edit opens the form inside a transaction.
 * RegisterTasks builds a mapping menu from the header, body and result handlings, plus a web
 * service action that is enabled only while a service resolves. RenameVariable and
 * GetUsedVariables visit HTTP configuration, header, body and result, in that order.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Integration.ImportMappings;
using Zenranix.Modeler.Integration.MicroflowActions.CallWebserviceAction.RequestHandlings;
using Zenranix.Modeler.Integration.WebServices.Call;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.MicroFlows.Actions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;

namespace Zenranix.Modeler.Integration.MicroflowActions.CallWebserviceAction
{
  public partial class CallWebServiceAction : IMicroflowAction, IHasTasks
  {
    public override void Edit()
    {
      var form = new CallWebServiceActionForm(this);
      // The dialog runs inside a transaction under the given label.
      FormSpecUtil.ShowDialogInTransaction(form, this, "edit web service action");
    }

    public void RegisterTasks(TaskRegistry registry, TabbedEditorControl tabbedEditor, Point location)
    {
      // The category's numeric argument, 25 here and 24 below, is passed as is.
      var menu = registry.RegisterMenu(registry.RegisterCategory("Mapping", 25), "Go to mapping");
      RequestHeaderHandling.RegisterGoToContextMenuItems(menu, "header");
      RequestBodyHandling.RegisterGoToContextMenuItems(menu, "body");
      ResultHandling.RegisterGotoContextMenuItems(menu);

      registry.RegisterAction(
        "Go to web service",
        () => ImportedWebService.Edit(),
        registry.RegisterCategory("Web service", 24),
        Result.Conditional(ImportedWebService != null, "No web service selected"),
        ImageRegistry.Get(typeof(ImportedWebService)));
    }

    /// <summary>
    /// The label is "For " plus the given text, so "header" becomes "For header". A null mapping
    /// leaves the item disabled with a message.
    /// </summary>
    public static void RegisterOpenMappingItem(TaskRegistry registry, IDocument mapping, string forWhat)
    {
      registry.RegisterAction(
        "For " + forWhat,
        () => mapping.Edit(),
        null,
        Result.Conditional(mapping != null, "No mapping selected"),
        null);
    }

    public void RenameVariable(string oldName, string newName)
    {
      HttpConfiguration.RenameVariable(oldName, newName);
      RequestHeaderHandling.RenameVariable(oldName, newName);
      RequestBodyHandling.RenameVariable(oldName, newName);
      ResultHandling.RenameVariable(oldName, newName);
    }
        

    public IList<string> GetUsedVariables()
    {      
      // Each part appends to this list in turn, and no duplicates are removed here.
      var ret = new List<string>();
      ret.AddRange(HttpConfiguration.UsedVariables);
      RequestHeaderHandling.CollectVariableUsages(ret);
      RequestBodyHandling.CollectVariableUsages(ret);
      ResultHandling.GetUsedVariables(ret);
      return ret;
    }
  }
}
