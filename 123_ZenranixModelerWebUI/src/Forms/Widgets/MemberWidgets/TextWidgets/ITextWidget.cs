/*
 * Submit settings of a text widget: submit behaviour, input delay, and autocomplete.
 */
using Zenranix.Modeler.WebUI.Pages;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.TextWidgets
{
	public interface ITextWidget
	{
		SubmitBehaviourType SubmitBehaviour { get; set; }
		int SubmitOnInputDelay { get; set; }
		bool Autocomplete { get; set; }
	}
}
