/*
 * Holds the value for one child node of a complex request parameter of a Call Web Service action.
 * A primitive node takes a microflow expression; any other node takes a domain-to-XML export
 * mapping, plus the name of a variable to pass to that mapping when it has a parameter. Each
 * stored field is wrapped in UndoAware and changed only through UndoManager.PropDo, so every edit
 * can be undone. Parameter metadata (primitive type, nillable, optional) is not stored: each read
 * looks it up again through FindParameterInfo, which resolves the imported web service through the
 * grandparent action. The internal methods take a header-or-body flag from the caller and use it
 * to type, rename, collect and check what the node refers to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.ExportMappings;
using Zenranix.Modeler.Integration.WebServices.Call;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.MicroFlows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.MicroflowActions.CallWebserviceAction.RequestHandlings
{
    /// <summary>
    /// Describes a value for a specific child node of a complex parameter.
    /// </summary>
    [ModelClass("Microflows", "WebServiceOperationComplexParameterMapping")]
    public class WebServiceOperationComplexParameterMapping : DocumentObject<ComplexRequestHandling>
    {
        #region Fields
        /// <summary>
        /// Whether the node is sent at all. When false, Check only requires that the parameter be
        /// optional.
        /// </summary>
        private readonly UndoAware<bool> isChecked;
        private readonly UndoAware<string> parameterName;
        /// <summary>
        /// Expression for a primitive node; null means no value has been entered yet.
        /// </summary>
        private readonly UndoAware<MicroFlowExpression> argument;

        /// <summary>
        /// Export mapping used for a non-primitive node; null means none has been chosen.
        /// </summary>
        private readonly UndoAware<ExportMappingIdentifier> mappingId;
        /// <summary>
        /// Variable passed to the mapping's parameter. The empty string, not null, means none;
        /// GetUsedVariables and Check test for that.
        /// </summary>
        private readonly UndoAware<string> mappingVariableName;
        #endregion

        //NOTE: The ComplexRequestHandling has a guaranteed 1-to-1 parent-child relationship with its ComplexRequestMappings. For this reason, we need to pass it to the constructor.
        public WebServiceOperationComplexParameterMapping(ComplexRequestHandling container, bool isChecked, string parameterName, MicroFlowExpression argument, ExportMappingIdentifier mappingId, string mappingVariableName)
            : base(container)
        {

            this.isChecked = new UndoAware<bool>(this, isChecked);
            this.parameterName = new UndoAware<string>(this, parameterName);
            this.argument = new UndoAware<MicroFlowExpression>(this, argument);
            this.mappingId = new UndoAware<ExportMappingIdentifier>(this, mappingId);
            this.mappingVariableName = new UndoAware<string>(this, mappingVariableName);
        }

        /// <summary>
        /// Has no visible caller (it is marked UsedImplicitly). The defaults are checked, empty
        /// name, no argument, no mapping and empty variable name.
        /// </summary>
        [UsedImplicitly]
        private WebServiceOperationComplexParameterMapping(ComplexRequestHandling container)
            : this(container, true, "", null, null, "")
        {
        }

        #region Properties
        [ModelProperty("IsChecked", RetentionType.AlwaysSave)]
        public bool IsChecked
        {
            get { return isChecked.Value; }
            set 
            { 
                // Goes through PropDo so the change is recorded as an undoable step labelled "is
                // checked". The other setters follow the same pattern.
                UndoManager.PropDo(this, "is checked", () => isChecked.Value = value);
            }
        }


        /// <summary>
        /// Get the name of the corresponding parameter.
        /// </summary>
        [ModelProperty("ParameterName", RetentionType.AlwaysSave)]
        public string ParameterName
        {
            get { return parameterName.Value; }
            // Only this class and subclasses may change the name, because it ties the node to the
            // service definition that FindParameterInfo searches.
            protected set
            {
                UndoManager.PropDo(this, "parameter name", () => parameterName.Value = value);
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
                // The parent handling counts as the header handling only if it is the same object
                // as the action's RequestHeaderHandling; any other parent is treated as the body.
                bool isHeaderParameter = ReferenceEquals(Container, Container.Container.RequestHeaderHandling);
                ComplexParameterInfo pi = FindParameterInfo(isHeaderParameter);
                return pi != null ? pi.PrimitiveType : XmlPrimitiveType.Unknown;
            }
        }

        /// <summary>
        /// Returns the mapping corresponding to the MappingId, after resolving it.
        /// </summary>
        public ExportMapping Mapping
        {
            // Resolves on every read, so it reflects whatever the identifier points to now.
            get { return MappingId.ApplyResolve(this); }
        }

        /// <summary>
        /// Get the id of the mapping.
        /// </summary>
        [ModelProperty("Mapping", RetentionType.AlwaysSave)]
        public ExportMappingIdentifier MappingId
        {
            get { return mappingId.Value; }
            set
            {
                UndoManager.PropDo(this, "mapping", () => mappingId.Value = value);
            }
        }

        /// <summary>
        /// Get the name of the mapping parameter variable.
        /// </summary>
        [ModelProperty("MappingVariableName", RetentionType.AlwaysSave)]
        public string MappingVariableName
        {
            get { return mappingVariableName.Value; }
            set
            {
                UndoManager.PropDo(this, "mapping variable name", () => mappingVariableName.Value = value);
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
                // Same header-or-body test as XmlPrimitiveType. The result is false when the
                // parameter cannot be found.
                ComplexParameterInfo pi = FindParameterInfo(this.Container.Container.RequestHeaderHandling == this.Container);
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
                ComplexParameterInfo pi = FindParameterInfo(this.Container.Container.RequestHeaderHandling == this.Container);
                return pi != null && pi.IsOptional;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Replaces Argument with the renamed copy through the undoable setter. The mapping
        /// variable is renamed only on an exact, case-sensitive match with oldName.
        /// </summary>
        internal void RenameVariable(string oldName, string newName)
        {
            if (Argument != null)
                Argument = Argument.RenameVariable(oldName, newName);

            if (MappingVariableName == oldName)
                MappingVariableName = newName;
        }

        /// <summary>
        /// Returns the argument's referred variables, or an empty list when there is no argument,
        /// followed by MappingVariableName when it is not empty.
        /// </summary>
        internal List<string> GetUsedVariables()
        {
            List<string> usages = Argument != null ? Argument.GetReferredVariables() : new List<string>();
            if (MappingVariableName != "")
                usages.Add(MappingVariableName);
            return usages;
        }

        /// <summary>
        /// Looks the parameter up by service name, operation name and the qualified form of
        /// ParameterName, passing XmlQualifiedName.Empty as the second name. The result is null
        /// when the service does not resolve or has no such parameter.
        /// </summary>
        private ComplexParameterInfo FindParameterInfo(bool isHeaderParameter)
        {
            ComplexParameterInfo complexParameter = null;

            ImportedWebService importedWebService = Container.Container.ImportedWebServiceId.ApplyResolve<ImportedWebService>(this);
            if (importedWebService != null)
                complexParameter = importedWebService.FindComplexParameter(Container.Container.ServiceName, Container.Container.OperationName, ParameterName.CreateXmlQualifiedName(), System.Xml.XmlQualifiedName.Empty, isHeaderParameter);

            return complexParameter;
        }

        /// <summary>
        /// Gives the argument expression its scope variables and the data types it may produce
        /// before the expression post-processes itself. Nothing is done when there is no argument.
        /// </summary>
        internal void PostProcess(bool isHeaderParameter, IEnumerable<Variable> scopeVariables)
        {
            if (Argument == null)
                return;

            var expCtx = new MicroFlowExpressionContext(this, true, scopeVariables);

            ComplexParameterInfo paramInfo = FindParameterInfo(isHeaderParameter);

            // Adds the parameter's XML primitive type as a data type only when the parameter is
            // still found in the imported service.
            if (paramInfo != null)
                expCtx.ExpectedTypes.Add(XmlSchemaUtil.ToDataType(paramInfo.PrimitiveType));

            expCtx.ExpectedTypes.Add(DataType.String); // In any case, it should be possible to convert the expression to a string

            // This must come after ExpectedTypes is filled, because the expression reads the
            // context during this call.
            Argument.PostProcess(expCtx);
        }

        internal void CollectUsages(Usages usages)
        {
            if (Argument != null)
                Argument.CollectUsages(this, usages, "");

            // Records the mapping reference, so the mapping is seen as used even when this node is
            // unchecked.
            if (MappingId != null)
                usages.AddUsage(this, MappingId, "");
        }

        /// <summary>
        /// Reports at most one blocking error per node, because each failed step returns. The
        /// exception is the mapping-fit error, which lets the later parameter checks still run.
        /// </summary>
        internal void Check(Problems problems, bool isHeaderParameter)
        {
            // For a body parameter whose name is Amount, location becomes "Body parameter
            // 'Amount'".
            string location = "" + (isHeaderParameter ? "Header" : "Body") + " parameter '" + ParameterName.CreateXmlQualifiedName().Name + '\'';

            if (IsChecked)
            {
                ComplexParameterInfo pi = FindParameterInfo(isHeaderParameter);
                // A primitive node is validated through its expression; any other node is
                // validated through its export mapping and that mapping's parameter.
                if (pi.IsPrimitive)
                {
                    if (Argument == null)
                    {
                        problems.AddError("Missing value.").At(this, location);
                        return;
                    }

                    Argument.Check(this, problems, location);
                }
                else
                {
                    if (MappingId == null)
                    {
                        problems.AddError("No domain-to-XML mapping specified.").At(this, location);
                        return;
                    }

                    // By this point MappingId is not null, so it can be resolved directly.
                    ExportMapping mapping = MappingId.Resolve(this);
                    if (!mapping.CanBeUsedFor(pi))
                        problems.AddError("{0} should map the parameter of the web service.", Description.TypeAndName(mapping, false, true)).At(this, location).At(mapping);
                    // A mapping with a parameter needs a variable name that exists in the action's
                    // scope and whose type can be used as the mapping's parameter type.
                    if (mapping.HasParameter)
                    {
                        if (MappingVariableName == "")
                        {
                            problems.AddError("No domain-to-XML mapping parameter specified.").At(this, location);
                            return;
                        }

                        // Null if no scope variable has this name.
                        Variable variable = Container.Container.ScopeVariables.FirstOrDefault(v => v.Name == MappingVariableName);
                        if (variable == null)
                        {
                            problems.AddError("Domain-to-XML mapping parameter '{0}' does not exist.", MappingVariableName).At(this, location);
                            return;
                        }
                        // The variable's type must be usable as the mapping's parameter type. For
                        // example, if the mapping expects one type and the scope variable has an
                        // unrelated type, this error names both types.
                        if (!variable.DataType.CanBeUsedAs(mapping.ParameterDataType))
                        {
                            problems.AddError("Parameter of domain-to-XML mapping should be of type {0}, but is of type {1}.", mapping.ParameterDataType, variable.DataType).At(this, location);
                            return;
                        }
                    }
                    else if (MappingVariableName != "")
                    {
                        // The opposite case: the mapping takes no parameter, but a variable name
                        // was still entered.
                        problems.AddError("Domain-to-XML mapping parameter specified even though it has no parameter.").At(this, location);
                        return;
                    }
                }
            }
            else
            {
                ComplexParameterInfo pi = FindParameterInfo(isHeaderParameter);

                // An unchecked node is an error only if the parameter is found and is required. If
                // the parameter can no longer be found, nothing is reported here.
                if (pi != null && !pi.IsOptional)
                    problems.AddError("{0} cannot be unchecked because it is required.", location).At(this, location);
            }
        }
        #endregion
    }
}
