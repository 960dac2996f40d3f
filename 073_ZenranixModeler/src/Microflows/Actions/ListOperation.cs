/*
 * Base for the operations of a list operation action: it holds the name of the input list variable
 * (undo-aware, empty by default) and gets that variable's type from the container. It supplies the
 * shared list check, variable renaming and used-variable reporting, while subclasses give the
 * result type and their form.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Microflows.Actions
{
	[ModelClass("Microflows", "ListOperation")]
	public abstract class ListOperation : DocumentObject<ListOperationAction>
	{
		[ModelProperty("ListName", RetentionType.Persistable)]
		public string ListName
		{
			get
			{
				return this._listName.Value;
			}
			set
			{
				this._listName.Value = value;
			}
		}

		public DataType ResultDataTypeForVariableName
		{
			get
			{
				// With a list chosen, the subclass's result type is used; otherwise the type is
				// guessed from the kind: list-producing operations give AnyList, Head and Find
				// give AnyObject, and any other gives Unknown.
				if (this.ListName != "")
				{
					return this.ResultDataType;
				}
				if (this is Sort || this is Union || this is Intersect || this is Subtract || this is Filter || this is Tail)
				{
					return DataType.AnyList;
				}
				if (!(this is Head) && !(this is Find))
				{
					return DataType.Unknown;
				}
				return DataType.AnyObject;
			}
		}

		public abstract DataType ResultDataType { get; }

		public abstract IFormPart GetFormPart(List<Variable> scopeVariables);

		public static ListOperation CreateFromType(Type type, ListOperationAction action)
		{
			// The first public constructor must take exactly one ListOperationAction argument,
			// otherwise Invoke throws.
			return (ListOperation)type.GetConstructors()[0].Invoke(new object[]
			{
				action
			});
		}

		protected ListOperation(ListOperationAction container) : base(container)
		{
			this._listName = new UndoAware<string>(this, "", false);
		}

		public virtual void RenameVariable(string oldName, string newName)
		{
			if (this.ListName == oldName)
			{
				this.ListName = newName;
			}
		}

		public virtual IEnumerable<string> GetUsedVariables()
		{
			if (this.ListName != "")
			{
				yield return this.ListName;
			}
			yield break;
		}

		public virtual void Check(IProblems problems)
		{
			// An empty name stops with one error; otherwise the type of the named variable must be
			// a list.
			if (this.ListName == "")
			{
				problems.AddError(ProblemDescriptions.CE0096__LIST_PROPERTY_REQUIRED__LIST_OPERATION).At(this);
				return;
			}
			if (!this.GetListType().IsList)
			{
				problems.AddError(ProblemDescriptions.CE0097__SELECTED_VARIABLE_MUST_BE_OF_TYPE_LIST(this.ListName)).At(this);
			}
		}

		public DataType GetListType()
		{
			// The type comes from the container by name, so it follows renames and retyping of the
			// list variable.
			return base.Container.GetVariableType(this.ListName);
		}

		private readonly UndoAware<string> _listName;
	}
}
