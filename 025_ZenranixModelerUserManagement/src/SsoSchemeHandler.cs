/*
 * Names the sso scheme for the base web-view scheme handler built with the resource manager; the
 * page URLs in AuthorizeContext use this scheme.
 */
using Zenranix.Modeler.UIFramework.WebView;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UserManagement {
	[Service]
	internal class SsoSchemeHandler : CefSchemeHandlerBase {
		public SsoSchemeHandler(IResourceManager resourceManager)
			: base(resourceManager) {

		}

		public override string SchemeName => "sso";
	}
}
