using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Zenranix.Modeler.Controls.Popups.Toggle;
using Zenranix.Modeler.DataHub.Catalog;

namespace Zenranix.Modeler.Integration.View.DataHub
{
	/// <summary>
	/// What the service info popup shows of a Data Hub service: name, version, environment,
	/// description, contact, tags, support message and its catalog page. A Location, when set,
	/// places the popup there instead of under its toggle control.
	/// </summary>
	public class ServiceInfoPopupViewModel : TogglePopupViewModel
	{
		public ServiceInfoPopupViewModel(string applicationId, string name, string version, Image serviceIcon, string description,
			Uri serviceCatalogUrl, string environmentName, string contact, IEnumerable<string> tags, DataHubServiceSupport serviceSupport = null)
		{
			ApplicationId = applicationId;
			Name = name;
			Version = version;
			icon = serviceIcon;
			Description = description;
			ServiceCatalogUrl = serviceCatalogUrl;
			EnvironmentName = environmentName;
			Contact = contact;
			Tags = tags?.ToList() ?? new List<string>();
			ServiceSupport = serviceSupport;
		}

		private Image icon;

		public override int Width => 320;

		public string ApplicationId { get; }
		public string Name { get; }
		public string Version { get; }
		/// <summary>
		/// Follows the service's icon while the popup is open.
		/// </summary>
		public Image Icon
		{
			get => icon;
			set => SetField(ref icon, value);
		}

		public string Description { get; }
		public Uri ServiceCatalogUrl { get; }
		public string EnvironmentName { get; }
		public string Contact { get; }
		public IReadOnlyList<string> Tags { get; }
		public DataHubServiceSupport ServiceSupport { get; }

		public string SecondaryInfo => string.IsNullOrEmpty(EnvironmentName) ? Version : $"{Version} • {EnvironmentName}";

		public string SupportMessage => ServiceSupport?.NotSupportMessage;

		public Point? Location { get; set; }

		protected override Point GetDesiredLocation(Rectangle popupContentBoundingBox)
		{
			return Location ?? base.GetDesiredLocation(popupContentBoundingBox);
		}
	}
}
