/*
 * Holds the display state of one Data Hub service for DataHubServiceContentControl and opens a
 * details popup for it. Properties raise change notifications through SetField, and Version and
 * EnvironmentName also raise one for SecondaryInfo, which is derived from them. The long
 * constructor chains to the short one, then turns the info button on and supplies the popup
 * manager and catalog details. ToggleInfoPopup does nothing while the button is hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Controls.Popups;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.DataHub;
using Zenranix.Modeler.DataHub.Catalog;

namespace Zenranix.Modeler.Integration.View.DataHub {
	public class DataHubServiceContentViewModel : ViewModel {
		private readonly IPopupManager popupManager;
		private string description;
		private string contact;
		private IEnumerable<DataHubTagData> tags;
		private string environmentName;
		private bool serviceInfoButtonVisible;
		private string name;
		private string version;
		private Image serviceIcon;
		private ServiceInfoPopupViewModel infoPopupViewModel;

		/// <summary>
		/// The short constructor runs first, so its ServiceInfoButtonVisible = false is overwritten
		/// with true here.
		/// </summary>
		public DataHubServiceContentViewModel(Image serviceIcon, string applicationId, string name, string version, IPopupManager popupManager,
				string environmentName, EnvironmentType environmentType, string description,  Uri serviceCatalogUrl, string contact, IEnumerable<DataHubTagData> tags, bool largeServiceIcon = false)
				: this(serviceIcon, applicationId, name, version, largeServiceIcon) {
			ServiceInfoButtonVisible = true;
			this.popupManager = popupManager;
			EnvironmentName = environmentName;
			EnvironmentType = environmentType;
			Description = description;
			ServiceCatalogUrl = serviceCatalogUrl;
			Contact = contact;
			Tags = tags;
		}

		public DataHubServiceContentViewModel(Image serviceIcon, string applicationId, string name, string version, bool largeServiceIcon = false) {
			ServiceInfoButtonVisible = false;
			ServiceIcon = serviceIcon;
			ApplicationId = applicationId;
			Name = name;
			Version = version;
			LargeServiceIcon = largeServiceIcon;
		}

		public string Name {
			get => name;
			set => SetField(ref name, value);
		}

		public string Version {
			get => version;
			set {
				if (this.SetField(ref version, value)) {
					OnPropertyChanged(nameof(SecondaryInfo));
				}
			}
		}

		public bool LargeServiceIcon { get; }
		
		[CanBeNull]
		public Uri ServiceCatalogUrl { get; }

		public Image ServiceIcon {
			get => serviceIcon;
			set => SetField(ref serviceIcon, value);
		}
		public string ApplicationId { get; } 

		public bool ServiceInfoButtonVisible {
			get => serviceInfoButtonVisible;
			set => SetField(ref serviceInfoButtonVisible, value);
		}

		/// <summary>
		/// Example: Version "1.2.0" with environment "Acceptance" gives "1.2.0 • Acceptance". With
		/// environment "production" and EnvironmentType.Production it gives "1.2.0", and a null or
		/// empty environment also gives just the version.
		/// </summary>
		public string SecondaryInfo => HideEnvironmentName ? Version : Version + " • " + environmentName;

		/// <summary>
		/// The name comparison ignores case, and both conditions must hold: a "Production" name on
		/// a non-production type is still shown.
		/// </summary>
		private bool HideEnvironmentName => string.IsNullOrEmpty(environmentName) || (EnvironmentType == EnvironmentType.Production && environmentName.EqualsIgnoreCase("Production"));

		public string EnvironmentName {
			get => environmentName;
			set {
				if (this.SetField(ref environmentName, value)) {
					OnPropertyChanged(nameof(SecondaryInfo));
				}
			}
		}

		public EnvironmentType EnvironmentType { get; }
		public string Description {
			get => description;
			set => SetField(ref description, value);
		}

		public string Contact {
			get => contact;
			set => SetField(ref contact, value);
		}
		public IEnumerable<DataHubTagData> Tags {
			get => tags;
			set => SetField(ref tags, value);
		}

		/// <summary>
		/// With the button hidden, as the short constructor leaves it, the method returns before
		/// reaching popupManager, which that constructor never sets.
		/// </summary>
		internal void ToggleInfoPopup(ImageView serviceInfoIcon) {
			if (!ServiceInfoButtonVisible) {
				return;
			}

			// A second click while the popup is visible hides it instead of opening another one.
			if ((infoPopupViewModel != null) && infoPopupViewModel.Visible) {
				infoPopupViewModel.Hide();
				return;
			}

			// A new popup view model is built on each open, so it reflects the current property
			// values. Null tags pass through as null tag names.
			var tagNames = this.tags?.Select(t => t.Name);
			infoPopupViewModel = new ServiceInfoPopupViewModel(ApplicationId, Name, Version, ServiceIcon, Description,
				ServiceCatalogUrl, EnvironmentName, Contact, tagNames);

			infoPopupViewModel.ToggleControl = serviceInfoIcon;
			var screenLocation = (Point)serviceInfoIcon.PointToScreen(serviceInfoIcon.Location);
			// Example: an icon at screen X 500, Y 200, sized 16x16, with a popup 300 wide gives X
			// 500+16-300-8 = 208 and Y 200+16-4 = 212. The popup's right edge then sits 8 left of
			// the icon's right edge, and its top sits 4 above the icon's bottom.
			infoPopupViewModel.Location = new Point(screenLocation.X + serviceInfoIcon.Width - infoPopupViewModel.Width - 8, screenLocation.Y + serviceInfoIcon.Height - 4);
			popupManager.Show<ServiceInfoPopup>(infoPopupViewModel, serviceInfoIcon);
		}
	}
}
