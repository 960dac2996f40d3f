/*
 * Models a flow action that sets, adds to, removes from or clears a list variable named by
 * ChangeVariableName, with an optional expression as the value. Its three properties are
 * undo-aware fields. The expression context it builds serves Postprocess and callers alike: it
 * offers the scope variables and lists the Id and IdList types of the changed list's entity first.
 * Check, the caption, renaming and used-variable queries all branch on whether the list name is
 * still the empty default.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "ChangeListAction", SdkName = "Microflows$ChangeListAction")]
    [UIName("Change list")]
    [AllowedFlows(AllowedIn.Microflows | AllowedIn.Rules | AllowedIn.Nanoflows)]
    // Changes a list
    public sealed class ChangeListAction : MicroflowAction, IUseVariable, IHasUsages
    {
        /// <summary>
        /// An empty name means no list is chosen; captions then leave out the name and Check stops
        /// with CE0096.
        /// </summary>
        public const string DEFAULT_CHANGE_VARIABLE_NAME = "";
        public const ChangeListActionOperation DEFAULT_TYPE = ChangeListActionOperation.Add;

        private readonly UndoAware<string> _changeVariableName;
        private readonly UndoAware<MicroflowExpression> _value;
        private readonly UndoAware<ChangeListActionOperation> _type;

        public override void Postprocess()
        {
            base.Postprocess();
            // This runs after the base step; with no value expression there is nothing to
            // postprocess.
            Value?.PostProcess(CreateExpressionContext());
        }

        /// <summary>
        /// For an entity Order the expected types are Id(Order) and IdList(Order); a null entity
        /// adds none, leaving only the changed list's types.
        /// </summary>
        public IMicroflowExpressionContext CreateExpressionContextForEntity(IEntity entity)
        {
            var expectedTypes = new List<DataType>();
            if (entity != null)
            {
                expectedTypes.Add(DataType.Id(entity));
                expectedTypes.Add(DataType.IdList(entity));
            }

            return CreateExpressionContext(expectedTypes.ToArray());
        }

        public override IMicroflowExpressionContext CreateExpressionContext(params DataType[] expectedTypes)
        {
            var types = new List<DataType>();
            // The entity comes from the first scope variable with the list's name; if no variable
            // matches or it has no entity, no types are added here.
            if (ChangeVariableName != DEFAULT_CHANGE_VARIABLE_NAME)
            {
                var entityId = ScopeVariables
                    .FirstOrDefault(v => v.Name == ChangeVariableName)
                    ?.DataType.EntityId;
                if (entityId != null)
                {
                    types.Add(DataType.Id(entityId));
                    types.Add(DataType.IdList(entityId));
                }
            }

            types.AddRange(expectedTypes);
            // Distinct drops repeated types under DataType's equality; when there is no owning
            // microflow the result is null.
            return GetMicroflow()?.CreateExpressionContext(ScopeVariables, types.Distinct().ToArray());
        }

        protected override bool? HasRuntimeSideEffect
        {
            get { return false; }
        }

        public override LocalizableString GetCaption()
        {
            // IsNullOrEmpty treats a null name like the empty default, so the caption has no name.
            if (string.IsNullOrEmpty(ChangeVariableName))
            {
                switch (Type)
                {
                    case ChangeListActionOperation.Set:
                        return Localizations.I18nWithContext("Set list", LocalizationContext);
                    case ChangeListActionOperation.Add:
                        return Localizations.I18nWithContext("Add to list", LocalizationContext);
                    case ChangeListActionOperation.Remove:
                        return Localizations.I18nWithContext("Remove from list", LocalizationContext);
                    case ChangeListActionOperation.Clear:
                        return Localizations.I18nWithContext("Clear list", LocalizationContext);
                }
            }
            else
            {
                switch (Type)
                {
                    case ChangeListActionOperation.Set:
                        return Localizations.I18nWithContext("Set list {0}", LocalizationContext, ChangeVariableName);
                    case ChangeListActionOperation.Add:
                        return Localizations.I18nWithContext("Add to list {0}", LocalizationContext, ChangeVariableName);
                    case ChangeListActionOperation.Remove:
                        return Localizations.I18nWithContext("Remove from list {0}", LocalizationContext, ChangeVariableName);
                    case ChangeListActionOperation.Clear:
                        return Localizations.I18nWithContext("Clear list {0}", LocalizationContext, ChangeVariableName);
                }
            }

            // Reached only for an operation value outside the four handled cases.
            throw new SwitchExpressionException(Type);
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);

            // Without a list nothing else is checked, so a missing value is not reported as well.
            if (ChangeVariableName == DEFAULT_CHANGE_VARIABLE_NAME)
            {
                problems.AddError(ProblemDescriptions.CE0096__LIST_PROPERTY_REQUIRED__LIST_OPERATION).At(this);
                return;
            }

            if (Value != null)
            {
                Value.Check(Container, problems, "");
            }
            else if (Type != ChangeListActionOperation.Clear)
            {
                problems.AddError(ProblemDescriptions.CE0036__VALUE_PROPERTY_REQUIRED__CHANGELISTACTION).At(this);
            }
        }


        public void RenameVariable(string oldName, string newName)
        {
            if (ChangeVariableName == oldName)
            {
                ChangeVariableName = newName;
            }

            // The result of renaming replaces the expression through the undo-aware setter; a null
            // value stays null.
            Value = Value?.RenameVariable(oldName, newName);
        }

        public IList<string> GetUsedVariables()
        {
            // The result is the set of variables the expression refers to, plus the list name when
            // one is set.
            var result = new List<string>();
            if (Value != null)
            {
                result = Value.GetReferredVariables();
            }
            if (ChangeVariableName != DEFAULT_CHANGE_VARIABLE_NAME)
            {
                result.Add(ChangeVariableName);
            }
            return result;
        }

        public ChangeListAction(ActionActivity container) : base(container)
        {
            _changeVariableName = new UndoAware<string>(this, DEFAULT_CHANGE_VARIABLE_NAME);
            // The value starts as null, which Check accepts only for Clear.
            _value = new UndoAware<MicroflowExpression>(this, null);
            _type = new UndoAware<ChangeListActionOperation>(this, DEFAULT_TYPE);
        }

        [ModelProperty("ChangeVariableName", RetentionType.Relational, SdkName = "changeVariableName")]
        public string ChangeVariableName
        {
            get { return _changeVariableName.Value; }
            set { _changeVariableName.Value = value; }
        }

        [ModelProperty("Value", RetentionType.Relational, Optional = true, SdkName = "value")]
        public MicroflowExpression Value
        {
            get { return _value.Value; }
            set { _value.Value = value; }
        }

        [ModelProperty("Type", RetentionType.Relational, SdkName = "type")]
        public ChangeListActionOperation Type
        {
            get { return _type.Value; }
            set { _type.Value = value; }
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // Only the value expression reports usages; the list variable name is not reported
            // here.
            if (Value != null)
            {
                Value.CollectUsages(addUsage, this, "Value");
            }
        }

        public override string GetHelpPageName() => "change-list";
    }
}
