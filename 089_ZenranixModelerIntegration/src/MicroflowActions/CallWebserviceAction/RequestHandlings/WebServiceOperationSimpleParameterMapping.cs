/*
 * Holds the value for one simple parameter of a web service operation, identified by an element
 * path: an optional-use flag and a microflow expression. The owning SimpleRequestHandling calls
 * the internal methods for each of its mappings, with a flag saying whether it handles the header
 * or the body. Type, nillable and optional details are looked up in the imported web service on
 * every read through FindParameterInfo. Every stored change goes through UndoManager.PropDo, so
 * edits can be undone.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.ExternalElements;
using Zenranix.Modeler.Integration.WebServices.Call;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.MicroFlows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.MicroflowActions.CallWebserviceAction.RequestHandlings
{
    /// <summary>
    /// Describes a value for a simple parameter of a web service operation.
    /// </summary>
    [ModelClass("Microflows", "WebServiceOperationSimpleParameterMapping")]
    public class WebServiceOperationSimpleParameterMapping : DocumentObject<SimpleRequestHandling>
    {
        #region Fields
        /// <summary>
        /// When false, the parameter is left out, and Check only requires that it be optional.
        /// </summary>
        private readonly UndoAware<bool> isChecked;
        /// <summary>
        /// Path to the parameter's element. SimpleRequestHandling.CheckParameters matches mappings
        /// to the operation's parameters by comparing this path.
        /// </summary>
        private readonly UndoAware<ElementPath> parameterPath;
        private readonly UndoAware<MicroFlowExpression> argument;
        #endregion

        //NOTE: The SimpleRequestHandling has a guaranteed 1-to-1 parent-child relationship with its SimpleRequestMappings. For this reason, we need to pass it to the constructor.
        public WebServiceOperationSimpleParameterMapping(SimpleRequestHandling container, bool isChecked, ElementPath parameterPath, MicroFlowExpression argument)
            : base(container)
        {
            this.isChecked = new UndoAware<bool>(this, isChecked);
            this.parameterPath = new UndoAware<ElementPath>(this, parameterPath);
            this.argument = new UndoAware<MicroFlowExpression>(this, argument);
        }

        /// <summary>
        /// Has no visible caller (it is marked UsedImplicitly). The defaults are checked, an empty
        /// ElementPath and no argument.
        /// </summary>
        [UsedImplicitly]
        private WebServiceOperationSimpleParameterMapping(SimpleRequestHandling container)
            : this(container, true, new ElementPath(), null)
        {
        }

        #region Properties
        /// <summary>
        /// Get the name of the corresponding parameter.
        /// </summary>
        private string ParameterName
        {
            // Takes the local name of the path's last step. For a path ending in an element named
            // Amount, this gives "Amount", which Check uses in its messages.
            get { return ParameterPath.LastStep.QualifiedElementName.Name; }
        }

        [ModelProperty("IsChecked", RetentionType.AlwaysSave)]
        public bool IsChecked
        {
            get { return isChecked.Value; }
            set 
            { 
                UndoManager.PropDo(this, "is checked", () => isChecked.Value = value);
            }
        }

        /// <summary>
        /// The setter is protected, because the path is what ties the mapping to a parameter;
        /// changing it would break the match that CheckParameters relies on.
        /// </summary>
        [ModelProperty("ParameterPath", RetentionType.AlwaysSave)]
        public ElementPath ParameterPath
        {
            get { return parameterPath.Value; }
            protected set
            {
                UndoManager.PropDo(this, "parameter path", () => parameterPath.Value = value);
            }
        }

        /// <summary>
        /// Get the argument expression.
        /// </summary>
        [ModelProperty("Argument", RetentionType.AlwaysSave)]
        public MicroFlowExpression Argument
        {
            get { return argument.Value; }
            set
            {
                UndoManager.PropDo(this, "argument", () => argument.Value = value);
            }
        }

        /// <summary>
        /// Get the primitive data type of the corresponding parameter, or XmlPrimitiveType.Unknown if the parameter cannot be found.
        /// </summary>
        [ModelProperty("XmlPrimitiveType", RetentionType.OnceFetched)]
        protected XmlPrimitiveType XmlPrimitiveType
        {
            get
            {
                // The parent counts as the header handling only if it is the same object as the
                // action's RequestHeaderHandling; otherwise the lookup searches the body.
                bool isHeaderParameter = ReferenceEquals(Container, Container.Container.RequestHeaderHandling);
                SimpleParameterInfo pi = FindParameterInfo(isHeaderParameter);
                return pi != null ? pi.Type : XmlPrimitiveType.Unknown;
            }
        }

        /// <summary>
        /// Get whether the corresponding parameters is nillable. False if the corresponding parameter cannot be found.
        /// </summary>
        [ModelProperty("Nillable", RetentionType.OnceFetched)]
        protected bool Nillable
        {
            get
            {
                // Same header-or-body test as XmlPrimitiveType. The result is false when no
                // parameter matches.
                SimpleParameterInfo pi = FindParameterInfo(this.Container.Container.RequestHeaderHandling == this.Container);
                return pi != null && pi.Nillable;
            }
        }

        /// <summary>
        /// Get whether the corresponding parameter is optional. False if the corresponding parameter cannot be found.
        /// </summary>
        [ModelProperty("IsOptional", RetentionType.OnceFetched)]
        protected bool IsOptional
        {
            get
            {
                SimpleParameterInfo pi = FindParameterInfo(this.Container.Container.RequestHeaderHandling == this.Container);
                return pi != null && pi.IsOptional;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The expression returns a renamed copy, which is stored back through the undoable setter.
        /// A null argument is left alone.
        /// </summary>
        internal void RenameVariable(string oldName, string newName)
        {
            if (Argument != null)
                Argument = Argument.RenameVariable(oldName, newName);
        }

        /// <summary>
        /// Only the argument can refer to variables; with no argument the result is an empty list.
        /// </summary>
        internal List<string> GetUsedVariables()
        {
            return Argument != null ? Argument.GetReferredVariables() : new List<string>();
        }

        /// <summary>
        /// The identifier is checked for null before it is resolved. The result is null when there
        /// is no service, the service cannot be resolved, or no parameter matches the path.
        /// </summary>
        private SimpleParameterInfo FindParameterInfo(bool isHeaderParameter)
        {
            SimpleParameterInfo simpleParameter = null;

            ImportedWebService importedWebService = Container.Container.ImportedWebServiceId == null ? null : Container.Container.ImportedWebServiceId.Resolve<ImportedWebService>(this);
            if (importedWebService != null)
                simpleParameter = importedWebService.FindSimpleParameter(Container.Container.ServiceName, Container.Container.OperationName, ParameterPath, isHeaderParameter);

            return simpleParameter;
        }

        /// <summary>
        /// Sets up the argument's expression context before the expression post-processes itself.
        /// Does nothing when there is no argument.
        /// </summary>
        internal void PostProcess(bool isHeaderParameter, IEnumerable<Variable> scopeVariables)
        {
            if (Argument == null)
                return;

            var expCtx = new MicroFlowExpressionContext(this, true, scopeVariables);

            SimpleParameterInfo paramInfo = FindParameterInfo(isHeaderParameter);

            // The parameter's own type is added only when the parameter is still found.
            if (paramInfo != null)
                expCtx.ExpectedTypes.Add(XmlSchemaUtil.ToDataType(paramInfo.Type));

            // Because String is always added, the context has at least one expected type even when
            // the parameter has disappeared.
            expCtx.ExpectedTypes.Add(DataType.String); // In any case, it should be possible to convert the expression to a string

            Argument.PostProcess(expCtx);
        }

        internal void CollectUsages(Usages usages)
        {
            if (Argument != null)
                Argument.CollectUsages(this, usages, "");
        }

        /// <summary>
        /// A checked parameter must have an argument, which is then checked by the expression
        /// itself. An unchecked one must be optional.
        /// </summary>
        internal void Check(Problems problems, bool isHeaderParameter)
        {
            // For a header parameter whose path ends in Token, location becomes "Header parameter
            // 'Token'".
            string location = "" + (isHeaderParameter ? "Header" : "Body") + " parameter '" + ParameterName + '\'';

            if (IsChecked)
            {
                // Returns immediately, because there is no expression to check.
                if (Argument == null)
                {
                    problems.AddError("Missing value.").At(this, location);
                    return;
                }

                Argument.Check(this, problems, location);
            }
            else
            {
                SimpleParameterInfo pi = FindParameterInfo(isHeaderParameter);

                // No error is reported when the parameter cannot be found; CheckParameters in the
                // owner reports that case as a mapping that needs refreshing.
                if (pi != null && !pi.IsOptional)
                    problems.AddError("{0} cannot be unchecked because it is required.", location).At(this, location);
            }
        }
        #endregion
    }
}
