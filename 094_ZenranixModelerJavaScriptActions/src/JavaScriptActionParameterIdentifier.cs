/*
 * Identifies a JavaScript action parameter by its parent action's identifier and its name, and
 * parses such an identifier back from stored text.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.ExposedActions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaScriptActions
{
	[UIName("Java action parameter")]
	public class JavaScriptActionParameterIdentifier : IdentifierWithParent<JavaScriptActionParameterIdentifier, JavaScriptActionParameter, JavaScriptAction>
	{
		public JavaScriptActionParameterIdentifier(JavaScriptActionIdentifier javaScriptActionIdentifier, string name) : base(
			javaScriptActionIdentifier, name)
		{
		}

		protected override IEnumerable<JavaScriptActionParameter> GetObjectsInSameScope(JavaScriptAction parent)
		{
			// The scope is the parent's parameter list. Cast throws if any entry is not a
			// JavaScriptActionParameter, the case that JavaScriptAction reports as CE6018.
			return parent.Parameters.Cast<JavaScriptActionParameter>();
		}

		[FromStorage]
		public static JavaScriptActionParameterIdentifier FromString(string text)
		{
			// The module identifier type and the action identifier type are passed as the parent
			// types used to parse the text.
			return FromString<JavaScriptActionParameterIdentifier>(text, typeof( Projects.ModuleIdentifier ), typeof( JavaScriptActionIdentifier ));
		}
	}
}
