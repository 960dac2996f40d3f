/*
 * Models a microflow or nanoflow activity that shows a validation message on one member of an
 * object variable. The member is held as either an attribute or an association identifier, each in
 * an undo-aware field. Member, MemberAsString and GetCaption read whichever identifier is set and
 * prefer the attribute. The message text lives in a TextTemplate owned by this action. Variable
 * renames, used-variable lists, checks and copies therefore pass through to that template as well
 * as to the variable name.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowMessageActions;

namespace Zenranix.Modeler.WebUI.MicroflowActions.ValidationFeedbackActions
{
  [UINameAttribute("Validation feedback")]
  [AllowedFlows(AllowedIn.Microflows | AllowedIn.Nanoflows)]
  [ModelClass("Microflows", "ValidationFeedbackAction", SdkName = "Microflows$ValidationFeedbackAction")]
  public sealed class ValidationFeedbackAction : MicroflowAction, IUseVariable, IUseVariableBase, ITemplateContainer, IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, ModelSDK.Structures.IElement, IHasUsages
  {
    public const string DEFAULT_OBJECT_VARIABLE_NAME = "";
    private readonly UndoAware<TextTemplate> _feedbackTemplate;
    private readonly UndoAware<string> _objectVariableName;
    private readonly UndoAware<AttributeIdentifier> _attributeId;
    private readonly UndoAware<AssociationIdentifier> _associationId;

    /// <summary>
    /// The getter resolves the attribute identifier when one is set, and otherwise the association
    /// identifier, within this action's context.
    /// </summary>
    public IIdentifiable Member
    {
      get
      {
        if (this.AttributeId != null)
          return IdentifierUtil.Resolve<IAttr>(this.AttributeId, this);
        else
          return IdentifierUtil.Resolve<IAssociation>(this.AssociationId, this);
      }
      set
      {
        // Both identifiers are written on every set: an Attr clears the association, an
        // AbstractAssociation clears the attribute, and any other value or null clears both.
        this.AttributeId = (value as Attr)?.Identifier;
        this.AssociationId = (value as AbstractAssociation)?.Identifier;
      }
    }

    public string MemberAsString
    {
      get
      {
        // An attribute is shown by its Name, while an association is shown through its ToString.
        if (this.AttributeId != null)
          return this.AttributeId.Name;
        else
          return this.AssociationId.ToString();
      }
    }

    public override void Check(IProblems problems)
    {
      base.Check(problems);
      // An empty variable name ends the check early, so missing-member and template errors appear
      // only once a variable is chosen.
      if (this.ValidationVariableName == "")
      {
        problems.AddError(ProblemDescriptions.CE0639__NO_VARIABLE_SELECTED).At(this);
        return;
      }
      else
      {
        // Looks the name up among the container's scope variables. Only a DataTypeKind.Object
        // variable passes, so a list variable is reported together with its actual type.
        Variable variable = this.Container.ScopeVariables.Find(v => v.Name == this.ValidationVariableName);
        if (!VariableIsValid(variable))
          problems.AddError(ProblemDescriptions.CE0138__OF_TYPE_BUT_SHOULD_BE_OF_TYPE_OBJECT(this.ValidationVariableName, variable.DataType.ToString())).At(this);
      }
      // Either an attribute or an association is enough to satisfy this check.
      if (this.AttributeId == null && this.AssociationId == null)
        problems.AddError(ProblemDescriptions.CE0091__NO_MEMBER_SELECTED).At(this);
      // The template runs its own checks and adds its errors to the same problem list.
      this.FeedbackTemplate.Check(problems);
    }

    public static bool VariableIsValid(Variable variable)
    {
      return variable.DataType.Kind == DataTypeKind.Object;
    }

    public override bool HasClientSideEffect => true;

    /// <summary>
    /// Prefers the attribute over the association. With attribute Name on variable Customer, the
    /// caption reads Show validation message on member Name of Customer.
    /// </summary>
    public override string GetCaption()
    {
      if (this.AttributeId != null)
      {
        if (this.ValidationVariableName == null)
          return Localizations.I18nWithContext("Show validation message on member {0}", "Microflow activity", this.AttributeId.Name);
        return Localizations.I18nWithContext("Show validation message on member {0} of {1}", "Microflow activity", this.AttributeId.Name, this.ValidationVariableName);
      }
      if (this.AssociationId != null)
      {
        if (this.ValidationVariableName == null)
          return Localizations.I18nWithContext("Show validation message on member {0}", "Microflow activity", this.AssociationId.Name);
        return Localizations.I18nWithContext("Show validation message on member {0} of {1}", "Microflow activity", this.AssociationId.Name, this.ValidationVariableName);
      }
      return Localizations.I18nWithContext("Show validation message", "Microflow activity");
    }

    /// <summary>
    /// The direct variable reference is renamed only on an exact match. The template is always told
    /// of the rename, so its placeholders that use the old name change too.
    /// </summary>
    public void RenameVariable(string oldName, string newName)
    {
      if (this.ValidationVariableName == oldName)
        this.ValidationVariableName = newName;
      this.FeedbackTemplate.RenameVariable(oldName, newName);
    }

    /// <summary>
    /// Lists the validation variable first when one is set, then every variable the template
    /// reports; duplicates are kept.
    /// </summary>
    public IList<string> GetUsedVariables()
    {
      List<string> list = new List<string>();
      if (this.ValidationVariableName != "")
        list.Add(this.ValidationVariableName);
      list.AddRange(this.FeedbackTemplate.GetUsedVariables());
      return list;
    }

    public override void CopySettings(ICopier copier, MicroflowAction newAction)
    {
      base.CopySettings(copier, newAction);
      // The feedback template is copied only when the target is a ShowMessageAction, and the copy
      // goes into its Template with the new action as owner. Any other target keeps just the base
      // settings.
      if (!(newAction is ShowMessageAction showMessageAction))
        return;
      showMessageAction.Template = copier.MakeCopy<TextTemplate>(this.FeedbackTemplate, showMessageAction);
    }

    public ValidationFeedbackAction(ActionActivity container)
      : base(container)
    {
      // Each new action starts with its own empty template, an empty variable name and no member.
      this._feedbackTemplate = new UndoAware<TextTemplate>(this, new TextTemplate(this));
      this._objectVariableName = new UndoAware<string>(this, "");
      this._attributeId = new UndoAware<AttributeIdentifier>(this, null);
      this._associationId = new UndoAware<AssociationIdentifier>(this, null);
    }

    [ModelProperty("FeedbackTemplate", RetentionType.Always, SdkName = "feedbackTemplate")]
    public TextTemplate FeedbackTemplate
    {
      get
      {
        return this._feedbackTemplate.Value;
      }
      set
      {
        // A null template is rejected, and an accepted template is re-parented to this action
        // after it is stored.
        if (value == null)
          throw new ArgumentNullException(nameof (value));
        this._feedbackTemplate.Value = value;
        value.Container = this;
      }
    }

    /// <summary>
    /// The model property name here differs from the SDK name objectVariableName, which matches the
    /// backing field.
    /// </summary>
    [ModelProperty("ValidationVariableName", RetentionType.Always, SdkName = "objectVariableName")]
    public string ValidationVariableName
    {
      get
      {
        return this._objectVariableName.Value;
      }
      set
      {
        this._objectVariableName.Value = value;
      }
    }

    [ModelProperty("Attribute", RetentionType.Always, SdkName = "attribute", Optional = true)]
    public AttributeIdentifier AttributeId
    {
      get
      {
        return this._attributeId.Value;
      }
      set
      {
        this._attributeId.Value = value;
      }
    }

    [ModelProperty("Association", RetentionType.Always, SdkName = "association", Optional = true)]
    public AssociationIdentifier AssociationId
    {
      get
      {
        return this._associationId.Value;
      }
      set
      {
        this._associationId.Value = value;
      }
    }

    public void CollectUsages(AddUsageCallback addUsage)
    {
      // Both identifiers are reported on every call, even when one of them is null.
      addUsage(this, this.AttributeId, "Attribute");
      addUsage(this, this.AssociationId, "Association");
    }

    public override string GetHelpPageName() => "validation-feedback";
  }
}
