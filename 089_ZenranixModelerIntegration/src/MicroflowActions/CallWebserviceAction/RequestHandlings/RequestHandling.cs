/*
 * Defines how the request header or body of a web service call action is produced, as three
 * persisted variants under one abstract base. ComplexRequestHandling keeps per-parameter mappings,
 * CustomRequestHandling uses a text template, and MappingRequestHandling uses one domain-to-XML
 * export mapping with an optional variable. Each variant implements the same hooks:
 * post-processing, usage collection, checks that report into Problems, variable renaming and usage
 * listing, and context-menu entries that open the mappings used. An isHeader flag or a header/body
 * label lets one class serve either part. Mutable state is held in UndoAwareList and UndoAware
 * wrappers, and list edits run inside UndoManager.Do.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Integration.ExternalElements;
using Zenranix.Modeler.Integration.ExportMappings;
using Zenranix.Modeler.Integration.WebServices.Call;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.MicroflowActions.CallWebserviceAction.RequestHandlings
{
    /// <summary>
    /// Base of the three request variants; each is created with the owning CallWebServiceAction as
    /// container, which the variants use for scope variables and operation lookup.
    /// </summary>
    [ModelClass("Microflows","RequestHandling")]
    public abstract class RequestHandling : DocumentObject<CallWebServiceAction>
    {
        /// <summary>
        /// isHeader tells a variant whether it serves the request header or the body; headerOrBody
        /// in RegisterGoToContextMenuItems is the matching text used in menu entries.
        /// </summary>
        public abstract void PostProcess(bool isHeader);
        public abstract void CollectUsages(Usages usages);
        public abstract void Check(Problems problems, OperationInfo operation, bool isHeader);
        public abstract void RenameVariable(string oldName, string newName);
        public abstract void CollectVariableUsages(List<string> usages);
        public abstract void RegisterGoToContextMenuItems(TaskRegistry registry, string headerOrBody);

        protected RequestHandling(CallWebServiceAction container) : base(container)
        {
        }
    }

    [ModelClass("Microflows","ComplexRequestHandling")]
    public class ComplexRequestHandling : RequestHandling
    {
        /// <summary>
        /// Ordered per-parameter mappings, persisted as the ParameterMappings model property
        /// through DbParameterMappings; public access is read-only through ParameterMappings.
        /// </summary>
        private readonly UndoAwareList<WebServiceOperationComplexParameterMapping> parameterMappings;

        public ComplexRequestHandling(CallWebServiceAction container) : base(container)
        {
            parameterMappings = new UndoAwareList<WebServiceOperationComplexParameterMapping>(this);
        }

        [ModelProperty("ParameterMappings", RetentionType.Value)]
        protected UndoAwareList<WebServiceOperationComplexParameterMapping> DbParameterMappings
        {
            get { return parameterMappings; }
        }

        public ReadOnlyList<WebServiceOperationComplexParameterMapping> ParameterMappings
        {
            get { return parameterMappings.ReadOnly(); }
        }

        /// <summary>
        /// Clearing and adding each run inside UndoManager.Do, so every call is recorded as one
        /// undoable step.
        /// </summary>
        public void ClearParameterMappings()
        {
            UndoManager.Do(this, "clear parameter mappings", delegate
            {
                parameterMappings.Clear();
            });
        }

        public void AddParameterMapping(WebServiceOperationComplexParameterMapping parameterMapping)
        {
            UndoManager.Do(this, "clear parameter mappings", delegate
            {
                parameterMappings.Add(parameterMapping);
            });
        }

        /// <summary>
        /// Passes isHeader and the action's scope variables on to every mapping.
        /// </summary>
        public override void PostProcess(bool isHeader)
        {
            foreach (var parameterMapping in parameterMappings)
                parameterMapping.PostProcess(isHeader, Container.ScopeVariables);
        }

        public override void CollectUsages(Usages usages)
        {
            foreach (var parameterMapping in parameterMappings)
            {
                parameterMapping.CollectUsages(usages);
            }
        }

        /// <summary>
        /// When the configured mappings no longer match the operation's complex parameters, one
        /// error is reported and none of the individual mappings is checked. For a header this
        /// reads "Header parameter mapping needs to be refreshed."
        /// </summary>
        public override void Check(Problems problems, OperationInfo operation, bool isHeader)
        {
            string headerOrBody = isHeader ? "header" : "body";
            if (!CheckParameters(operation, isHeader))
            {
                problems.AddError("{0} parameter mapping needs to be refreshed.", headerOrBody.UpperCaseFirst()).At(this);
                return;
            }

            foreach (WebServiceOperationComplexParameterMapping parameterMapping in parameterMappings)
                parameterMapping.Check(problems, isHeader);
        }

        public override void RenameVariable(string oldName, string newName)
        {
            foreach (var unimportantModelWebServiceOperationComplexParameterMapping in parameterMappings)
                unimportantModelWebServiceOperationComplexParameterMapping.RenameVariable(oldName, newName);
        }

        public override void CollectVariableUsages(List<string> usages)
        {
            foreach (WebServiceOperationComplexParameterMapping parameterMapping in parameterMappings)
            {
                usages.AddRange(parameterMapping.GetUsedVariables());
            }
        }

        /// <summary>
        /// Mappings without a mapping identifier get no entry. The others are listed as the
        /// header/body text followed by "parameter" and the quoted parameter name.
        /// </summary>
        public override void RegisterGoToContextMenuItems(TaskRegistry registry, string headerOrBody)
        {
            foreach (var parameterMapping in parameterMappings)
            {
                if (Equals(parameterMapping.MappingId, null))
                    continue;
                string taskText = string.Format("{0} parameter '{1}'", headerOrBody, parameterMapping.ParameterName);
                CallWebServiceAction.RegisterOpenMappingItem(registry, parameterMapping.Mapping, taskText);
            }
        }

        /// <summary>
        /// Compares by name. The operation's parameter names are turned into strings and
        /// de-duplicated, then must match the configured names in count, and each must appear among
        /// them. Example: operation parameters a, a, b give {a, b}. Configured [a, b] passes, [a]
        /// fails on count, and [a, c] fails because b is missing. Configured names are not
        /// de-duplicated, so [a, a] against {a} also fails on count.
        /// </summary>
        public bool CheckParameters(OperationInfo operation, bool isHeader)
        {
            var complexParameters = operation.GetComplexParameters(isHeader);
            List<string> parameterNames = complexParameters.Select(p => p.ParameterName.ToString()).Distinct().ToList();

            var configuredParameterMappingNames = parameterMappings.Select(m => m.ParameterName).ToList();

            if (parameterNames.Count != configuredParameterMappingNames.Count)
                return false;

            return parameterNames.All(configuredParameterMappingNames.Contains);
        }
    }

    /// <summary>
    /// Produces the request from a StringTemplate that belongs to this object. Usages, checks,
    /// renaming and variable lookup all go to the template, and Check ignores the operation and
    /// isHeader. There is no post-processing and no mapping to open. As ITemplateContainer it
    /// exposes the action's scope variables.
    /// </summary>
    [ModelClass("Microflows","CustomRequestHandling")]
    public class CustomRequestHandling : RequestHandling, ITemplateContainer
    {
        public CustomRequestHandling(CallWebServiceAction container) : base(container)
        {
            Template = new StringTemplate(this);
        }

        [ModelProperty("Template", RetentionType.Value)]
        public StringTemplate Template { get; internal set; }

        public IList<Variable> ScopeVariables
        {
            get { return Container.ScopeVariables; }
        }

        public override void PostProcess(bool isHeader)
        {
        }

        public override void CollectUsages(Usages usages)
        {
            Template.CollectUsages(usages);
        }

        public override void Check(Problems problems, OperationInfo operation, bool isHeader)
        {
            Template.Check(problems);
        }

        public override void RenameVariable(string oldName, string newName)
        {
            Template.RenameVariable(oldName, newName);
        }

        public override void CollectVariableUsages(List<string> usages)
        {
            usages.AddRange(Template.GetUsedVariables());
        }

        public override void RegisterGoToContextMenuItems(TaskRegistry registry, string headerOrBody)
        {
        }
    }

    [ModelClass("Microflows","MappingRequestHandling")]
    public class MappingRequestHandling : RequestHandling
    {
        /// <summary>
        /// The mapping identifier starts as null and the variable name as empty text; an empty name
        /// means no mapping parameter is supplied.
        /// </summary>
        private readonly UndoAware<ExportMappingIdentifier> mappingId;
        private readonly UndoAware<string> mappingVariableName;

        public MappingRequestHandling(CallWebServiceAction container) : base(container)
        {
            mappingId = new UndoAware<ExportMappingIdentifier>(this, null);
            mappingVariableName = new UndoAware<string>(this, "");
        }

        [ModelProperty("MappingVariableName", RetentionType.Value)]
        public string MappingVariableName
        {
            get { return mappingVariableName.Value; }
            set { mappingVariableName.Value = value; }
        }

        /// <summary>
        /// Reading resolves the stored identifier to the export mapping; writing stores only the
        /// given mapping's identifier.
        /// </summary>
        public ExportMapping Mapping
        {
            get { return MappingId.ApplyResolve(this); }
            set { MappingId = value.Apply(v => v.Identifier); }
        }

        [ModelProperty("MappingId", RetentionType.Value)]
        public ExportMappingIdentifier MappingId
        {
            get { return mappingId.Value; }
            set { mappingId.Value = value; }
        }

        public override void PostProcess(bool isHeader)
        {
        }

        public override void CollectUsages(Usages usages)
        {
            usages.AddUsage(this, MappingId);
        }

        /// <summary>
        /// Looks the operation up through the container rather than the operation argument, and
        /// reports nothing when none is found. It then stops at the first error. The checks are a
        /// missing mapping, and a mapping that cannot serve this part of this operation. For a
        /// mapping with a parameter, they are an empty variable name or a variable whose type
        /// cannot be used as the parameter type; an unknown variable name gives no error here. For
        /// a mapping without a parameter, a variable name that is set is an error. Errors are
        /// placed under "Request header" or "Request body".
        /// </summary>
        public override void Check(Problems problems, OperationInfo operation, bool isHeader)
        {
            var opInfo = Container.FindOperation();
            if (opInfo == null)
                return;

            string headerOrBody = "Request " + (isHeader ? "header" : "body");

            if (Equals(MappingId, null))
            {
                problems.AddError("No domain-to-XML mapping specified.").At(this, headerOrBody);
                return;
            }

            ExportMapping mapping = IdentifierUtil.Resolve(MappingId, this);
            if (!mapping.CanBeUsedFor(opInfo, isHeader))
            {
                problems.AddError("{0} should map the {1} of the web service.", Description.TypeAndName(mapping, false, true), headerOrBody.ToLowerInvariant()).At(this, headerOrBody).At(mapping);
                return;
            }

            if (mapping.HasParameter)
            {
                if (MappingVariableName == "")
                {
                    problems.AddError("No domain-to-XML mapping parameter specified.").At(this, headerOrBody);
                    return;
                }
                // Variables are looked up by exact name in the scope of the action's own
                // container.
                Variable variable = Container.Container.ScopeVariables.Find(v => v.Name == MappingVariableName);
                if (variable == null)
                    return;
                if (!variable.DataType.CanBeUsedAs(mapping.ParameterDataType))
                    problems.AddError("Parameter of domain-to-XML mapping should be of type {0}, but is of type {1}.", mapping.ParameterDataType, variable.DataType).At(this, headerOrBody);
                return;
            }

            if (MappingVariableName != "")
                problems.AddError("Domain-to-XML mapping parameter specified even though it has no parameter.").At(this, headerOrBody);
        }

        /// <summary>
        /// Only a variable name that equals oldName exactly is replaced.
        /// </summary>
        public override void RenameVariable(string oldName, string newName)
        {
            if (MappingVariableName == oldName)
                MappingVariableName = newName;
        }

        public override void CollectVariableUsages(List<string> usages)
        {
            if (MappingVariableName != "")
                usages.Add(MappingVariableName);
        }

        /// <summary>
        /// Adds a menu entry opening the export mapping, labelled with headerOrBody alone, when an
        /// identifier is set.
        /// </summary>
        public override void RegisterGoToContextMenuItems(TaskRegistry registry, string headerOrBody)
        {
            if (!Equals(MappingId, null))
                CallWebServiceAction.RegisterOpenMappingItem(registry, Mapping, headerOrBody);
        }
    }
}
