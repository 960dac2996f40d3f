/*
 * Turns a snippet call widget into a single widget, the inlined form of that call.
 */
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates
{
	internal interface ISnippetInliner
	{
		Widget InlineSnippet(SnippetCallWidget snippetCallWidget);
	}
}
