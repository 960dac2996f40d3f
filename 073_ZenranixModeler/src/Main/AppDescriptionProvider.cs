/*
 * Builds AppDescription objects, either from a project file on disk or from a Sprintr project
 * record. For a disk project, generation asks the version control manager, then the local checkout
 * factory, then the Sprintr connector, and returns early at the first step that yields no further
 * information. The two caption builders then derive ShortCaption and Caption from the fields
 * generation set, so they must run after it. Online descriptions get fixed Team Server texts and
 * skip caption derivation.
 */
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace Zenranix.Modeler.Main
{
    [Service]
    internal class AppDescriptionProvider : IAppDescriptionProvider
    {
        /// <summary>
        /// Shown in place of branch and location when the project still needs an upgrade.
        /// </summary>
        private const string VERSION_7_OR_OLDER = "Zenranix 7 or below";
        private const string TEAM_SERVER = "Team Server";
        private const string PRIVATE_SERVER = "Private Server";

        private readonly ISprintrConnector sprintrConnector;
        private readonly ILocalCheckoutFactory localCheckoutFactory;
        private readonly IVersionControlManager versionControlManager;

        public AppDescriptionProvider(ISprintrConnector sprintrConnector, ILocalCheckoutFactory localCheckoutFactory, IVersionControlManager versionControlManager)
        {
            this.sprintrConnector = sprintrConnector;
            this.localCheckoutFactory = localCheckoutFactory;
            this.versionControlManager = versionControlManager;
        }

        /// <summary>
        /// Generation runs before both caption calls because GetShortCaption and GetCaption read
        /// NeedsUpgrade, IsVersioned, BranchName, LocationName and the Sprintr ID that generation
        /// fills in.
        /// </summary>
        public AppDescription GetOnDiskAppDescription(string projectFilePath, string defaultLocationName = null)
        {
            var description = GenerateOnDiskAppDescription(projectFilePath, defaultLocationName);
            description.ShortCaption = GetShortCaption(description);
            description.Caption = GetCaption(description);
            return description;
        }

        private AppDescription GenerateOnDiskAppDescription(string projectFilePath, string defaultLocationName = null)
        {

            AppDescription appDescription = CreateOnDiskAppDescription(projectFilePath, defaultLocationName);
            var versionInfo = versionControlManager.GetProjectVersioningInfo(projectFilePath);

            // An unversioned project keeps its file name and the default location, with no branch,
            // version control system or Sprintr ID set.
            appDescription.IsVersioned = versionInfo.IsVersioned();
            if (!appDescription.IsVersioned)
            {
                return appDescription;
            }
            appDescription.VersionControlSystem = versionInfo.VersionControlSystem;
            // Without a local checkout only NeedsUpgrade is copied from the versioning info;
            // BranchName stays null and LocationName keeps the default.
            var localCheckout = this.localCheckoutFactory.TryCreate(projectFilePath);
            if (!localCheckout.HasValue)
            {
                appDescription.NeedsUpgrade = versionInfo.NeedsUpgrade;
                return appDescription;
            }

            // The second item of the checkout value supplies the branch caption.
            appDescription.BranchName = localCheckout.Value.Item2.Caption;

            // A non-empty Sprintr ID marks a Team Server project; without one the versioned
            // project is labeled as being on a private server.
            appDescription.SprintrProjectId = sprintrConnector.GetSprintrProjectID(projectFilePath);
            if (!appDescription.IsSprintrProject())
            {
                appDescription.LocationName = PRIVATE_SERVER;
                return appDescription;
            }
            appDescription.LocationName = TEAM_SERVER;

            // The Sprintr project's name replaces the file name only when the project can be
            // fetched; on null the file name stays.
            var sprintrProject = sprintrConnector.GetSprintrProject(projectFilePath);
            if (sprintrProject != null)
            {
                appDescription.Name = sprintrProject.Name;
            }

            return appDescription;
        }

        private static AppDescription CreateOnDiskAppDescription(string projectFilePath, string defaultLocationName)
        {
            return new AppDescription()
            {
                Name = Path.GetFileNameWithoutExtension(projectFilePath),
                IsDiskProject = true,
                ProjectFilePath = projectFilePath,
                LocationName = defaultLocationName
            };
        }

        /// <summary>
        /// Builds the description from the Sprintr record alone, with the branch fixed to "Main
        /// Line" and all three location texts set to Team Server; IsVersioned and NeedsUpgrade stay
        /// false.
        /// </summary>
        public AppDescription GetOnlineAppDescription(ISprintrProject sprintrProject)
        {
            return new AppDescription()
            {
                Name = sprintrProject.Name,
                BranchName = "Main Line",
                IsDiskProject = false,
                SprintrProjectId = sprintrProject.ProjectID,
                LocationName = TEAM_SERVER,
                ShortCaption = TEAM_SERVER,
                Caption = TEAM_SERVER
            };
        }

        /// <summary>
        /// Upgrade state wins over everything, and an unversioned app shows only its location,
        /// which may be null. Example: branch "Main Line", location "Team Server", Git gives "Main
        /// Line (Team Server, Git)"; without Git it gives "Main Line (Team Server)".
        /// </summary>
        private static string GetShortCaption(AppDescription appDescription)
        {
            if (appDescription.NeedsUpgrade)
            {
                return VERSION_7_OR_OLDER;
            }
            if (!appDescription.IsVersioned)
            {
                return appDescription.LocationName;
            }

            var result = $"{appDescription.BranchName} ({appDescription.LocationName}{(appDescription.VersionControlSystem == VersionControlSystem.Git ? ", Git" : "")})";
            return result;

        }

        /// <summary>
        /// Starts from the app name and appends details in parentheses only for an upgrade or a
        /// versioned app. Example: name "Shop", branch "dev", no Sprintr ID, location "Private
        /// Server", Git gives "Shop (dev, private server, Git)"; a Sprintr project omits the
        /// location part.
        /// </summary>
        private static string GetCaption(AppDescription appDescription)
        {
            var sb = new StringBuilder(appDescription.Name);
            if (appDescription.NeedsUpgrade)
            {
                sb.AppendFormat(" ({0})", VERSION_7_OR_OLDER);
                return sb.ToString();
            }

            if (appDescription.IsVersioned)
            {
                sb.Append(" (");
                sb.Append(appDescription.BranchName);
                if (!appDescription.IsSprintrProject())
                {
                    // With a null LocationName the null-conditional yields null, so only ", " is
                    // appended.
                    sb.Append(", " + appDescription.LocationName?.ToLower());
                }
                if (appDescription.VersionControlSystem == VersionControlSystem.Git)
                {
                    sb.Append(", Git");
                }
                sb.Append(")");
            }

            return sb.ToString();
        }
    }
}
