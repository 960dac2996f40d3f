/*
 * Holds the bindable state for one Data Hub service entry in a list. The constructor copies the
 * fields of a DataHubServiceSummaryModel, works out Enabled and the info icon from the optional
 * support level, and registers one clickable info icon that calls ToggleInfoPopup when clicked.
 * Setters go through SetField, and Version and EnvironmentName also raise SecondaryInfo because it
 * is derived from them. ConnectionInfo is recomputed only when UpdateConnectionInfo is called, not
 * when ConsumedODataServices is set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common.Util;
using Zenranix.Modeler.Controls.Popups;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.View.DataHub
{
	public class DataHubServiceSummaryViewModel : ViewModel
	{
		private string name;
		private string version;

		private Image serviceIcon;
		private Uri serviceCatalogUrl;

		private string connectionInfo;
		/// <summary>
		/// When true, the environment name stays in SecondaryInfo even for a production environment
		/// named "Production".
		/// </summary>
		private readonly bool alwaysShowEnvironmentName;
		private IList<RemoteEntitySourceDocument> consumedServices;
		/// <summary>
		/// Stays null until the popup is first opened, and is replaced with a new instance each
		/// time it opens.
		/// </summary>
		private ServiceInfoPopupViewModel infoPopupViewModel;
		private ClickableIconViewModel serviceInfoViewModel;
		private readonly IPopupManager popupManager;

		public DataHubServiceSummaryViewModel(IPopupManager popupManager, DataHubServiceSummaryModel serviceSummaryModel, bool largeServiceIcon = false, DataHubServiceSupport serviceSupport = null, bool alwaysShowEnvironmentName = false)
		{
			ApplicationId = serviceSummaryModel.ApplicationId;
			Name = serviceSummaryModel.Name;
			Version = serviceSummaryModel.Version;
			ServiceIcon = serviceSummaryModel.ApplicationIcon;
			EnvironmentName = serviceSummaryModel.EnvironmentName;
			EnvironmentType = serviceSummaryModel.EnvironmentType;
			Description = serviceSummaryModel.Description;
			ServiceCatalogUrl = serviceSummaryModel.CatalogUrl;
			Contact = serviceSummaryModel.Contact;
			Tags = serviceSummaryModel.Tags;

			LargeServiceIcon = largeServiceIcon;

			this.popupManager = popupManager;
			this.alwaysShowEnvironmentName = alwaysShowEnvironmentName;

			ServiceSupport = serviceSupport;
			// The entry is disabled only when the service is not supported (level None); no support
			// info or any other level keeps it enabled.
			Enabled = serviceSupport == null || serviceSupport.SupportLevel != SupportLevel.None;
			// Gray info icon when there is no support info or the service is not supported; a
			// partly supported service gets the orange critical icon.
			InfoIcon = serviceSupport == null || serviceSupport.SupportLevel == SupportLevel.None ? EtoIcons.InformationGray : EtoIcons.CriticalOrange;

			// The icon starts with the current ServiceInfoButtonVisible value, which is false at
			// this point, and later changes reach it through that property's setter.
			serviceInfoViewModel = new ClickableIconViewModel(InfoIcon, ServiceInfoButtonVisible, true, null, ToggleInfoPopup);
			ClickableIconViewModels.Add(serviceInfoViewModel);
		}

		public string Name
		{
			get => name;
			set => SetField(ref name, value, nameof(Name));
		}

		public string Version
		{
			get => version;
			set
			{
				if (SetField(ref version, value, nameof(Version)))
				{
					OnPropertyChanged(nameof(SecondaryInfo));
				}
			}
		}

		public bool LargeServiceIcon { get; }

		[CanBeNull]
		public Uri ServiceCatalogUrl { get => serviceCatalogUrl; set => SetField(ref serviceCatalogUrl, value, nameof(ServiceCatalogUrl)); }

		[CanBeNull]
		public Image ServiceIcon
		{
			get => serviceIcon;
			set
			{
				// Pushes the new icon into an open popup so that it does not keep showing the old
				// image.
				SetField(ref serviceIcon, value, nameof(ServiceIcon));

				if (infoPopupViewModel != null)
				{
					infoPopupViewModel.Icon = serviceIcon;
				}
			}
		}
		
		public string ApplicationId { get; }

		private bool serviceInfoButtonVisible;
		public bool ServiceInfoButtonVisible
		{
			get => serviceInfoButtonVisible;
			set
			{
				// The icon view model is updated only when the value actually changes.
				if (SetField(ref serviceInfoButtonVisible, value, nameof(ServiceInfoButtonVisible)))
				{
					serviceInfoViewModel.Visible = value;
				}
			}
		}

		/// <summary>
		/// For example, Version "1.2" with environment "Acceptance" gives "1.2 • Acceptance", while
		/// a hidden environment gives just "1.2".
		/// </summary>
		public string SecondaryInfo => HideEnvironmentName ? Version : $"{Version} • {environmentName}";

		private string environmentName;

		[CanBeNull]
		public string EnvironmentName
		{
			get => environmentName;
			set
			{
				if (SetField(ref environmentName, value, nameof(EnvironmentName)))
				{
					OnPropertyChanged(nameof(SecondaryInfo));
				}
			}
		}

		private string description;
		public string Description
		{
			get => description;
			set => SetField(ref description, value, nameof(Description));
		}

		private string contact;
		public string Contact
		{
			get => contact;
			set => SetField(ref contact, value, nameof(Contact));
		}

		private IEnumerable<DataHubTagData> tags;
		[NotNull]
		public IEnumerable<DataHubTagData> Tags
		{
			get => tags;
			set => SetField(ref tags, value, nameof(Tags));
		}

		[CanBeNull]
		public DataHubServiceSupport ServiceSupport { get; }

		public bool Enabled { get; }

		internal Image InfoIcon { get; }

		[NotNull]
		public IList<RemoteEntitySourceDocument> ConsumedODataServices
		{
			// When the field is unset, a new empty list is returned each time without being
			// stored, so callers never get null.
			get => consumedServices ?? new List<RemoteEntitySourceDocument>();
			set => SetField(ref consumedServices, value, nameof(ConsumedODataServices));
		}

		public string ConnectionInfo
		{
			get => connectionInfo;
			set => SetField(ref connectionInfo, value, nameof(ConnectionInfo));
		}

		/// <summary>
		/// Each service becomes "Module.Service", and the results are sorted before joining. For
		/// example, Sales.Orders and CRM.Customers come out as CRM.Customers first, then
		/// Sales.Orders.
		/// </summary>
		public void UpdateConnectionInfo()
		{
			ConnectionInfo = ConsumedODataServices
				.Select(service => $"{service.GetModule().Name}.{service.Name}")
				.OrderBy(u => u)
				.CommaSeparated();
		}

		public ObservableCollection<ClickableIconViewModel> ClickableIconViewModels { get; } = new ObservableCollection<ClickableIconViewModel>();

		private EnvironmentType EnvironmentType { get; }

		/// <summary>
		/// Hidden when the name is null or empty, or when it matches "Production" in any letter
		/// case and the type is Production, unless alwaysShowEnvironmentName is set. A name of
		/// "Production" on a non-production type is still shown.
		/// </summary>
		private bool HideEnvironmentName => 
			string.IsNullOrEmpty(environmentName)
			|| (!alwaysShowEnvironmentName
			&& environmentName.EqualsIgnoreCase("Production")
			&& EnvironmentType == EnvironmentType.Production);

		internal void ToggleInfoPopup(Control serviceInfoIcon)
		{
			// A second click on the icon while the popup is visible closes it instead of opening
			// another one.
			if (infoPopupViewModel != null && infoPopupViewModel.Visible)
			{
				infoPopupViewModel.Hide();
				return;
			}

			var tagStrings = Tags.Select(t => t.Name);

			// The popup gets a snapshot of the current values. Later changes other than
			// ServiceIcon do not reach a popup that is already open.
			infoPopupViewModel = new ServiceInfoPopupViewModel(ApplicationId, Name, Version, ServiceIcon, Description, ServiceCatalogUrl, EnvironmentName, Contact, tagStrings, ServiceSupport)
			{
				ToggleControl = serviceInfoIcon
			};

			popupManager.Show<ServiceInfoPopup>(infoPopupViewModel, null);
		}
	}
}
