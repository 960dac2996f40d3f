using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Offline;
using Zenranix.ModelSDK.Client;

namespace Zenranix.Modeler.WebUI.Navigation
{
    /// <summary>
    /// A profile of the navigation: the home pages and menu for one kind of client.
    /// </summary>
    [ModelClass("Navigation", "NavigationProfileBase", SdkName = "Navigation$NavigationProfileBase")]
    public abstract class NavigationProfileBase : DocumentObject<NavigationDocument>, IIdentifiable, ICheckable
    {
        private readonly UndoAware<string> _name;
        private readonly UndoAwareList<OfflineEntityConfig> offlineEntityConfigs;

        protected NavigationProfileBase(NavigationDocument container, string name) : base(container)
        {
            _name = new UndoAware<string>(this, name);
            offlineEntityConfigs = new UndoAwareList<OfflineEntityConfig>(this);
        }

        [ModelProperty("Name", RetentionType.Persistent, SdkName = "name", IsPublic = true)]
        public string Name
        {
            get { return _name.Value; }
            set { _name.Value = value; }
        }

        [ModelProperty("OfflineEntityConfigs", RetentionType.Owned, SdkName = "offlineEntityConfigs")]
        public IList<OfflineEntityConfig> OfflineEntityConfigs => offlineEntityConfigs;

        public NavigationProfileIdentifier Identifier => new NavigationProfileIdentifier(Name);

        Identifier IIdentifiable.Identifier => Identifier;

        /// <summary>
        /// The name shown to the user, e.g. "Responsive web".
        /// </summary>
        public abstract string DisplayName { get; }

        public virtual Image Image => null;

        public abstract SupportedPlatform GetPlatform();

        /// <summary>
        /// Whether the client of this profile works offline.
        /// </summary>
        public abstract bool GetIsOffline();

        /// <summary>
        /// The page or flow the users of the given role start at: their home page in this profile.
        /// </summary>
        public abstract ISecuredDocument GetEntryPoint(IUserRole role);

        public virtual void Check(IProblems problems)
        {
        }

        public override string ToString() => DisplayName;
    }
}
