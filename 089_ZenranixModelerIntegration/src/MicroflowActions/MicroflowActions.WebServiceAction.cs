/*
 * Models how a microflow's web service call fills in its request parameters. SimpleRequestHandling
 * keeps a list of simple mappings keyed by element path. Each complex mapping binds one named
 * parameter either to an expression or to a domain-to-XML export mapping. Every persisted change
 * goes through UndoManager.Do or PropDo, so edits made through the public setters and methods
 * become undoable steps. The handling object passes PostProcess, Check, RenameVariable and usage
 * collection on to each mapping, and each mapping looks up its parameter description in the
 * imported web service named by the action it reaches through Container.Container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.MicroFlows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.MicroflowActions
{
    /// <summary>
    /// Request handling for a header or body whose parameters are all simple; it owns the mapping
    /// list and passes each operation on to every mapping in it.
    /// </summary>
    [ModelClass("Microflows", "SimpleRequestHandling")]
    public class SimpleRequestHandling : RequestHandling
    {
        /// <summary>
        /// Undo-aware list created with this object as owner; outside code only gets a read-only
        /// view, so changes must come through the methods below.
        /// </summary>
        private readonly UndoAwareList<WebServiceOperationSimpleParameterMapping> parameterMappings;


        public SimpleRequestHandling(CallWebServiceAction container)
            : base(container)
        {
            this.parameterMappings = new UndoAwareList<WebServiceOperationSimpleParameterMapping>(this);
        }


        /// <summary>
        /// Protected property that carries the ModelProperty attribute for the mapping list; public
        /// callers read through ParameterMappings instead.
        /// </summary>
        [ModelProperty("ParameterMappings", RetentionType.NoDuplicate)]
        protected UndoAwareList<WebServiceOperationSimpleParameterMapping> DbParameterMappings
        {
            get { return this.parameterMappings; }
        }

        /// <summary>
        /// Read-only view, so additions and removals must go through AddParameterMapping or
        /// ClearParameterMappings to be recorded for undo.
        /// </summary>
        public ReadOnlyList<WebServiceOperationSimpleParameterMapping> ParameterMappings
        {
            get { return this.parameterMappings.ReadOnly(); }
        }


        public void ClearParameterMappings()
        {
            // Clearing inside UndoManager.Do makes the removal of all mappings a single undoable
            // step.
            UndoManager.Do(this, "clear parameter mappings", () =>
            {
                this.parameterMappings.Clear();
            });
        }

        public void AddParameterMapping(WebServiceOperationSimpleParameterMapping parameterMapping)
        {
            // Adds without looking for an existing mapping with the same path; CheckParameters
            // later reports a count or path mismatch if the list no longer matches the operation.
            UndoManager.Do(this, "clear parameter mappings", () =>
            {
                this.parameterMappings.Add(parameterMapping);
            });
        }

        /// <summary>
        /// Passes the action's scope variables so each mapping can type-check its argument
        /// expression against the variables visible at this point.
        /// </summary>
        public override void PostProcess(bool isHeader)
        {
            foreach (WebServiceOperationSimpleParameterMapping mapping in this.parameterMappings)
            {
                mapping.PostProcess(isHeader, this.Container.ScopeVariables);
            }
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failing stage: first whether the
        /// operation allows simple mapping for this part, then whether the mappings match its
        /// parameters, and only then each mapping's own argument. For example, if the operation has
        /// three simple body parameters but only two mappings exist, only the refresh error is
        /// reported, not per-mapping errors.
        /// </summary>
        public override void Check(Problems problems, OperationInfo operation, bool isHeader)
        {
            // Fills the {0} placeholder used twice in the first message, giving "Cannot use simple
            // request body, as the operation's body is complex."
            string headerOrBody = isHeader ? "header" : "body";

            if (!operation.CanUseSimpleRequestMapping(isHeader))
            {
                problems.AddError("Cannot use simple request {0}, as the operation's {0} is complex.", headerOrBody)
                    .At(this);
            }
            else if (!CheckParameters(operation, isHeader))
            {
                // UpperCaseFirst turns "header" into "Header" because the word starts this
                // message.
                problems.AddError("{0} parameter mapping needs to be refreshed.", headerOrBody.UpperCaseFirst())
                    .At(this);
            }
            else
            {
                foreach (WebServiceOperationSimpleParameterMapping mapping in this.parameterMappings)
                {
                    mapping.Check(problems, isHeader);
                }
            }
        }

        /// <summary>
        /// Forwards the rename to every mapping; simple mappings hold variable names only inside
        /// their argument expressions.
        /// </summary>
        public override void RenameVariable(string oldName, string newName)
        {
            foreach (WebServiceOperationSimpleParameterMapping mapping in this.parameterMappings)
            {
                mapping.RenameVariable(oldName, newName);
            }
        }

        /// <summary>
        /// Appends to the caller's list rather than replacing it, so a name used by several
        /// mappings appears once per mapping.
        /// </summary>
        public override void CollectVariableUsages(List<string> usages)
        {
            foreach (WebServiceOperationSimpleParameterMapping mapping in this.parameterMappings)
            {
                usages.AddRange(mapping.GetUsedVariables());
            }
        }

        /// <summary>
        /// Simple handling adds no menu items.
        /// </summary>
        public override void RegisterGoToContextMenuItems(TaskRegistry registry, string headerOrBody)
        {
        }

        /// <summary>
        /// True only when the mapping list has exactly as many entries as the operation's simple
        /// parameters and every parameter path is matched by some mapping's path. The count test is
        /// needed because the path test alone would accept extra mappings: parameters A and B with
        /// mappings A, B and C fail on count, while mappings A and A pass the count but fail
        /// because no mapping covers B.
        /// </summary>
        public bool CheckParameters(OperationInfo operation, bool isHeader)
        {
            List<SimpleParameterInfo> parameters = operation.GetSimpleParameters(isHeader);

            if (parameters.Count != this.parameterMappings.Count)
            {
                return false;
            }

            // Paths are compared with ==, so the result follows whatever equality ElementPath
            // defines for that operator, or reference equality if it defines none.
            return parameters.All(p =>
                   this.parameterMappings.Any(m =>
                   m.ParameterPath == p.Path));
        }
    }

    /// <summary>
    /// Binds one parameter of an operation, identified by its qualified name string, either to an
    /// expression when the parameter is primitive or to a domain-to-XML export mapping plus an
    /// optional variable handed to that mapping.
    /// </summary>
    [ModelClass("Microflows", "WebServiceOperationComplexParameterMapping")]
    public class WebServiceOperationComplexParameterMapping : DocumentObject<ComplexRequestHandling>, IHasUsages
    {
        /// <summary>
        /// Each field is wrapped in UndoAware with this object as owner, and every setter below
        /// changes it inside UndoManager.PropDo.
        /// </summary>
        private readonly UndoAware<bool> isChecked;
        private readonly UndoAware<string> parameterName;
        private readonly UndoAware<MicroFlowExpression> argument;
        private readonly UndoAware<ExportMappingIdentifier> mappingId;
        private readonly UndoAware<string> mappingVariableName;


        /// <summary>
        /// Sets the initial values directly, without going through the undo-recording setters.
        /// </summary>
        public WebServiceOperationComplexParameterMapping(
            ComplexRequestHandling container, bool isChecked, string parameterName, MicroFlowExpression argument,
            ExportMappingIdentifier mappingId, string mappingVariableName)
            : base(container)
        {
            this.isChecked = new UndoAware<bool>(this, isChecked);
            this.parameterName = new UndoAware<string>(this, parameterName);
            this.argument = new UndoAware<MicroFlowExpression>(this, argument);
            this.mappingId = new UndoAware<ExportMappingIdentifier>(this, mappingId);
            this.mappingVariableName = new UndoAware<string>(this, mappingVariableName);
        }

        /// <summary>
        /// Marked UsedImplicitly since no code here calls it; its defaults are checked, empty
        /// names, and a null argument and mapping identifier.
        /// </summary>
        [UsedImplicitly]
        private WebServiceOperationComplexParameterMapping(ComplexRequestHandling container)
            : this(container, true, "", null, null, "")
        {
        }


        [ModelProperty("IsChecked", RetentionType.NoDuplicate)]
        public bool IsChecked
        {
            get { return this.isChecked.Value; }
            set
            {
                UndoManager.PropDo(this, "is checked", () =>
                {
                    this.isChecked.Value = value;
                });
            }
        }

        [ModelProperty("ParameterName", RetentionType.NoDuplicate)]
        public string ParameterName
        {
            get { return this.parameterName.Value; }
            // The setter is protected, so outside code cannot point an existing mapping at a
            // different parameter.
            protected set
            {
                UndoManager.PropDo(this, "parameter name", () =>
                {
                    this.parameterName.Value = value;
                });
            }
        }

        [ModelProperty("Argument", RetentionType.NoDuplicate)]
        public MicroFlowExpression Argument
        {
            get { return this.argument.Value; }
            set
            {
                UndoManager.PropDo(this, "argument", () =>
                {
                    this.argument.Value = value;
                });
            }
        }

        /// <summary>
        /// Computed on each read and not persisted: it looks the parameter up in the imported
        /// service and falls back to Unknown when the lookup yields null.
        /// </summary>
        [ModelProperty("XmlPrimitiveType", RetentionType.NotPersisted)]
        protected XmlPrimitiveType XmlPrimitiveType
        {
            get
            {
                // A mapping counts as a header parameter when its handling object is the same
                // instance as the action's RequestHeaderHandling; any other container counts as
                // body.
                var isHeaderParameter = Container == Container.Container.RequestHeaderHandling;
                var info = FindParameterInfo(isHeaderParameter);
                return info == null ? XmlPrimitiveType.Unknown : info.PrimitiveType;
            }
        }

        /// <summary>
        /// Not a model property; the mapping is resolved from MappingId on every read.
        /// </summary>
        public ExportMapping Mapping
        {
            get { return this.MappingId.ApplyResolve(this); }
        }

        [ModelProperty("Mapping", RetentionType.NoDuplicate)]
        public ExportMappingIdentifier MappingId
        {
            get { return this.mappingId.Value; }
            set
            {
                UndoManager.PropDo(this, "mapping", () =>
                {
                    this.mappingId.Value = value;
                });
            }
        }

        [ModelProperty("MappingVariableName", RetentionType.NoDuplicate)]
        public string MappingVariableName
        {
            get { return this.mappingVariableName.Value; }
            set
            {
                UndoManager.PropDo(this, "mapping variable name", () =>
                {
                    this.mappingVariableName.Value = value;
                });
            }
        }

        /// <summary>
        /// Derived from the web service description like XmlPrimitiveType; false when the parameter
        /// cannot be found.
        /// </summary>
        [ModelProperty("Nillable", RetentionType.NotPersisted)]
        protected bool Nillable
        {
            get
            {
                var isHeaderParameter = (Container == Container.Container.RequestHeaderHandling);
                var info = this.FindParameterInfo(isHeaderParameter);
                return info != null && info.Nillable;
            }
        }

        /// <summary>
        /// Also false when the parameter cannot be found in the imported service.
        /// </summary>
        [ModelProperty("IsOptional", RetentionType.NotPersisted)]
        protected bool IsOptional
        {
            get
            {
                var isHeaderParameter = (Container == Container.Container.RequestHeaderHandling);
                var info = this.FindParameterInfo(isHeaderParameter);
                return info != null && info.IsOptional;
            }
        }


        /// <summary>
        /// Updates both places a variable name can live: the argument expression, whose result is
        /// assigned back through the undo-recording setter, and the plain mapping variable name.
        /// </summary>
        internal void RenameVariable(string oldName, string newName)
        {
            if (this.Argument != null)
            {
                this.Argument = this.Argument.RenameVariable(oldName, newName);
            }
            // Exact string comparison, so a mapping variable name that merely contains oldName is
            // left unchanged.
            if (this.MappingVariableName == oldName)
            {
                this.MappingVariableName = newName;
            }
        }

        /// <summary>
        /// Combines the variables referred to by the argument with the mapping variable name; an
        /// empty name means none is set and is not added.
        /// </summary>
        internal List<string> GetUsedVariables()
        {
            List<string> result = this.Argument != null ? this.Argument.GetReferredVariables() : new List<string>();
            if (this.MappingVariableName != "")
            {
                result.Add(this.MappingVariableName);
            }
            return result;
        }

        /// <summary>
        /// Looks the parameter up by service name, operation name and the parameter name converted
        /// to a qualified name, passing XmlQualifiedName.Empty as the second name; returns null
        /// when the imported web service does not resolve.
        /// </summary>
        private ComplexParameterInfo FindParameterInfo(bool isHeaderParameter)
        {
            ComplexParameterInfo result = null;
            ImportedWebService ws = this.Container.Container.ImportedWebServiceId.ApplyResolve(this);
            if (ws != null)
            {
                result = ws.FindComplexParameter(
                    Container.Container.ServiceName, Container.Container.OperationName,
                    XmlSchemaUtil.CreateXmlQualifiedName(ParameterName),
                    XmlQualifiedName.Empty, isHeaderParameter);
            }

            return result;
        }

        /// <summary>
        /// Type-checks the argument against the expected types, first the parameter's own primitive
        /// type when it is known and then String; without an argument there is nothing to process.
        /// </summary>
        internal void PostProcess(bool isHeaderParameter, IEnumerable<Variable> scopeVariables)
        {
            if (Argument == null)
            {
                return;
            }

            MicroFlowExpressionContext context = new MicroFlowExpressionContext(this, true, scopeVariables);

            ComplexParameterInfo parameterInfo = this.FindParameterInfo(isHeaderParameter);
            if (parameterInfo != null)
            {
                context.ExpectedTypes.Add(parameterInfo.PrimitiveType.ToDataType());
            }

            // String is added after the parameter type whether or not the lookup succeeded, so the
            // list is either [parameter type, String] or just [String].
            context.ExpectedTypes.Add(DataType.String);
            Argument.PostProcess(context);
        }

        /// <summary>
        /// Reports the usages inside the argument, when there is one, and the export mapping
        /// identifier as a reference from this object.
        /// </summary>
        void IHasUsages.CollectUsages(UsagesInfo usages)
        {
            if (Argument != null)
            {
                Argument.CollectUsages(this, usages, "");
            }
            usages.AddUsage(this, MappingId, "");
        }

        /// <summary>
        /// Errors are attached to this object under a label such as "Body parameter 'amount'",
        /// built from the local part of the qualified parameter name. Checked parameters are
        /// validated by kind: primitive ones need an argument expression, complex ones need a
        /// resolvable export mapping that fits the parameter and a matching mapping variable.
        /// Unchecked parameters pass only when the service does not mark them as required.
        /// </summary>
        internal void Check(Problems problems, bool isHeaderParameter)
        {
            var parameterName = string.Format("{0} parameter '{1}'", isHeaderParameter ? "Header" : "Body",
                XmlSchemaUtil.CreateXmlQualifiedName(this.ParameterName).Name);

            if (IsChecked)
            {
                // IsPrimitive decides which of the two rule sets below applies.
                var parameterInfo = this.FindParameterInfo(isHeaderParameter);

                /* primitive parameter mapping */
                if (parameterInfo.IsPrimitive)
                {
                    if (this.Argument == null)
                    {
                        problems.AddError("Missing value.").At(this, parameterName);
                    }
                    else
                    {
                        this.Argument.Check(this, problems, parameterName);
                    }
                }
                /* complex parameter mapping */
                else
                {
                    /* domain-to-xml mapping */
                    if (this.MappingId == null)
                    {
                        problems.AddError("No domain-to-XML mapping specified.").At(this, parameterName);
                    }
                    else
                    {
                        // MappingId is non-null here, but the identifier may no longer resolve to an
                        // existing mapping.
                        ExportMapping mapping = this.MappingId.Resolve(this);
                        if (mapping == null)
                        {
                            problems.AddError("Domain-to-XML mapping could not be found.").At(this, parameterName);
                            // Returns early because the remaining checks need a resolved mapping;
                            // later checks for this parameter are skipped.
                            return;
                        }

                        // Not tied to the checks that follow, so an unsuitable mapping and a
                        // missing mapping parameter can both be reported for the same parameter.
                        if (!mapping.CanBeUsedFor(parameterInfo))
                        {
                            problems.AddError("{0} should map the parameter of the web service.", mapping.TypeAndName())
                                .At(this, parameterName).At(mapping);
                        }

                        // A mapping that takes a parameter needs a variable name that names a
                        // scope variable of a usable type, and a mapping without a parameter must
                        // have an empty name.
                        if (mapping.HasParameter)
                        {
                            if (this.MappingVariableName == "")
                            {
                                problems.AddError("No domain-to-XML mapping parameter specified.").At(this, parameterName);
                            }
                            else
                            {
                                // The name may no longer match any scope variable, which is
                                // reported as an error.
                                Variable variable = Container.Container.ScopeVariables.FirstOrDefault(v => v.Name == this.MappingVariableName);
                                if (variable == null)
                                {
                                    problems.AddError("Domain-to-XML mapping parameter '{0}' does not exist.", this.MappingVariableName).At(this, parameterName);
                                }
                                else if (!variable.DataType.CanBeUsedAs(mapping.ParameterDataType))
                                {
                                    // The expected type is formatted first and the variable's
                                    // actual type second.
                                    problems.AddError("Parameter of domain-to-XML mapping should be of type {0}, but is of type {1}.",
                                                      mapping.ParameterDataType, variable.DataType).At(this, parameterName);
                                }
                            }
                        }
                        else
                        {
                            if (this.MappingVariableName != "")
                            {
                                problems.AddError("Domain-to-XML mapping parameter specified even though it has no parameter.").At(this, parameterName);
                            }
                        }
                    }
                }
            }
            /* not checked */
            else
            {
                // An unchecked parameter is reported only when the service is found and says the
                // parameter is not optional; if the lookup yields null, no error is raised.
                var parameterInfo = this.FindParameterInfo(isHeaderParameter);
                if (parameterInfo != null && !parameterInfo.IsOptional)
                {
                    problems.AddError("{0} cannot be unchecked because it is required.", parameterName).At(this, parameterName);
                }
            }
        }
    }

    /// <summary>
    /// Binds one simple parameter, identified by its element path within the operation's header or
    /// body, to an argument expression; unlike the complex mapping it has no export mapping or
    /// mapping variable.
    /// </summary>
    [ModelClass("Microflows", "WebServiceOperationSimpleParameterMapping")]
    public class WebServiceOperationSimpleParameterMapping : DocumentObject<SimpleRequestHandling>, IHasUsages
    {
        private readonly UndoAware<bool> isChecked;
        private readonly UndoAware<ElementPath> parameterPath;
        private readonly UndoAware<MicroFlowExpression> argument;


        public WebServiceOperationSimpleParameterMapping(
            SimpleRequestHandling container, bool isChecked, ElementPath parameterPath, MicroFlowExpression argument)
            : base(container)
        {
            this.isChecked = new UndoAware<bool>(this, isChecked);
            this.parameterPath = new UndoAware<ElementPath>(this, parameterPath);
            this.argument = new UndoAware<MicroFlowExpression>(this, argument);
        }

        /// <summary>
        /// Marked UsedImplicitly since no code here calls it; it starts checked, with an empty
        /// ElementPath and no argument.
        /// </summary>
        [UsedImplicitly]
        private WebServiceOperationSimpleParameterMapping(SimpleRequestHandling container)
            : this(container, true, new ElementPath(), null)
        {
        }


        /// <summary>
        /// Local name of the path's last step, used only in error labels; for a path ending in an
        /// element named "amount" it yields "amount".
        /// </summary>
        private string ParameterName
        {
            get { return this.ParameterPath.LastStep.QualifiedElementName.Name; }
        }

        [ModelProperty("IsChecked", RetentionType.NoDuplicate)]
        public bool IsChecked
        {
            get { return this.isChecked.Value; }
            set
            {
                UndoManager.PropDo(this, "is checked", () =>
                {
                    this.isChecked.Value = value;
                });
            }
        }

        [ModelProperty("ParameterPath", RetentionType.NoDuplicate)]
        public ElementPath ParameterPath
        {
            get { return this.parameterPath.Value; }
            protected set
            {
                UndoManager.PropDo(this, "parameter path", () =>
                {
                    this.parameterPath.Value = value;
                });
            }
        }

        [ModelProperty("Argument", RetentionType.NoDuplicate)]
        public MicroFlowExpression Argument
        {
            get { return this.argument.Value; }
            set
            {
                UndoManager.PropDo(this, "argument", () =>
                {
                    this.argument.Value = value;
                });
            }
        }

        [ModelProperty("XmlPrimitiveType", RetentionType.NotPersisted)]
        protected XmlPrimitiveType XmlPrimitiveType
        {
            get
            {
                var isHeaderParameter = Container == Container.Container.RequestHeaderHandling;
                var info = FindParameterInfo(isHeaderParameter);
                // Reads info.Type here, where the complex mapping reads PrimitiveType, because the
                // two lookups return different info types.
                return info == null ? XmlPrimitiveType.Unknown : info.Type;
            }
        }

        [ModelProperty("Nillable", RetentionType.NotPersisted)]
        protected bool Nillable
        {
            get
            {
                var isHeaderParameter = (Container == Container.Container.RequestHeaderHandling);
                var info = this.FindParameterInfo(isHeaderParameter);
                return info != null && info.Nillable;
            }
        }

        [ModelProperty("IsOptional", RetentionType.NotPersisted)]
        protected bool IsOptional
        {
            get
            {
                var isHeaderParameter = (Container == Container.Container.RequestHeaderHandling);
                var info = this.FindParameterInfo(isHeaderParameter);
                return info != null && info.IsOptional;
            }
        }


        /// <summary>
        /// Only the argument can refer to variables, so it is the only thing renamed.
        /// </summary>
        internal void RenameVariable(string oldName, string newName)
        {
            if (this.Argument != null)
            {
                this.Argument = this.Argument.RenameVariable(oldName, newName);
            }
        }

        /// <summary>
        /// Returns a new empty list when there is no argument, so callers such as
        /// CollectVariableUsages can always AddRange the result.
        /// </summary>
        internal List<string> GetUsedVariables()
        {
            if (this.Argument == null)
            {
                return new List<string>();
            }

            return this.Argument.GetReferredVariables();
        }

        private SimpleParameterInfo FindParameterInfo(bool isHeaderParameter)
        {
            SimpleParameterInfo result = null;
            // The identifier is tested for null before Resolve is called; an unset or unresolvable
            // service makes the lookup return null.
            ImportedWebService ws = Container.Container.ImportedWebServiceId == null ? null : Container.Container.ImportedWebServiceId.Resolve(this);
            if (ws != null)
            {
                // Looks the parameter up by its full element path rather than by name, the same
                // key CheckParameters uses to pair mappings with parameters.
                result = ws.FindSimpleParameter(
                                Container.Container.ServiceName,
                                Container.Container.OperationName,
                                ParameterPath, isHeaderParameter);
            }

            return result;
        }

        /// <summary>
        /// Uses the same expected-type order as the complex mapping: the parameter's own type when
        /// found, then String.
        /// </summary>
        internal void PostProcess(bool isHeaderParameter, IEnumerable<Variable> scopeVariables)
        {
            if (Argument == null)
            {
                return;
            }

            MicroFlowExpressionContext context = new MicroFlowExpressionContext(this, true, scopeVariables);

            var parameterInfo = this.FindParameterInfo(isHeaderParameter);
            if (parameterInfo != null)
            {
                context.ExpectedTypes.Add(parameterInfo.Type.ToDataType());
            }

            context.ExpectedTypes.Add(DataType.String);
            Argument.PostProcess(context);
        }

        /// <summary>
        /// Only the argument contributes usages; there is no mapping reference to report.
        /// </summary>
        void IHasUsages.CollectUsages(UsagesInfo usages)
        {
            if (Argument != null)
            {
                Argument.CollectUsages(this, usages, "");
            }
        }

        /// <summary>
        /// Unlike the complex mapping, a checked simple parameter only needs an argument
        /// expression, which is then checked itself; the parameter description is looked up only in
        /// the unchecked case.
        /// </summary>
        internal void Check(Problems problems, bool isHeaderParameter)
        {
            var parameterName = string.Format("{0} parameter '{1}'", isHeaderParameter ? "Header" : "Body", this.ParameterName);

            if (IsChecked)
            {
                if (this.Argument == null)
                {
                    problems.AddError("Missing value.").At(this, parameterName);
                }
                else
                {
                    this.Argument.Check(this, problems, parameterName);
                }
            }
            /* not checked */
            else
            {
                var parameterInfo = this.FindParameterInfo(isHeaderParameter);
                // No error is raised when the parameter cannot be found in the imported service.
                if (parameterInfo != null && !parameterInfo.IsOptional)
                {
                    problems.AddError("{0} cannot be unchecked because it is required.", parameterName).At(this, parameterName);
                }
            }
        }
    }
}
