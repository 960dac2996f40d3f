/*
 * Model classes for the older navigation documents: a shared abstract base with a home page or
 * microflow and per-role home items, a web variant with a menu bar and a navigation tree, and a
 * mobile variant with its own menu items. They are plain stored properties. The only logic is
 * choosing a home target, where a page id wins over a microflow id.
 */
using System.Collections;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Menus;
using Zenranix.Modeler.WebUI.Navigation;
using Zenranix.Modeler.WebUI.OldNavigation;
using Resources = Zenranix.Modeler.WebUI.Properties.Resources;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.OldNavigation
{
    [ModelClass("Navigation", "NavigationModelBase", DoNotGenerateJavaModelClass = true)]
    public abstract class OldNavigationModel : ProjectDocument
    {
        /// <summary>
        /// Starts with an empty home item list, so code that reads HomeItems on a newly built model
        /// finds a list rather than null.
        /// </summary>
        protected OldNavigationModel(IProject container) : base(container)
        {
            HomeItems = new List<OldHomeItem>();
        }

        #region Form v1 properties

        [ModelProperty("HomeForm", RetentionType.Form)]
        protected PageIdentifier DbHomePageId { get; set; }

        [ModelProperty("HomeMicroflow", RetentionType.Form)]
        protected MicroflowIdentifier DbHomeMicroflowId { get; set; }

        [ModelProperty("HomeItems", RetentionType.Form)]
        public IList<OldHomeItem> HomeItems { get; set; }

        #endregion

        /// <summary>
        /// Example: with page P and microflow M both set, this gives P; with only M set, it gives
        /// M; with neither, null. The cast gives both operands of ?? the shared Identifier type.
        /// </summary>
        public Identifier HomeId
        {
            get { return (Identifier)DbHomePageId ?? DbHomeMicroflowId; }
        }
    }

    [ModelClass("Navigation", "NavigationModel", DoNotGenerateJavaModelClass = true)]
    [UINameAttribute("Web navigation")]
    public class OldDesktopNavigationModel : OldNavigationModel
    {
        /// <summary>
        /// Private, so no code outside this class can call it directly; UsedImplicitly marks it as
        /// reached without a visible call.
        /// </summary>
        [UsedImplicitly]
        private OldDesktopNavigationModel(IProject container) : base(container)
        {
        }

        #region Form v1 properties

        [ModelProperty("MenuBar", RetentionType.Form)]
        public OldMenuBar MenuBar { get; set; }

        [ModelProperty("ShowNavigationTree", RetentionType.Form)]
        public bool ShowNavigationTree { get; set; }

        [ModelProperty("NavigationTree", RetentionType.Form)]
        public OldNavigationTree NavigationTree { get; set; }

        #endregion
    }

    /// <summary>
    /// A home target for one user role, kept in a navigation model's HomeItems list.
    /// </summary>
    [ModelClass("Navigation", "HomeItem")]
    [FocusObject]
    public class OldHomeItem : DocumentObject<OldNavigationModel>
    {
        [UsedImplicitly]
        private OldHomeItem(OldNavigationModel container)
            : base(container)
        {
        }

        #region Form v1 properties

        [ModelProperty("HomeForm", RetentionType.Form)]
        protected PageIdentifier DbHomePageId { get; set; }

        [ModelProperty("HomeMicroflow", RetentionType.Form)]
        protected MicroflowIdentifier DbHomeMicroflowId { get; set; }

        [ModelProperty("UserRole", RetentionType.Form)]
        public Zenranix.Modeler.Security.UserRoleIdentifier UserRoleId { get; set; }

        #endregion

        /// <summary>
        /// Same rule as HomeId: the page id first, then the microflow id, and otherwise null.
        /// </summary>
        public Identifier TargetId
        {
            get { return (Identifier)DbHomePageId ?? DbHomeMicroflowId; }
        }
    }

    [ModelClass("Navigation", "MenuBar")]
    public class OldMenuBar : MenuItemContainer<IDocumentObject>
    {
        [UsedImplicitly]
        private OldMenuBar(IDocumentObject container)
            : base(container)
        {
        }
    }

    [UINameAttribute("Mobile navigation")]
    [ModelClass("Navigation", "MobileNavigationModel", DoNotGenerateJavaModelClass = true)]
    public class OldMobileNavigationModel : OldNavigationModel
    {
        /// <summary>
        /// Unlike the desktop model's constructor, this one is public; it also starts MenuItems as
        /// an empty list.
        /// </summary>
        public OldMobileNavigationModel(IProject container) : base(container)
        {
            MenuItems = new List<OldMobileMenuItem>();
        }

        #region Form v1 properties

        [ModelProperty("IsMobileEnabled", RetentionType.Form)]
        public bool IsMobileEnabled { get; set; }

        [ModelProperty("MenuItems", RetentionType.Form)]
        public IList<OldMobileMenuItem> MenuItems { get; set; }

        #endregion
    }

    [ModelClass("Navigation", "NavigationTree")]
    public class OldNavigationTree : MenuItemContainer<IDocumentObject>
    {
        /// <summary>
        /// Because its parameter is the desktop model type, a tree can only be constructed under an
        /// OldDesktopNavigationModel, whereas OldMenuBar accepts any document object.
        /// </summary>
        [UsedImplicitly]
        private OldNavigationTree(OldDesktopNavigationModel container)
            : base(container)
        {
        }
    }
}
