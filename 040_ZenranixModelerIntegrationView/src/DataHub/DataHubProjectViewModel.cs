using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Controls.Messages;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Settings;

namespace Zenranix.Modeler.Integration.View.DataHub
{
	/// <summary>
	/// The "App" section of the Data Hub pane: one service view model for each external-entity
	/// source document (consumed service) of the open app. UpdateServices rebuilds the list from
	/// the project; with no project the list is emptied.
	/// </summary>
	public class DataHubProjectViewModel : ViewModel, IDataHubServiceListViewModel
	{
		private const string SHOW_ALL_CAPTION = "Show all";

		private readonly IDataHubDataManager dataHubDataManager;
		private readonly IDataHubServiceViewModelFactory dataHubServiceViewModelFactory;
		private readonly IMarketRestrictions marketRestrictions;
		private IEnumerable<IDataHubServiceViewModel> serviceViewModels;

		/// <summary>
		/// Raised with the new text when a search is asked for from the project section.
		/// </summary>
		public event Action<string> SearchTextChanging;

		public DataHubProjectViewModel(IDataHubDataManager dataHubDataManager, IDataHubProjectViewFactory dataHubProjectViewFactory,
			IDataHubServiceViewModelFactory dataHubServiceViewModelFactory, IMarketRestrictions marketRestrictions)
		{
			this.dataHubDataManager = dataHubDataManager;
			this.dataHubServiceViewModelFactory = dataHubServiceViewModelFactory;
			this.marketRestrictions = marketRestrictions;
			MessageViewModel = new RichTextMessageViewModel();
			// The visibility flags derive from the message, so they change with it.
			MessageViewModel.PropertyChanged += (_, args) =>
			{
				if (args.PropertyName == nameof(MessageViewModel.Visible))
				{
					OnPropertyChanged(nameof(IsMessageVisible));
					OnPropertyChanged(nameof(IsServiceListVisible));
				}
			};
			ProjectView = dataHubProjectViewFactory.Create(this);
		}

		public IDataHubProjectView ProjectView { get; }

		public RichTextMessageViewModel MessageViewModel { get; }

		public IEnumerable<IDataHubServiceViewModel> ServiceViewModels
		{
			get => serviceViewModels ?? (serviceViewModels = new List<IDataHubServiceViewModel>());
			private set
			{
				if (SetField(ref serviceViewModels, value, nameof(ServiceViewModels)))
					ProjectView.UpdateServices();
			}
		}

		public bool IsLoading => false;

		public bool IsMessageVisible => MessageViewModel.Visible;

		public bool IsServiceListVisible => !IsMessageVisible;

		public bool DataHubEnabled => !marketRestrictions.DataHubDisabled;

		/// <summary>
		/// Each service is updated before its consumed documents, which are then compared against
		/// that service's version.
		/// </summary>
		public void UpdateServices(IProject project)
		{
			CleanUp();
			MessageViewModel.Clear();
			if (project == null)
				return;

			ServiceViewModels = project.GetDocuments<RemoteEntitySourceDocument>(ModuleTypeFilter.All)
				.Select(document => dataHubServiceViewModelFactory.Create(dataHubDataManager.GetServiceData(document), SHOW_ALL_CAPTION, false, true, true, true, true))
				.Where(serviceViewModel => serviceViewModel != null)
				.ToList();

			foreach (var serviceViewModel in ServiceViewModels)
			{
				serviceViewModel.Update();
				foreach (var serviceDocument in serviceViewModel.ConsumedServiceDocuments)
					serviceDocument.UpdateServiceState(serviceViewModel.Version);
			}
		}

		public void CollapseAll()
		{
			foreach (var serviceViewModel in ServiceViewModels)
			{
				serviceViewModel.Expanded = false;
				serviceViewModel.TreeViewModel.CollapseAll();
			}
		}

		/// <summary>
		/// Disposes the service view models; the list is then empty.
		/// </summary>
		public void CleanUp()
		{
			var current = ServiceViewModels.ToList();
			if (!current.Any())
				return;
			foreach (var serviceViewModel in current)
				serviceViewModel.Dispose();
			ServiceViewModels = null;
		}
	}
}
