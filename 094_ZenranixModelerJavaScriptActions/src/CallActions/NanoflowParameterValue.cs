/*
 * Holds a parameter value that refers to a nanoflow by identifier in a JavaScript action call. It
 * counts as filled in once a nanoflow is set, uses no variables and reports the nanoflow as its
 * single usage; postprocessing, renaming and checking do nothing here.
 */
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaScriptActions.CallActions
{
	[ModelClass("Nanoflows", "NanoflowParameterValue", SdkName = "Nanoflows$NanoflowParameterValue")]
	public sealed class NanoflowParameterValue : CodeActionParameterValue, IHasUsages
	{
		private readonly UndoAware<NanoflowIdentifier> _nanoflowId;

		public override bool IsFilledIn => NanoflowId != null;

		public override void Postprocess(IMicroflowExpressionContext context)
		{
		}

		public override IEnumerable<string> GetUsedVariables()
		{
			return Enumerable.Empty<string>();
		}

		public override void RenameVariable(string oldName, string newName)
		{
		}

		public override void Check(IProblems problems, string parameterText)
		{
		}

		/// <summary>
		/// Returns null for any context, since this value names a nanoflow and not an entity.
		/// </summary>
		public override EntityIdentifier GetEntityId(IMicroflowExpressionContext context)
		{
			return null;
		}

		public NanoflowParameterValue(CodeActionParameterMapping container)
			: base(container)
		{
			// Starts with no nanoflow, so IsFilledIn stays false until NanoflowId is set.
			_nanoflowId = new UndoAware<NanoflowIdentifier>(this, null);
		}

		[ModelProperty("Nanoflow", RetentionType.Name, SdkName = "nanoflow", Optional = true)]
		public NanoflowIdentifier NanoflowId
		{
			get
			{
				return _nanoflowId.Value;
			}
			set
			{
				_nanoflowId.Value = value;
			}
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			// Reports the identifier under the property name Nanoflow even while it is null.
			addUsage(this, NanoflowId, "Nanoflow");
		}
	}
}
