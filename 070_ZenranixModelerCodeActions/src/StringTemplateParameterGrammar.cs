/*
 * Names the grammar of a string template parameter, text or SQL, with display descriptions.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.CodeActions
{
	public enum StringTemplateParameterGrammar
	{
		[Description("Text")]
		Text = 0,
		[Description("SQL")]
		Sql = 1
	}
}
