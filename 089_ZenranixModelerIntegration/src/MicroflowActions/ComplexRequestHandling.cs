/*
 * Stores a web service call's request header or body as a list of complex parameter mappings, one
 * per parameter. The list is kept in an undo-aware collection and is exposed to callers only as a
 * read-only view. Edits go through the undo manager. Post-processing, renaming, usage collection
 * and menu registration are forwarded to every mapping in list order. Check first compares the
 * stored parameter names with the operation's complex parameters; if they differ, it reports a
 * single refresh error and skips the per-mapping checks.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using System.Linq;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.MicroflowActions
{
	// Request header or body assembled from a mapping
	[ModelClass("Microflows", "ComplexRequestHandling")]
	public class ComplexRequestHandling : RequestHandling
	{
		/// <summary>
		/// The list is created with this object as its owner, and the protected property exposes it
		/// to model storage under ParameterMappings.
		/// </summary>
		private readonly UndoAwareList<WebServiceOperationComplexParameterMapping> parameterMappings;

		[ModelProperty("ParameterMappings")]
		protected UndoAwareList<WebServiceOperationComplexParameterMapping> DbParameterMappings => parameterMappings;

		public ReadOnlyList<WebServiceOperationComplexParameterMapping> ParameterMappings => EnumerableUtil.ReadOnly(parameterMappings);

		public ComplexRequestHandling(CallWebServiceAction container)
			: base(container)
		{
			this.parameterMappings = new UndoAwareList<WebServiceOperationComplexParameterMapping>(this);
		}

        public void ClearParameterMappings()
        {
			// Running the change inside UndoManager.Do records it as one undoable step.
			UndoManager.Do(this, "clear parameter mappings", delegate
			{
                this.parameterMappings.Clear();
            });
        }

		public void AddParameterMapping(WebServiceOperationComplexParameterMapping parameterMapping)
		{
            UndoManager.Do(this, "clear parameter mappings", delegate
            {
                this.parameterMappings.Add(parameterMapping);
            });
        }

        public override void PostProcess(bool isHeader)
		{
			foreach (WebServiceOperationComplexParameterMapping parameterMapping in this.parameterMappings)
			{
				parameterMapping.PostProcess(isHeader, base.Container.ScopeVariables);
			}
		}

		public override void Check(Problems problems, OperationInfo operation, bool isHeader)
		{
			string arg = (isHeader ? "header" : "body");
			// On a mismatch only the refresh error is reported, because the per-mapping checks
			// would run against a parameter set that no longer matches the operation.
			if (!CheckParameters(operation, isHeader))
			{
				problems.AddError("{0} parameter mapping needs to be refreshed.", arg.UpperCaseFirst()).At(this);
				return;
			}
			foreach (WebServiceOperationComplexParameterMapping parameterMapping in this.parameterMappings)
			{
				parameterMapping.Check(problems, isHeader);
			}
		}

		public override void RenameVariable(string oldName, string newName)
		{
			foreach (WebServiceOperationComplexParameterMapping parameterMapping in this.parameterMappings)
			{
				parameterMapping.RenameVariable(oldName, newName);
			}
		}

		public override void CollectVariableUsages(System.Collections.Generic.List<string> usages)
		{
			foreach (WebServiceOperationComplexParameterMapping parameterMapping in this.parameterMappings)
			{
				usages.AddRange(parameterMapping.GetUsedVariables());
			}
		}

		public override void RegisterGoToContextMenuItems(TaskRegistry registry, string headerOrBody)
		{
			foreach (WebServiceOperationComplexParameterMapping parameterMapping in this.parameterMappings)
			{
				// Only mappings that have a chosen mapping get a menu entry; when headerOrBody is
				// Body, the label reads like "Body parameter 'x'".
				if (parameterMapping.MappingId != null)
				{
					string text = $"{headerOrBody} parameter '{parameterMapping.ParameterName}'";
					CallWebServiceAction.RegisterOpenMappingItem(registry, parameterMapping.Mapping, text);
				}
			}
		}

		public bool CheckParameters(OperationInfo operation, bool isHeader)
		{
			System.Collections.Generic.IEnumerable<ComplexParameterInfo> complexParameters = operation.GetComplexParameters(isHeader);
			// Operation names are de-duplicated but stored names are not. For example, operation
			// parameters {a, b} pass with mappings {a, b}, fail the Contains test with {a, a}, and
			// fail the count test with {a}.
			System.Collections.Generic.List<string> list = complexParameters.Select((ComplexParameterInfo p) => p.ParameterName.ToString()).Distinct().ToList();
			System.Collections.Generic.List<string> list2 = parameterMappings.Select((WebServiceOperationComplexParameterMapping m) => m.ParameterName).ToList();
			if (list.Count != list2.Count)
			{
				return false;
			}
			return list.All(list2.Contains);
		}
	}
}
