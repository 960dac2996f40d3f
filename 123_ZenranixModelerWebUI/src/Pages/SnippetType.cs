/*
 * Snippet kinds: Web (default value) or Native.
 */
namespace Zenranix.Modeler.WebUI.Pages
{
	public enum SnippetType
	{
		Web,
		Native
	}
}
