/*
 * Binds one page parameter, identified by a PageParameterIdentifier, to a value given either as a
 * page variable or as a microflow expression argument, inside page settings. Every constructor
 * ends in the main one, which sets up a placeholder variable and an empty argument in undo-aware
 * holders. The IIdentifier constructor then swaps in a default variable if one is available.
 * Postprocess and CollectUsages let a containing microflow action reconcile scope variables and
 * gather references to the parameter and its argument.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Pages
{
    [ModelClass("Forms", "PageParameterMapping", SdkName = "Pages$PageParameterMapping")]
    public sealed class PageParameterMapping : DocumentObject<PageSettings>, IPageVariableMapping<PageParameter>, IParameterMapping
    {
        /// <summary>
        /// The cast fails if parameterId is another identifier kind. After the chained constructor
        /// runs, the first available variable with IsDefault set replaces the placeholder.
        /// </summary>
        public PageParameterMapping(PageSettings container, IIdentifier parameterId) : this(container, (PageParameterIdentifier) parameterId)
        {
            PageVariable defaultVariable = PageVariable.GetAvailableFor(this).FirstOrDefault(p => p.IsDefault);
            if (defaultVariable != null)
            {
                // Assigning through the Variable setter also points the default variable's
                // Container at this mapping.
                UndoManager.JustDo(this, () => Variable = defaultVariable);
            }
        }

        public bool ContainsPageVariable
        {
            get { return true; }
        }

        /// <summary>
        /// Variables from local variables or GetMany are always rejected. Any other source is
        /// accepted only when its type matches the parameter, as PageVariableMappingUtil decides.
        /// </summary>
        public bool CanUseVariable(PageVariable variable)
        {
            switch (variable.Source)
            {
                case PageVariableSource.LocalVariable:
                case PageVariableSource.GetMany:
                    return false;
                default:
                    return PageVariableMappingUtil.MatchesVariableType(this, variable);
            }
        }

        /// <summary>
        /// All three explicit interface views return the same ParameterId.
        /// </summary>
        Identifier<PageParameter> IPageVariableMapping<PageParameter>.ParameterId
        {
            get { return ParameterId; }
        }

        IIdentifier<ICallableDocumentParameter> IParameterMapping.ParameterId
        {
            get { return ParameterId; }
        }

        IIdentifier IPageVariableMapping.ParameterId
        {
            get { return ParameterId; }
        }

        /// <summary>
        /// Does nothing unless the mapping sits inside an IMicroflowAction. Otherwise that action's
        /// scope variables go to the shared parameter-mapping postprocessing.
        /// </summary>
        public void Postprocess()
        {
            var containingAction = DocumentObjectUtil.FindContaining<IMicroflowAction>(this);
            if (containingAction != null)
            {
                ParameterMappingUtil.PostprocessParameterMapping(this, containingAction.ScopeVariables);
            }
        }

        public PageParameterMapping(PageSettings container, [NotNull] PageParameterIdentifier parameterId) :
            base(container)    
        {
            if (parameterId == null)
            {
                throw new ArgumentNullException("parameterId");
            }
            this.parameterId = parameterId;
            // The placeholder keeps Variable non-null from the start, matching the setter's rule;
            // Argument starts null.
            this._variable = new UndoAware<PageVariable>(this, new PageVariable(this, null, null, null, null, false));
            this._argument = new UndoAware<MicroflowExpression>(this, null);
        }

        /// <summary>
        /// Supplies an identifier parsed from a constant string, so the main constructor's null
        /// check passes.
        /// </summary>
        [UsedImplicitly]
        private PageParameterMapping(PageSettings container) :
            this(container, PageParameterIdentifier.FromString("i.am.fake"))
        {
        }

        [ModelProperty("Parameter", RetentionType.Minimal, SdkName = "parameter")]
        public PageParameterIdentifier ParameterId
        {
            get
            {
                return this.parameterId;
            }
            // Rejects null, keeping the constructor's rule.
            private set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                this.parameterId = value;
            }
        }
        
        [ModelProperty("Variable", RetentionType.Full, SdkName = "variable")]
        public PageVariable Variable
        {
            get { return _variable.Value; }
            // Null is rejected. After the undo-aware store, the variable's Container is pointed at
            // this mapping.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                _variable.Value = value;
                value.Container = this;
            }
        }

        /// <summary>
        /// Optional, so it may be null; CollectUsages checks for that.
        /// </summary>
        [ModelProperty("Argument", RetentionType.Minimal, SdkName = "argument", Optional = true)]
        public MicroflowExpression Argument
        {
            get { return _argument.Value; }
            set { _argument.Value = value; }
        }

        /// <summary>
        /// The parameter reference is reported every time. The argument expression adds its own
        /// usages only when set.
        /// </summary>
        public void CollectUsages(AddUsageCallback addUsage)
        {
            addUsage(this, ParameterId, "Parameter");
            if (Argument != null)
            {
                Argument.CollectUsages(addUsage, this, "Argument");
            }
        }

        private PageParameterIdentifier parameterId;
        private readonly UndoAware<PageVariable> _variable;
        private readonly UndoAware<MicroflowExpression> _argument;
    }
}
