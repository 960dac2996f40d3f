/*
 * Internal contract for extensions tied to one action type, named by MicroflowActionType. Given an
 * action, its Internal methods report the action's used variables, expressions, caption or defined
 * variable.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows {
	internal interface IMicroflowActionExtension {
		Type MicroflowActionType { get; }

		internal IEnumerable<VariableUsage> GetUsedVariablesInternal(IMicroflowAction action);

		internal IEnumerable<ExpressionWithContext> GetExpressionsInternal(IMicroflowAction action);

		internal string GetCaptionInternal(IMicroflowAction action);

		internal DefinedVariable GetDefinedVariableInternal(IMicroflowAction action);
	}
}
