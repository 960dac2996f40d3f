/*
 * Builds the property panel for one navigation profile in four group boxes: general settings, home
 * pages, the menu tree, and copying to a hybrid profile. Each edit is wrapped in an UndoManager
 * call on the profile, so every change is a single undoable step. The menu tree control is created
 * only when the panel asks for it, and its selection is mirrored into the editor's selection.
 * RebuildContents depends on that control, so it may only be called after the menu group has
 * created it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.GUI;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Menus;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.Undo;
using MenuItem = Zenranix.Modeler.WebUI.Menus.MenuItem;

namespace Zenranix.Modeler.WebUI.Navigation
{
    class NavigationProfileControlSpec : DefaultControlSpec, INavigationControlContainer
    {
        private readonly NavigationEditor editor;
        private readonly NavigationProfile profile;
        /// <summary>
        /// Null until CreateNavigationControl runs.
        /// </summary>
        private NavigationControl navigationControl;
        
        public NavigationProfileControlSpec(NavigationEditor editor, NavigationProfile profile)
        {
            this.editor = editor;
            this.profile = profile;
        }

        public NavigationProfile Profile { get { return profile; } }

        public override void CollectControls(IGroup grp, IUIFrameworkControl control)
        {
            CollectGeneralControls(grp.AddGroupBox("General"));
            CollectHomePageControls(grp.AddGroupBox("Home pages"));
            CollectMenuControls(grp.AddGroupBox("Menu"));
            CollectOtherControls(grp.AddGroupBox("Other"));
        }

        private void CollectGeneralControls(IGroup grp)
        {
            var profileType = profile.GetProfileType();
            
            // Desktop profiles get no Enabled choice; every other profile type shows it together
            // with its explanation.
            if (profileType != ProfileType.Desktop)
            {
                grp.AddRadioButtonsBool("Enabled", "Yes", "No").Get(() => profile.Enabled).Set(v => UndoManager.PropDo(profile, "enabled", () => profile.Enabled = v));
                grp.AddLabel("If a device type is disabled, it will not be used to determine the home page when users visit the application.").IndentControlMargin();
            }

            // Offline support is offered only for HybridPhone6 and HybridTablet6 profiles.
            if (profileType == ProfileType.HybridPhone6 || profileType == ProfileType.HybridTablet6)
            {
                grp.AddRadioButtonsBool("Enable offline support (beta)", "Yes", "No").Get(() => profile.OfflineEnabled6).Set(v => UndoManager.PropDo(profile, "offline enabled", () => profile.OfflineEnabled6 = v));
            }
   
            // The text box only displays the title; changes go through the Edit dialog.
            grp.AddTextBoxAndButton("Application title", "Edit...", EditApplicationTitle, true).Get(() => profile.ApplicationTitle);
        }

        private void EditApplicationTitle()
        {
            var form = new NameEditorForm("Application Title", profile.ApplicationTitle);

            // Cancelling the dialog leaves the title untouched and records no undo step.
            if (form.ShowAsModalDialog() == DialogResult.OK)
            {
                UndoManager.PropDo(profile, "application title", () => profile.ApplicationTitle = form.SelectedName);
            }
        }

        private void CollectHomePageControls(IGroup grp)
        {
            // The selector and drag-and-drop both set the same HomePage.DocumentId, so either way
            // the choice is one undoable home page change.
            grp.AddIdentifierSelector<Identifier, ISecuredDocument>(profile, "Default home page", current => SelectorUtil.SelectNavigationTarget(profile, current))
                .Get(() => profile.HomePage.DocumentId)
                .Set(v => UndoManager.PropDo(profile, "home page", () => profile.HomePage.DocumentId = v))
                .Tag(profile)
                .InitControl(InitHomePageControl);
            // Shows the role ids separated by commas, or (none) when the list is empty. Edits
            // happen in a dialog run in a transaction on the profile.
            grp.AddTextBoxAndButton("Role-based home pages", "Edit...", () => FormSpecUtil.ShowDialogInTransaction(new HomeItemsFormSpec(profile), profile, "edit role-based pages"), true).Get(() => profile.RoleBasedHomePages.Count > 0 ? profile.RoleBasedHomePages.Select(h => h.UserRoleId).CommaSeparated() : "(none)");
        }

        private void InitHomePageControl(Eto.Forms.Control homeControl)
        {
            homeControl.AllowDrop = true;
            // DragOver only computes the effect. The change is applied on DragDrop, which ignores
            // the returned effect.
            homeControl.DragOver += (s, e) => e.Effects = PerformDragDrop(e, false);
            homeControl.DragDrop += (s, e) => PerformDragDrop(e, true);
        }

        /// <summary>
        /// Accepts a dragged page or microflow. If the data holds both, the page wins, so the home
        /// page is set to the page's identifier. Anything else returns DragEffects.None and changes
        /// nothing.
        /// </summary>
        private Eto.Forms.DragEffects PerformDragDrop(Eto.Forms.DragEventArgs e, bool applyChanges)
        {
            var page = DragDropUtil.GetModelerData<Page>(e.Data);
            var microflow = DragDropUtil.GetModelerData<Microflow>(e.Data);

            if (page == null && microflow == null)
            {
                return Eto.Forms.DragEffects.None;
            }

            if (applyChanges)
            {
                UndoManager.PropDo(profile, "home page", () => profile.HomePage.DocumentId = page == null ? microflow.Identifier : page.Identifier);
            }

            return Eto.Forms.DragEffects.Move;
        }

        private void CollectMenuControls(IGroup grp)
        {
            grp.AddUserControl(CreateNavigationControl);
        }

        private Control CreateNavigationControl()
        {
            // The control is kept in a field so RebuildContents can reach it; each call replaces
            // the previously stored control.
            navigationControl = new NavigationControl();
            navigationControl.Init(this, profile.MenuItemCollection);
            navigationControl.SelectionChanged += navigationControl_SelectionChanged;
            return navigationControl;
        }

        private void CollectOtherControls(IGroup group)
        {
            var navigation = profile.GetProject().GetNavigation();
            // Only the project's phone and tablet profiles get a copy button, each pointing to its
            // matching old hybrid profile; other profiles get no button.
            if (profile == navigation.PhoneProfile)
            {
                CreateCopyButton(group, navigation.OldHybridPhoneProfile6);
                
            }
            else if (profile == navigation.TabletProfile)
            {
                CreateCopyButton(group, navigation.OldHybridTabletProfile6);
            }
        }

        private void CreateCopyButton(IGroup group, NavigationProfile destinationProfile)
        {
            // An app whose navigation holds its profiles as a list has no hybrid profile to copy to.
            if (destinationProfile == null)
                return;
            // The copy runs as one undo step on the source profile, and afterwards the editor
            // focuses the destination profile.
            group.AddButton(string.Format("Copy to {0} profile", destinationProfile.Name.ToLower()), () =>
            {
                UndoManager.Do(profile, string.Format("copy to  {0} profile", destinationProfile.Name.ToLower()), () => NavigationProfileCopier.CopyTo(profile, destinationProfile));
                editor.FocusElement(destinationProfile);
            }).Width(200);
        }

        private void navigationControl_SelectionChanged(MenuItem item)
        {
            // A null item clears the editor selection instead of setting it.
            if (item == null)
            {
                editor.Selection.Clear();
            }
            else
            {
                editor.Selection.Set(item);
            }
        }

        public void RebuildContents()
        {
            // Throws if called before CreateNavigationControl has run, because navigationControl
            // is still null until then.
            navigationControl.RebuildContents();
        }
    }
}
