/*
 * Wizard step that asks for a new app's name and a layout to base it on. The name box is bound to
 * AppName and checked by ValidateProjectName. The layout list is an AppLayoutContainer in an
 * ElementHost: picking a layout sets SelectedAppId and rebuilds the wizard, which re-evaluates
 * IsNextButtonEnabled. When the list refreshes it preselects the current pick or the one
 * remembered on the shared container, and PressOk writes the pick back there.
 */
using System;
using System.Linq;
using System.Windows.Forms.Integration;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WindowsShell
{
    public class CreateAppForm : IHasNextWizardForm, IFinalWizardForm
    {
        private String appName;

        public CreateAppForm(String appName)
        {
            AppName = appName;
        }

        /// <summary>
        /// Next returns this value unchanged, ignoring its skip argument.
        /// </summary>
        public IWizardForm NextForm { get; set; }
        public event Action AppNameChanged;
        public String AppName
        {
            get { return appName; }
            // Every assignment raises AppNameChanged, including the one in the constructor and
            // assignments of an unchanged value.
            private set
            {
                appName = value;
                FuncUtil.CallMeMaybe(AppNameChanged);
            }
        }

        public String SelectedAppId { get; private set; }

        /// <summary>
        /// A cleared selection stores String.Empty, so this then turns false and the Next button is
        /// disabled.
        /// </summary>
        private Boolean HasSelectedAppId
        {
            get { return !String.IsNullOrEmpty(SelectedAppId); }
        }

        public bool Skip()
        {
            return false;
        }


        public String Title
        {
            get { return "Create New App"; }
        }

        public void Activated()
        {
        }
        public void CollectControls(IGroup grp, WizardFormSpec controller)
        {
            grp.AddTextBox("Name")
               .Get(() => AppName)
               .Set(v => AppName = v)
               .Validate(ValidateProjectName);

            var appLayoutGrp = grp.AddGroupBox(String.Empty);

            appLayoutGrp.AddLabel("Choose a layout to base your app on or choose 'Blank' to start your app from scratch.");

            appLayoutGrp.AddUserControl(
                () => CreateAppLayoutControl(controller)
                );
        }

        private void StoreSelectedAppLayout()
        {
            WindowsModeler.Container.LastSelectedAppId = SelectedAppId;
        }

        private AppLayout LoadSelectedAppLayout(ScrollContainer<AppLayout, MxAppOverview> appLayoutContainer)
        {
            var appId = WindowsModeler.Container.LastSelectedAppId;
            return GetAppLayoutFromAppId(appLayoutContainer, appId);
        }

        private AppLayout GetAppLayoutFromAppId(ScrollContainer<AppLayout, MxAppOverview> appLayoutContainer, String appId)
        {
            // Uses an exact, case-sensitive ordinal match; the first match wins, and null is
            // returned when nothing matches.
            return appLayoutContainer.Children.OfType<AppLayout>()
                                              .FirstOrDefault(appLayout => String.CompareOrdinal(appLayout.MxAppOverview.AppId, appId) == 0);
        }

        /// <summary>
        /// Always returns true and stores the current pick, even an empty one.
        /// </summary>
        public bool PressOk()
        {
            StoreSelectedAppLayout();
            return true;
        }

        private ElementHost CreateAppLayoutControl(WizardFormSpec controller)
        {
            var appLayoutContainer = new AppLayoutContainer();
            appLayoutContainer.OnControlSelected += (appLayout => AppLayoutSelected(controller, appLayout));
            appLayoutContainer.OnRefreshed += OnRefreshed;

            // BeginInvoke queues Init on the main form's message loop, so the layouts load after
            // this control has been returned and placed, not while it is being built.
            Dialogs.MainForm.BeginInvoke(new Action(appLayoutContainer.Init));

            var height = GraphicsUtil.FixForDpi(300);
            return new ElementHost
            {
                Child = appLayoutContainer,
                Height = height
            };
        }

        /// <summary>
        /// Prefers the layout picked in this wizard and falls back to the one remembered from an
        /// earlier use.
        /// </summary>
        private AppLayout OnRefreshed(ScrollContainer<AppLayout, MxAppOverview> sender)
        {
            if (HasSelectedAppId) return GetAppLayoutFromAppId(sender, SelectedAppId);
            return LoadSelectedAppLayout(sender);
        }

        public Boolean IsNextButtonEnabled()
        {
            return HasSelectedAppId;
        }

        public IWizardForm Next(Boolean skip)
        {
            return NextForm;
        }

        private void AppLayoutSelected(WizardFormSpec controller, AppLayout appLayout)
        {
            SelectedAppId = appLayout != null ? appLayout.MxAppOverview.AppId : String.Empty;
            // The rebuild makes the wizard re-query IsNextButtonEnabled against the new selection.
            controller.MainForm.RebuildContents();
        }

        private Validation ValidateProjectName()
        {
            // A name of only spaces, such as "   ", trims to empty and is rejected here.
            if (AppName.Trim() == String.Empty) return new Validation(ValidationType.Error, "The app name cannot be empty.");
            // A semicolon is rejected on its own, in addition to the file-name check on the
            // trimmed name.
            if (!FileSystemUtil.IsValidFileName(AppName.Trim()) || AppName.Contains(";")) return new Validation(ValidationType.Error, "The app name is not a valid file name.");
            // Null means the name passed validation.
            return null;
        }

        public Boolean BlankLayoutSelected
        {
            // True only when the selected id is exactly the literal "(Blank)".
            get { return "(Blank)" == SelectedAppId; }
        }
    }
}
