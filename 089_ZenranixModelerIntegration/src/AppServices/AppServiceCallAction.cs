/*
 * A microflow action that calls an app service action. It keeps an undo-aware reference to the
 * called action, one argument mapping per parameter, and an optional result variable. The
 * constructor that takes an identifier stores it and then runs BuildParameterMappings. That method
 * joins the resolved action's parameters with the current mappings, so arguments are kept by
 * parameter identifier. The image, the result data type, the validation and the variable
 * definition all resolve through AppServiceActionId, and each falls back to a default when nothing
 * resolves.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.MicroFlows.Actions;
using Zenranix.Modeler.MicroFlows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.AppServices
{
    /// <summary>
    /// Models stored under the name listed in OldQualifiedNames are also mapped to this class.
    /// </summary>
    [ModelClass("Microflows", "AppServiceCallAction", OldQualifiedNames = new[] { "Microflows$ExternalMicroflowCallAction" })]
    public class AppServiceCallAction : MicroflowAction, IAppServiceCallAction
    {
        #region Backing fields
        // Starts as null, which Check and GetCaption treat as no action selected.
        private readonly UndoAware<AppServiceActionIdentifier> _appServiceActionId;
        private readonly UndoAwareList<AppServiceActionParameterMapping> parameterMappings;
        
        private readonly UndoAware<Boolean> _useVariable;
        private readonly UndoAware<string> _variableName;
        #endregion

        #region Constructors + initialization
        // Registers itself as the container's action when a container is given. It then creates
        // the undo-aware fields with their defaults: no action, no mappings, result variable used,
        // empty name.
        private AppServiceCallAction(ActionActivity container) : base(container)
        {
            if (container != null)
                container.Action = this;

            _appServiceActionId = new UndoAware<AppServiceActionIdentifier>(this, null);
            parameterMappings = new UndoAwareList<AppServiceActionParameterMapping>(this);
            _useVariable = new UndoAware<bool>(this, true);
            _variableName = new UndoAware<string>(this, string.Empty);
        }

        public AppServiceCallAction(ActionActivity container, Identifier<IAppServiceAction> appServiceActionId) : this(container)
        {
            // Must be set before BuildParameterMappings, which resolves the action through this
            // identifier and returns early if it does not resolve.
            AppServiceActionId = appServiceActionId;

            BuildParameterMappings();
        }
        #endregion

        // IAppServiceCallAction properties
        [ModelProperty("AppServiceAction", RetentionType.Storage)]
        protected AppServiceActionIdentifier StorageAppServiceActionId
        {
            get { return _appServiceActionId.Value; }
            set { _appServiceActionId.Value = value; }
        }

        public Identifier<IAppServiceAction> AppServiceActionId
        {
            get { return StorageAppServiceActionId; }
            // The `as` cast stores null for any identifier that is not an
            // AppServiceActionIdentifier, so such a value clears the selection.
            set { StorageAppServiceActionId = value as AppServiceActionIdentifier; }
        }
        
        [ModelProperty("ParameterMappings", RetentionType.Storage)]
        protected UndoAwareList<AppServiceActionParameterMapping> DbParameterMappings { get { return parameterMappings; } }

        public IEnumerable<IAppServiceActionParameterMapping> ParameterMappings { get { return parameterMappings; } }

        [ModelProperty("UseReturnVariable", RetentionType.Storage)]
        public bool UseVariable
        {
            get { return _useVariable.Value; }
            set { _useVariable.Value = value; }
        }

        [ModelProperty("ResultVariableName", RetentionType.Storage)]
        public string VariableName
        {
            get { return _variableName.Value; }
            set { _variableName.Value = value; }
        }

        public IAppServiceAction AppServiceAction
        {
            get
            {
                // Callers treat a null result as an action that could not be resolved.
                return AppServiceActionId.ApplyResolve(this);
            }
        }

        // MicroflowAction properties
        public override Image Image
        {
            get
            {
                var appService = AppServiceAction;
                // Uses the base action image when the action is unresolved or has no image of its
                // own.
                return appService == null || appService.Image == null ? base.Image : appService.Image;
            }
        }

        // Old properties
        [ModelProperty("MicroflowCall", RetentionType.OldStorage)]
        public MicroflowCall OldMicroFlowCall { get; set; }

        public DataType VariableDataType
        {
            get
            {
                var action = AppServiceAction;
                // An unresolved action yields DataType.Unknown, so IsVariableNameRequired is then
                // false.
                return action == null ? DataType.Unknown : action.ReturnType;
            }
        }

        // Local logic
        private bool IsVariableNameRequired
        {
            get
            {
                // For example, UseVariable true with a return type whose IsValue is false requires
                // no name, and Variable returns null.
                return VariableDataType.IsValue && UseVariable;
            }
        }

        void IHasUsages.CollectUsages(UsagesInfo usages)
        {
            // The identifier is recorded even when null; its ParentId is added only when the
            // identifier exists.
            usages.AddUsage(this, StorageAppServiceActionId);
            if (StorageAppServiceActionId != null)
                usages.AddUsage(this, StorageAppServiceActionId.ParentId);
            
            // The return type may itself refer to model elements, so its usages are collected too.
            VariableDataType.CollectUsages(this, usages);
        }
       
        public override void Check(Problems problems)
        {
            // Problems are reported, not thrown, and each parameter mapping adds its own problems
            // afterwards.
            if (AppServiceActionId == null)
                problems.AddError("No App Service action selected.").At(this);
            
            if (IsVariableNameRequired && String.IsNullOrEmpty(VariableName))
                problems.AddError("No variable name specified.").At(this);
            
            foreach (var parameterMapping in parameterMappings)
               parameterMapping.Check(problems);
        }
        
        public override void Edit()
        {
            ViewFactory.CreateView(ViewType.AppServiceCallActionEditor, new AppServiceCallActionViewModel(this));
        }

        public override string GetCaption()
        {
            return AppServiceActionId != null ? String.Format("Call '{0}'", AppServiceActionId.Name) : "Call App Service action";
        }
        
        public List<ToolStripItem> GetExtraContextMenuItems(Common.TabbedEditorControl editor, Point location)
        {
            // Always returns a new, empty list.
            List<ToolStripItem> items = new List<ToolStripItem>();

            return items;
        }
            
        public void BuildParameterMappings()
        {
            var appService = AppServiceAction;
            if (appService == null)
                return;

            // GroupJoin pairs each parameter with the existing mappings whose ParameterId equals
            // its TypedIdentifier. DefaultIfEmpty yields null where there is no match, so that
            // parameter gets an empty argument. Example: parameters A and B, with old mappings for
            // A and C, give A with its old argument and B with none, and C is dropped. ToList
            // materializes the result before SetParameterMappings clears the list the join reads
            // from.
            List<AppServiceActionParameterMapping> resultMappings = appService.Parameters.GroupJoin(ParameterMappings, parameter => parameter.TypedIdentifier, parameterMapping => parameterMapping.ParameterId, (parameter, resultParameterMapping) => new { parameter, resultParameterMapping })
                .SelectMany(a => a.resultParameterMapping.DefaultIfEmpty(), (a, parameterMapping) => CreateParameterMapping(AppServiceAction.TypedIdentifier, a.parameter.Name, parameterMapping)).ToList();
            
            SetParameterMappings(resultMappings);
        }

        public void SetParameterMappings(IEnumerable<IAppServiceActionParameterMapping> newParameterMappings)
        {
            // The list is cleared first, so the new sequence must not be a lazy view of this same
            // list. The explicit cast throws for any mapping that is not an
            // AppServiceActionParameterMapping.
            parameterMappings.Clear();
            parameterMappings.AddRange(from p in newParameterMappings
                                       select (AppServiceActionParameterMapping) p);
        }

        private AppServiceActionParameterMapping CreateParameterMapping(Identifier<IAppServiceAction> appServiceActionId, string name,
                                                                        IAppServiceActionParameterMapping sourceParameterMapping)
        {
            // Only the argument is carried over from the source mapping. The identifier is rebuilt
            // from the action identifier and the parameter name.
            MicroFlowExpression argument = null;
            if (sourceParameterMapping != null)
                argument = sourceParameterMapping.Argument;

            var appServiceActionParameterId = new AppServiceActionParameterIdentifier(appServiceActionId, name);
            return new AppServiceActionParameterMapping(this, appServiceActionParameterId, argument);
        }
        public IEnumerable<Pointer<string>> Variables
        {
            get
            {
                // Gathers the variables referred to by every argument, skipping null arguments and
                // keeping duplicates.
                var list = new List<string>();
                foreach (var c in parameterMappings)
                {
                    if (c.Argument != null)
                    {
                        list.AddRange(c.Argument.GetReferredVariables());
                    }
                }
                return list.ToPointerList();
            }
        }

        public VariableDefinition Variable
        {
            // The pointer's getter and setter read and write VariableName, so changes made through
            // it update this action. It is null whenever no name is required.
            get { return IsVariableNameRequired ? VariableDefinition.New(PointerUtil.New(() => VariableName, v => VariableName = v), VariableDataType) : null; }
        }

    }
}
