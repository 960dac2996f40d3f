/*
 * Holds one parameter binding inside an ExportMicroflowCall: a parameter identifier and the
 * LevelOfParent number of the argument passed to it. LevelOfParent sits in an undo-aware holder
 * and its setter goes through UndoManager, while the identifier is a plain field. Check validates
 * the binding against the allowed arguments: level 0 means no argument, a level not in the list is
 * invalid, and a known argument type must be usable as the parameter type.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("ExportMappings", "MicroflowCallParameterMapping")]
	public class ExportMicroflowCallParameterMapping : DocumentObject<ExportMicroflowCall>, IHasUsages
	{
		private MicroflowParameterIdentifier parameterId;

		private readonly UndoAware<int> levelOfParent;

		public ExportMicroflowCallParameterMapping(ExportMicroflowCall container, MicroflowParameterIdentifier parameterId, int levelOfParent)
			: base(container)
		{
			this.parameterId = parameterId;
			this.levelOfParent = new UndoAware<int>(this, levelOfParent);
		}
		
		/// <summary>
		/// Gives a null identifier and level 0, which is the value Check reports as a missing
		/// argument.
		/// </summary>
		private ExportMicroflowCallParameterMapping(ExportMicroflowCall container)
			: this(container, null, 0)
		{
		}

		public IMicroflowParameter Parameter
		{
			get { return ParameterId.ApplyResolve(this); }
		}

		[ModelProperty("Parameter", RetentionType.LocalId)]
		public MicroflowParameterIdentifier ParameterId
		{
			get { return this.parameterId; }
			// Unlike LevelOfParent, this assignment is not routed through UndoManager.
			set { this.parameterId = value; }
		}

		[ModelProperty("LevelOfParent", RetentionType.LocalId)]
		public int LevelOfParent
		{
			get { return this.levelOfParent.Value; }
			set { UndoManager.PropDo(this, "level of parent", () => levelOfParent.Value = value); }
		}
		
		void IHasUsages.CollectUsages(AddUsageCallback usages)
		{
			usages(this, parameterId, "");
		}


		internal void Check(Problems problems, List<ExportArgumentItem> allowedArguments)
		{
			IMicroflowParameter parameter = parameterId.Resolve(this);
			if (LevelOfParent == 0)
			{
				problems.AddError("Missing argument for parameter '{0}' in microflow for obtaining objects.", parameter.Name).At(this);
				return;
			}
			// Matches on level only; if several allowed arguments share a level, the first in list
			// order wins.
			var argument = allowedArguments.Find(a => a.LevelOfParent == LevelOfParent);
			if (argument == null)
			{
				problems.AddError("Invalid argument for parameter '{0}' in microflow for obtaining objects.", parameter.Name).At(this);
				return;
			}

			DataType argumentDataType = argument.Type;
			// An argument whose type is not known skips this check, so only known types can raise
			// the type error.
			if (argumentDataType.IsKnown && !argumentDataType.CanBeUsedAs(parameter.Type))
			{
				problems.AddError("Argument of parameter '{0}' should be of type {1}, but is of type {2}.", parameter.Name, parameter.Type, argumentDataType).At(this);
			}
		}
	}
}
