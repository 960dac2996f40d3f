/*
 * Defines the "editor" scheme handler, whose behavior comes from the base handler given the
 * resource manager.
 */
namespace Zenranix.Modeler.InlineEditor
{
	using UIFramework.WebView;
	using Utility;

	[Service]
	internal class EditorSchemeHandler : CefSchemeHandlerBase
	{
		public EditorSchemeHandler(IResourceManager resourceManager)
			: base(resourceManager)
		{ }

		public override string SchemeName => "editor";
	}
}
