/*
 * A text template whose {name} placeholders refer to operation parameters. It lists the
 * placeholder names, renames them in place, and produces a resolved string by substituting each
 * parameter's test value.
 */
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Zenranix.Modeler.Integration
{
	[SelectableElement]
	[ModelClass("Rest", "ValueTemplate", SdkName = "Rest$ValueTemplate")]
	public sealed class ValueTemplate : DocumentObject<IDocumentObject>, IHasParameters
	{
		public const string DEFAULT_VALUE = "";

		readonly UndoAware<string> _value;

		public IEnumerable<string> Parameters
		{
			get
			{
				// Parsed from Value on every read, with repeated names reported once.
				return ParameterParser.Parse(this.Value).Distinct();
			}
		}

		public void RenameParameter(string oldName, string newName)
		{
			// Only exact, case-sensitive "{oldName}" occurrences change: renaming "id" to "userId"
			// turns "/items/{id}" into "/items/{userId}".
			this.Value = this.Value.Replace("{" + oldName + "}", "{" + newName + "}");
		}

		public string ResolvedValue(IEnumerable<OperationParameter> parameters)
		{
			var resolvedValue = new StringBuilder(this.Value);
			// Placeholders are replaced in parameter order; ones with no matching parameter stay
			// as written. "/items/{id}" with id's test value "7" gives "/items/7".
			parameters.ForEach(p => resolvedValue.Replace("{" + p.Name + "}", p.TestValue.GetValue()));
			return resolvedValue.ToString();
		}

		public ValueTemplate(IDocumentObject container, string value) : base(container)
		{
			_value = new UndoAware<string>(this, value);
		}

		[UsedImplicitly]
		private ValueTemplate(IDocumentObject container) : this(container, "")
		{
		}

		[ModelProperty("Value", RetentionType.Internal, SdkName = "value")]
		public string Value
		{
			get
			{
				return _value.Value;
			}
			set
			{
				_value.Value = (value);
			}
		}

		public override string GetHelpPageName()
		{
			return "consumed-rest-service";
		}
	}
}
