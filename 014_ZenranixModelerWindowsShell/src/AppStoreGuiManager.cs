/*
 * Drives navigation in the app store pane, where each page is an AppStoreState. Entering a state
 * pushes the current one onto a back stack, clears the forward stack and raises Navigate with the
 * state's control and privacy settings. Back and forward move states between the two stacks, as a
 * browser does. It also builds the data and account managers from the container's credentials and
 * service name and exposes them to the pages.
 */
using System;
using System.Collections.Generic;

using Zenranix.Modeler.WindowsShell.AppStoreService;
using System.Windows.Controls;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.WindowsShell
{
    public class AppStoreGuiManager
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private AppStoreState currentState;

        public event Action<UserControl, PrivacyType, bool, bool> Navigate;

        private readonly Stack<AppStoreState> history;
        private readonly Stack<AppStoreState> future;
        private readonly IAppStoreContainer appStoreContainer;
        private readonly AppStoreDataManager dataManager;
        private readonly AppStoreAccountManager accountManager;

        public AppStoreGuiManager(IAppStoreContainer appStoreContainer)
        {
            history = new Stack<AppStoreState>();
            future = new Stack<AppStoreState>();
            this.appStoreContainer = appStoreContainer;

            dataManager = new AppStoreDataManager(new authentication
            {
                username = appStoreContainer.MxIDUserName,
                password = appStoreContainer.MxIDPassword
            }, appStoreContainer.ServiceName, 5);

            accountManager = new AppStoreAccountManager(appStoreContainer, dataManager);
        }

        public void OpenApp(string appId)
        {
            EnterState(new AppDetailsState(this, appId));
        }

        public void OpenSubCategory(MxSubcategory subcategory)
        {
            // A null subcategory goes to the home page instead.
            if (subcategory == null)
            {
                NavigateHome();
            }
            else
            {
                EnterState(new SubcategoryDetailsState(this, subcategory));
            }
        }

        public void OpenZenranixSsoModule()
        {
            try
            {
                // The modeler's version selects the module's app id; a ProgressException from the
                // lookup is logged with its inner exception, and the user lands on the home page.
                var zenranixSsoModuleAppId = ProgressUtil.Do("Retrieving data...", () =>
                        dataManager.GetZenranixSSOModuleVersionID(WindowsModeler.Container.GetModelerVersion()));

                OpenApp(zenranixSsoModuleAppId);
            }
            catch (Progress.ProgressException e)
            {
                LoggerUtil.InfoException(logger, "An error occurred while retrieving the Zenranix SSO module app ID.", e.InnerException);
                NavigateHome();
            }
        }

        /// <summary>
        /// AppStoreDataManager instance Contains the current Data focus
        /// </summary>
        public AppStoreDataManager DataManager
        {
            get { return dataManager; }
        }

        public AppStoreAccountManager AccountManager
        {
            get { return accountManager; }
        }

        public IAppStoreContainer AppStoreContainer
        {
            get { return this.appStoreContainer; }
        }

        public void EnterState(AppStoreState state)
        {
            // A fresh navigation drops the forward path: with history A, B and current C, going
            // back to B and then entering D leaves history A, B, current D and nothing forward.
            future.Clear();

            if (currentState != null)
            {
                history.Push(currentState);
            }

            SetCurrentState(state, false);
        }

        private void SetCurrentState(AppStoreState state, bool updatePrivacyType)
        {
            this.currentState = state;

            if (Navigate != null)
            {
                // The third argument is false for EnterState and true for back and forward, so
                // listeners can tell a restored state from a newly entered one.
                Navigate(currentState.ContentControl, currentState.PrivacyType, updatePrivacyType, state.EnablePrivacyType);
            }
        }

        public void NavigateHome()
        {
            // The new home page inherits the current privacy type, or All when no state has been
            // entered yet.
            EnterState(new HomeState(this, CurrentPrivacyType()));
        }

        /// <summary>
        /// Allow back button
        /// </summary>
        public bool AllowNavigateBack
        {
            get
            {
                return (history.Count > 0);
            }
        }

        /// <summary>
        /// Navigate back to the last Content History item 
        /// </summary>
        public void NavigateBack()
        {
            if (history.Count == 0)
            {
                return;
            }

            // Back moves the current state onto the forward stack and restores the newest history
            // entry; forward does the reverse.
            future.Push(this.currentState);

            SetCurrentState(history.Pop(), true);
        }

        public bool AllowNavigateForward
        {
            get
            {
                return (future.Count > 0);
            }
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

        /// <summary>
        /// Sets the privacy types in the current ControlContent
        /// </summary>
        public void ApplyPrivacyType(PrivacyType privacyType)
        {
            // Requires that a state has already been entered; setting the same privacy type again
            // does nothing.
            if (this.currentState.PrivacyType == privacyType)
                return;

            this.currentState.SetPrivacyType(privacyType);
        }

        /// <summary>
        /// Returns the current privacy type
        /// </summary>
        private PrivacyType CurrentPrivacyType()
        {
            return currentState == null ? PrivacyType.All : currentState.PrivacyType;
        }
    }
}
