/*
 * One custom HTTP header of a configuration: a string key that starts empty and a value expression
 * that starts null. It resolves, renames, reports and validates its value against the scope of the
 * action that owns its configuration. A null value counts as referring to no variables.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.MicroFlows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;

namespace Zenranix.Modeler.MicroFlows
{
	[ModelClass("Microflows", "HttpHeaderEntry")]
	public class HttpHeaderEntry : DocumentObject<HttpConfiguration>, IPostprocess, IHasUsages
	{
		private readonly UndoAware<string> _key;
		private readonly UndoAware<MicroFlowExpression> _value;

		public HttpHeaderEntry(HttpConfiguration container) : base(container)
		{
			_key = new UndoAware<string>(this, "");
			_value = new UndoAware<MicroFlowExpression>(this, null);
		}

		[ModelProperty("Key", RetentionType.RequiresHandling)]
		public string Key
		{
			get { return _key.Value; }
			set { _key.Value = value; }
		}

		[ModelProperty("Value", RetentionType.RequiresHandling)]
		public MicroFlowExpression Value
		{
			get { return _value.Value; }
			set { _value.Value = value; }
		}

		public MicroFlowExpressionContext Context
		{
			// Builds a new string-typed context on each read, from the action two levels up: first
			// the entry's configuration, then its action.
			get { return new MicroFlowExpressionContext(this, false, Container.Container.ScopeVariables, DataType.String); }
		}

		public IEnumerable<string> GetReferredVariables()
		{
			if (Value == null)
				return Enumerable.Empty<string>();
			return Value.GetReferredVariables();
		}

		public void RenameVariable(string oldName, string newName)
		{
			if (Value != null)
				Value = Value.RenameVariable(oldName, newName);
		}

		public void Postprocess()
		{
			if (Value != null)
				Value.PostProcess(Container.Container.GetMicroFlowExpressionContext());
		}

		void IHasUsages.CollectUsages(UsagesInfo usages)
		{
			if (Value != null)
				Value.CollectUsages(this, usages, "");
		}

		/// <summary>
		/// A null value is an error that quotes the key; otherwise the expression is checked with
		/// Value as its path.
		/// </summary>
		public void Check(Problems problems)
		{
			if (Value != null)
				Value.Check(this, problems, "Value");
			else
				problems.AddError("No value specified for custom HTTP header key '{0}'", Key).At(this);
		}
	}
}
