/*
 * Builds the "List" selector for list operations, offering only scope variables of list type and
 * binding the choice to ListName through a getter and setter pointer. BeforeCommit accepts by
 * default; subclasses override it to check or adjust before saving.
 */
using System.Linq;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Microflows.Actions
{
	internal class ListOperationFormPart : IFormPart
	{
		internal ListOperationFormPart(ListOperation listOperation, IList<Variable> scopeVariables)
		{
			// A deferred query: list-typed variables are filtered when the selector enumerates it.
			IEnumerable<Variable> list = from v in scopeVariables
			where v.DataType.IsList
			select v;
			this.variable1FormPart = new InputVariableFormPart(scopeVariables, list, PointerUtil.New<string>(() => listOperation.ListName, delegate(string v)
			{
				listOperation.ListName = v;
			}));
		}

		public virtual void CollectControls(IGroup grp)
		{
			this.variable1FormPart.CollectControls(grp, "List");
		}

		public virtual bool BeforeCommit()
		{
			return true;
		}

		private readonly InputVariableFormPart variable1FormPart;
	}
}
