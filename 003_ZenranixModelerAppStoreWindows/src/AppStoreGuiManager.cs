/*
 * Keeps the current app store page state plus browser-like back and forward stacks, and raises
 * Navigate whenever the current state changes so the host can display its control. EnterState is
 * the way into a new page: it calls signInManager.SignIn, swaps in an ErrorLoadingState when that
 * returns false, clears the forward stack and pushes the previous state onto history. NavigateBack
 * and NavigateForward move states between the two stacks and reuse their cached controls, passing
 * updatePrivacyType true so the host resyncs the privacy selector. It also exposes the data
 * manager and importer to the states' controls.
 */
using System;
using System.Windows.Controls;

using Zenranix.Modeler.AppStore.Windows.States;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.AppStoreIntegration;
using Zenranix.Modeler.Core.View.AppStore;
using Zenranix.Modeler.UserManagement;
using System.Collections.Generic;

namespace Zenranix.Modeler.AppStore.Windows
{
    public class AppStoreGuiManager
    {
    	private readonly ISignInManager signInManager;
        private readonly IAppStoreAppImporterUI appStoreAppImporterUI;
        private AppStoreState currentState;

        private readonly Stack<AppStoreState> history;
        private readonly Stack<AppStoreState> future; 

		public event Action<UserControl, PrivacyType, bool, bool> Navigate;

        public AppStoreGuiManager(IAppStoreAppImporter appStoreAppImporter, IAppStoreDataManagerFactory appStoreDataManagerFactory,
            ISignInManager signInManager, IAppStoreAppImporterUI appStoreAppImporterUI)
		{
			this.signInManager = signInManager;
            this.appStoreAppImporterUI = appStoreAppImporterUI;

			AppStoreAppImporter = appStoreAppImporter;
			history = new Stack<AppStoreState>();
            future = new Stack<AppStoreState>();

            DataManager = appStoreDataManagerFactory.Create(5);
		}

		public void OpenApp(string appId)
		{
            EnterState(new AppDetailsState(this, appId));
		}

		public void OpenSubCategory(MxSubcategory subcategory)
		{
            if (subcategory == null)
            {
                NavigateHome();
                return;
            }

            EnterState(new SubcategoryDetailsState(this, subcategory));
		}

		public AppStoreDataManager DataManager { get; private set; }
        public IAppStoreAppImporter AppStoreAppImporter { get; private set; }

        public void EnterState(AppStoreState state)
        {
            // SignIn is called on every new page, and on failure the requested state is dropped in
            // favor of the error page.
            var newState = signInManager.SignIn() ? state : new ErrorLoadingState(state.GuiManager);

			// For example, Home then A, back to Home, then B leaves history as Home only and the
			// forward stack empty, so A can no longer be reached with forward.
			future.Clear();
            // The first state entered has no predecessor, so history stays empty and back stays
            // disabled.
            if (currentState != null)
            {
                history.Push(currentState);
            }
            // False leaves the combobox selection as it is for new pages; only its enabled flag is
            // updated.
            SetCurrentState(newState, false);
        }

        private void SetCurrentState(AppStoreState state, bool updatePrivacyType)
        {
            currentState = state;
			// With no subscriber, the state still changes but nothing is displayed.
			if (Navigate != null)
			{
            	Navigate(currentState.ContentControl,currentState.PrivacyType, updatePrivacyType, state.EnablePrivacyType);
			}
        }

        public void NavigateHome()
        {
			EnterState(new HomeState(this, CurrentPrivacyType()));
        }

		public bool AllowNavigateBack
		{
			get { return history.Count > 0; }
		}

        public void NavigateBack()
        {
            if (history.Count == 0)
            {
                return;
            }
            // Example: with history holding Home and A current, this moves A onto the forward
            // stack and shows Home, so AllowNavigateForward becomes true and AllowNavigateBack
            // false.
            future.Push(currentState);
            SetCurrentState(history.Pop(), true);
        }

		public bool AllowNavigateForward
		{
			get { return future.Count > 0; }
		}

		public void NavigateForward()
		{
			if (future.Count == 0)
			{
				return;
			}
			history.Push(currentState);
            SetCurrentState(future.Pop(), true);
		}

	    public void ApplyPrivacyType(PrivacyType privacyType)
	    {
		    // Requires a state to have been entered. Only a differing type is applied, so
		    // HomeState does not refresh its control for an unchanged value.
		    if (currentState.PrivacyType != privacyType)
		    {
			    currentState.SetPrivacyType(privacyType);
		    }
        }

		private PrivacyType CurrentPrivacyType()
        {
            // Before any page exists the default is Public; afterwards Home inherits the current
            // state's privacy type, so the selector choice carries over.
            if (currentState == null)
            {
                return PrivacyType.Public;
            }
            return currentState.PrivacyType;
        }

        public void Download(HandlerInfo info)
        {
            // Download requests are handed straight to the importer UI.
            appStoreAppImporterUI.ImportAppStoreApp(info);
        }
    }
}
