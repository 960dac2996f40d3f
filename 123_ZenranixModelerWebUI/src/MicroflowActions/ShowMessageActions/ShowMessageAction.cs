/*
 * Models a flow action that shows a message, holding a text template, a message type and a
 * blocking flag in undo-aware fields that start as a new template, Information and true. The
 * template is required and owned: its setter rejects null and reparents the value. Variable use
 * and renaming work only on the template, and copying clones the template for the new action while
 * type and blocking are copied as values.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.MicroflowActions.ShowMessageActions
{
  /// <summary>
  /// Flow action that shows a message (information, warning or error) in the client; the text is a
  /// template over the variables in scope. Written from its callers: the action type, the
  /// validation feedback action that copies its template here, the nanoflow writer and the assist
  /// recommendations (Type, Blocking, Template).
  /// </summary>
  [UIName("Show message")]
  [AllowedFlows(AllowedIn.Microflows | AllowedIn.Nanoflows)]
  [ModelClass("Microflows", "ShowMessageAction", SdkName = "Microflows$ShowMessageAction")]
  public sealed class ShowMessageAction : MicroflowAction, IUseVariable, ITemplateContainer
  {
    /// <summary>
    /// Public so callers can see the starting values the constructor uses.
    /// </summary>
    public const ShowMessageType DEFAULT_TYPE = ShowMessageType.Information;
    public const bool DEFAULT_BLOCKING = true;
    private readonly UndoAware<TextTemplate> _template;
    private readonly UndoAware<ShowMessageType> _type;
    private readonly UndoAware<bool> _blocking;

    public ShowMessageAction(ActionActivity container)
      : base(container)
    {
      this._template = new UndoAware<TextTemplate>(this, new TextTemplate(this));
      this._type = new UndoAware<ShowMessageType>(this, DEFAULT_TYPE);
      this._blocking = new UndoAware<bool>(this, DEFAULT_BLOCKING);
    }

    /// <summary>
    /// Always true for this action.
    /// </summary>
    public override bool HasClientSideEffect => true;

    [ModelProperty("Template", RetentionType.Always, SdkName = "template")]
    public TextTemplate Template
    {
      get
      {
        return this._template.Value;
      }
      set
      {
        if (value == null)
          throw new ArgumentNullException(nameof (value));
        this._template.Value = value;
        // The action takes ownership of the new template.
        value.Container = this;
      }
    }

    [ModelProperty("Type", RetentionType.Auto, SdkName = "type")]
    public ShowMessageType Type
    {
      get
      {
        return this._type.Value;
      }
      set
      {
        this._type.Value = value;
      }
    }

    [ModelProperty("Blocking", RetentionType.Auto, SdkName = "blocking")]
    public bool Blocking
    {
      get
      {
        return this._blocking.Value;
      }
      set
      {
        this._blocking.Value = value;
      }
    }

    public override void Check(IProblems problems)
    {
      base.Check(problems);
      this.Template.Check(problems);
    }

    public override string GetCaption()
    {
      // The caption uses the lowercased type name, so Warning gives "Show warning message",
      // localized with the context "Microflow activity".
      return Localizations.I18nWithContext("Show {0} message", "Microflow activity", this.Type.ToString().ToLowerInvariant());
    }

    public void RenameVariable(string oldName, string newName)
    {
      this.Template.RenameVariable(oldName, newName);
    }

    public IList<string> GetUsedVariables()
    {
      // A new list is built on each call from the template's variables.
      return new List<string>(this.Template.GetUsedVariables());
    }

    public override void CopySettings(ICopier copier, MicroflowAction newAction)
    {
      base.CopySettings(copier, newAction);
      // When the target is another action type, only the base settings are copied.
      if (!(newAction is ShowMessageAction showMessageAction))
        return;
      showMessageAction.Type = this.Type;
      showMessageAction.Blocking = this.Blocking;
      // The copier makes a copy owned by the new action, and the setter reparents it.
      showMessageAction.Template = copier.MakeCopy<TextTemplate>(this.Template, showMessageAction);
    }

    public override string GetHelpPageName() => "show-message";
  }
}
