/*
 * Builds the properties form for editing a navigation profile's role-based home pages in a single
 * resizable grid. The grid reads the profile's RoleBasedHomePages collection directly. Each
 * toolbar button changes that collection or one of its items. Adding asks for a user role that has
 * no home page yet, and the two edit buttons either pick a target document for a row or open that
 * document.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Utility.Trees;

namespace Zenranix.Modeler.WebUI.Navigation
{
    internal class HomeItemsFormSpec : DefaultFormSpec
    {
        /// <summary>
        /// The go-to-target button shows the theme's export icon, held once for all instances.
        /// </summary>
        private static readonly Eto.Drawing.Image GO_TO_TARGET_ICON = Theming.EtoIcons.Export;
        private readonly NavigationProfile profile;

        /// <summary>
        /// The profile is kept for the form's lifetime, and every handler reads or changes its
        /// RoleBasedHomePages collection in place.
        /// </summary>
        internal HomeItemsFormSpec(NavigationProfile profile)
        {
            this.profile = profile;
        }

        public override string Title
        {
            get { return $"Role-based home pages for {profile.Name.LowerCaseFirst()}"; }
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            // The collection is passed through a lambda, so the grid reads the profile's current
            // list each time it asks for it.
            grp.AddGrid("", () => profile.RoleBasedHomePages, InitHomeItemsGrid, 200)
                .Resizable(true);
        }

        private void InitHomeItemsGrid(Controls.Grids.IEtoGridConfig<RoleBasedHomePage> config)
        {
            // Column values are computed per row: the icon comes from the target document, and a
            // row without a target shows NoneOrToString's text for its id.
            config.AddIconColumn("", 24, item => ImageRegistry.GetEto(item.Document)).FixedWidth(true);
            config.AddTextColumn("User role", 100, item => item.UserRoleId.ToString());
            config.AddTextColumn("Target", 100, item => item.DocumentId.NoneOrToString());
            config.AddToolNewButton(AddHomeItem);
            config.AddToolDeleteButton(RemoveHomeItem);
            config.AddToolSeparator();
            config.AddToolMoveUpButton(MoveUpHomeItem);
            config.AddToolMoveDownButton(MoveDownHomeItem);
            config.AddToolSeparator();
            config.AddToolEditButton(EditHomeItemTarget).Caption("Select target");
            // Go to target is enabled only when exactly one row is selected and that row has a
            // document; in every other case the grid shows the given reason text.
            config.AddToolEditButton(GoToHomeDocument)
                .Caption("Go to target")
                .Image(GO_TO_TARGET_ICON)
                .Enabled(items => Result.Conditional(items.Count == 1 && items[0].Document != null,
                    "Select an item with a valid target"))
                .DefaultButton(false);
        }

        /// <summary>
        /// Reordering uses the collection's own MoveUp and MoveDown, so the order shown and the
        /// stored order come from the same list.
        /// </summary>
        private void MoveUpHomeItem(RoleBasedHomePage homeItem)
        {
            profile.RoleBasedHomePages.MoveUp(homeItem);
        }

        private void MoveDownHomeItem(RoleBasedHomePage homeItem)
        {
            profile.RoleBasedHomePages.MoveDown(homeItem);
        }

        /// <summary>
        /// The null check mirrors the button's enable rule, so a call for a row without a target
        /// does nothing instead of failing.
        /// </summary>
        private static void GoToHomeDocument(RoleBasedHomePage item)
        {
            var document = item.Document;
            if (document == null) return;

            document.Edit();
        }

        /// <summary>
        /// The current document is passed in as the starting choice; when the selector returns no
        /// value, the target is left unchanged.
        /// </summary>
        private static void EditHomeItemTarget(RoleBasedHomePage item)
        {
            var newTarget = item.SelectNavigationTarget(item.Document);
            if (newTarget.HasValue) item.Document = newTarget.Value;
        }

        /// <summary>
        /// Returns the new row to the grid, or null when the user cancels the role choice, in which
        /// case the collection is not touched. allowNone: false means a role must be picked to go
        /// on.
        /// </summary>
        private RoleBasedHomePage AddHomeItem()
        {
            RoleBasedHomePage newHomeItem = null;
            var selectedUserRole = CommonSelectors.Select<IUserRole>("Select User Role", GetUserRoleNodes(), allowNone: false);
            if (selectedUserRole.IsSome())
            {
                newHomeItem = profile.CreateNewRoleBasedHomePage(selectedUserRole.Value.Identifier);
                profile.RoleBasedHomePages.Add(newHomeItem);
            }
            return newHomeItem;
        }

        /// <summary>
        /// Offers only roles whose identifier no existing home page uses, so adding through this
        /// form never gives a role two home pages; once every role is taken, the list is empty.
        /// </summary>
        private List<Node> GetUserRoleNodes()
        {
            return profile.GetProject().Security.UserRoles
                .Where(role => profile.RoleBasedHomePages.All(homePage => homePage.UserRoleId != role.Identifier))
                .Select(role => new Node(role, role.Name, ImageRegistry.Get(role)))
                .ToList();
        }

        private void RemoveHomeItem(RoleBasedHomePage obj)
        {
            profile.RoleBasedHomePages.Remove(obj);
        }
    }
}
