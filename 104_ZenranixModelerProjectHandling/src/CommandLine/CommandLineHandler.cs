/*
 * Acts once on the parsed command line, which may give one file path, an AppStoreOption app ID or
 * a TeamServerOption project ID. At most one of these is allowed. A parse error or any mix of them
 * shows a usage message instead. The file path is opened or imported. Both IDs must parse as Guids
 * and need a signed-in user; otherwise an info dialog explains why nothing opened. With none of
 * the three given, nothing happens.
 */
using System.Linq;
using System.Text;

using Zenranix.Modeler.ProjectHandling.Creators;
using Zenranix.Modeler.ProjectHandling.Openers;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.ProjectHandling.CommandLine
{
    [Service]
    internal class CommandLineHandler : ICommandLineHandler
    {
        private readonly IProjectOpenerUI projectOpenerUI;
        private readonly IDialogs dialogs;
        private readonly IOptionProvider optionProvider;
        private readonly ISignInManager signInManager;
        private readonly IAppStoreProjectCreator appStoreProjectCreator;

        public CommandLineHandler(
            IProjectOpenerUI projectOpenerUI,
            IDialogs dialogs,
            IOptionProvider optionProvider,
            ISignInManager signInManager,
            IAppStoreProjectCreator appStoreProjectCreator)
        {
            this.projectOpenerUI = projectOpenerUI;
            this.dialogs = dialogs;
            this.optionProvider = optionProvider;
            this.signInManager = signInManager;
            this.appStoreProjectCreator = appStoreProjectCreator;
        }

        public void HandleCommandLineOptions()
        {
            // A parse failure stored by the option provider takes precedence over everything else
            // and is shown with the usage text.
            if (optionProvider.Exception != null)
            {
                ShowUsage(optionProvider.Exception.Message);
                return;
            }

            var options = optionProvider.Options;
            var appStoreAppId = options.GetOptionValue<AppStoreOption>();
            var sprintrProjectId = options.GetOptionValue<TeamServerOption>();

            // Counts how many of the three sources are present; for example, one file path plus an
            // app ID gives 2, which is rejected below.
            var countOptionsSpecified = new[]
            {
                options.Extra.Count == 1,
                !string.IsNullOrEmpty(appStoreAppId),
                !string.IsNullOrEmpty(sprintrProjectId)
            }.Count(b => b);

            // Two or more extra arguments are rejected separately, since the count above only
            // registers exactly one.
            if (options.Extra.Count > 1 || countOptionsSpecified > 1)
            {
                ShowUsage(
                    @"You can either specify a file name or an Marketplace app ID or a Team Server project ID.");
                return;
            }

            if (options.Extra.Count == 1)
            {
                // Made full, so the opener has the app's folder also for a relative path or a bare file name.
                var filePath = System.IO.Path.GetFullPath(options.Extra[0]);
                
                projectOpenerUI.OpenOrImportProject(filePath);
                return;
            }

            if (!string.IsNullOrEmpty(appStoreAppId))
            {
                // Only the format is checked; the ID is still passed on as the same string.
                var validAppId = System.Guid.TryParse(appStoreAppId, out _);
                if (!validAppId)
                {
                    ShowUsage(@"Marketplace app ID is not a valid Guid.");
                    return;
                }
                // Sign-in is checked after validation, so a malformed ID shows usage even when the
                // user is signed out.
                if (signInManager.IsUserSignedIn)
                {
                    appStoreProjectCreator.CreateAppStoreProject(appStoreAppId);
                }
                else
                {
                    dialogs.Info("You have to be signed in to open an Marketplace project.");
                }
                return;
            }

            if (!string.IsNullOrEmpty(sprintrProjectId))
            {
                var validProjectId = System.Guid.TryParse(sprintrProjectId, out _);
                if (!validProjectId)
                {
                    ShowUsage(@"Team Server project ID is not a valid Guid.");
                    return;
                }
                if (signInManager.IsUserSignedIn)
                    projectOpenerUI.OpenSprintrProject(sprintrProjectId);
                else
                    dialogs.Info("You have to be signed in to open a Team Server project.");
            }
        }
        
        /// <summary>
        /// Builds one info message from the problem, a usage line and the option descriptions
        /// supplied by the option provider.
        /// </summary>
        private void ShowUsage(string errorMessage)
        {
            var builder = new StringBuilder();
            builder.AppendLine(@"Problem: " + errorMessage);
            builder.AppendLine();
            builder.AppendLine(@"Usage: studiopro.exe [OPTIONS] [FILEPATH]");
            builder.AppendLine();
            builder.AppendLine(@"Options:");
            builder.AppendLine(optionProvider.GetOptionsDescription());
            dialogs.Info(builder.ToString());
        }
    }
}
