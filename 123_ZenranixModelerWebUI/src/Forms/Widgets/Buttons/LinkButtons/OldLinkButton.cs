/*
 * Keeps the older link button readable from stored models: it maps the stored class name
 * "LinkButton" onto this type and carries the link kind and a fixed or computed address as
 * model-retained properties. As an attribute path context provider it supplies null for both the
 * context entity and the path configuration.
 */
using System;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.LinkButtons {
	/// <summary>
	/// Kept for the button conversion; a stored "LinkButton" loads as LinkButton.
	/// </summary>
	[System.Obsolete, ModelClass("Forms", "LinkButton")]
	public class OldLinkButton : Button, IAttributePathContextProvider {
		public OldLinkButton(IWidgetContainer container)
			: base(container) {
		}

		[ModelProperty("LinkType", RetentionType.Model)]
		public LinkType LinkType { get; set; }

		[ModelProperty("Address", RetentionType.Model)]
		public StaticOrDynamicString Address {get;set;}

		/// <summary>
		/// Explicit implementation, so these nulls are reachable only through the
		/// IAttributePathContextProvider interface.
		/// </summary>
		IEntity IAttributePathContextProvider.ContextEntity {
			get { return null; }
		}
		IAttributePathConfig IAttributePathContextProvider.AttributePathConfig {
			get { return null; }
		}
	}
}
