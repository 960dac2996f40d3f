/*
 * Adds the usage, return-type and security sections to the property grid of microflow-like
 * documents, after the base named-document controls. Return type is changed only through a dialog,
 * as a single undoable property change. The security section is left to each subclass.
 */
using System;
using Zenranix.Modeler.Undo;
using System.Collections.Generic;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.Microflows
{
  internal abstract class MicroflowBaseGridSpec<T> : NamedDocumentPropertyGridForm<T>
    where T : MicroflowBase
  {
    protected MicroflowBaseGridSpec(T document) : base(document)
    {
    }

    public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
    {
      base.CollectControls(grp, uiForm);

      // Yes/No radio pair bound to MarkAsUsed, defaulting to No.
      grp.AddGroupBox("Usage").AddRadioButtonsBool("Mark as used", "Yes", "No", false)
        .Get(() => document.MarkAsUsed)
        .Set(v => document.MarkAsUsed = v)
        .DefaultValue(false);

      grp.AddGroupBox("Output").AddTextBoxAndButtonSelector("Return type", delegate
      {
        // The return type dialog of the built UI framework (titled "Set Return Type").
        var form = new Common.DataTypes.DataTypeForm(DialogsServiceLocator.ObsoleteInstance, document.GetFolderBase(), document.ReturnType, new List<DataTypeKind>(document.GetAllowedReturnTypes()));
        {
          // The document changes only when the dialog is confirmed.
          if (form.ShowEtoDialog())
          {
            DataType documentReturnType = form.SelectedDataType;
            // Setting the type and clearing the return values are one undo step, so undo restores
            // both together.
            UndoManager.PropDo(document, "return type", () =>
            {
              document.ReturnType = documentReturnType;
              // A void return type leaves nothing to return, so existing return values are
              // cleared.
              if (documentReturnType.IsVoid)
                document.ClearReturnValues();
            });
          }
        }
      }).Get(() => document.ReturnType.ToString() ?? "");

      var securityGrp = grp.AddGroupBox("Security");

      // Called last, so the subclass controls go into the Security box after the other sections.
      AddSecurityControls(securityGrp);
    }

    protected abstract void AddSecurityControls(GroupBoxSpec securityGrp);
  }
}
