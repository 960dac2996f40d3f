using Eto.Drawing;
using Zenranix.Common;

namespace Zenranix.Modeler.Theming;

public static partial class EtoIcons {
    /// <summary>
    /// Return the Image NativePhone_white.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image PhoneNativeWhite
    {
        // Nothing is stored by this getter. Every read of PhoneNativeWhite calls GetImage again,
        // so two reads are two separate lookups.
        get
        {
            // The first key is the light-theme resource and the second is the dark one. The dark
            // key is the light key with ".Dark" inserted before the file name. Renaming an icon
            // means changing both strings together, or one theme stops finding its image.
            return GetImage("Zenranix.Modeler.Theming.Icons.PhoneNativeWhite.png", "Zenranix.Modeler.Theming.Icons.Dark.PhoneNativeWhite.png");
        }
    }


    /// <summary>
    /// Return the Image PhoneOffline.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image PhoneOffline
    {
        get
        {
            // Each key is the full embedded-resource name: the namespace, then the Icons folder,
            // then the file name. The bare file name quoted in the summary is not used for the
            // lookup.
            return GetImage("Zenranix.Modeler.Theming.Icons.PhoneOffline.png", "Zenranix.Modeler.Theming.Icons.Dark.PhoneOffline.png");
        }
    }


    /// <summary>
    /// Return the Image PhoneOffline_white.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image PhoneOfflineWhite
    {
        get
        {
            // PhoneOfflineWhite is its own resource with its own dark copy. It is not derived from
            // PhoneOffline, so each pair needs both of its files for both themes.
            return GetImage("Zenranix.Modeler.Theming.Icons.PhoneOfflineWhite.png", "Zenranix.Modeler.Theming.Icons.Dark.PhoneOfflineWhite.png");
        }
    }


    /// <summary>
    /// Return the Image Phone_white.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image PhoneWhite
    {
        get
        {
            // The lookup uses PhoneWhite.png, with no underscore. The key decides which resource
            // is found, not the file name in the summary.
            return GetImage("Zenranix.Modeler.Theming.Icons.PhoneWhite.png", "Zenranix.Modeler.Theming.Icons.Dark.PhoneWhite.png");
        }
    }


    /// <summary>
    /// Return the Image PlaceholderWidget.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image PlaceholderWidget
    {
        get
        {
            // Like every property here, PlaceholderWidget is marked [CanBeNull], so callers must
            // handle a null image before drawing it.
            return GetImage("Zenranix.Modeler.Theming.Icons.PlaceholderWidget.png", "Zenranix.Modeler.Theming.Icons.Dark.PlaceholderWidget.png");
        }
    }


    /// <summary>
    /// Return the Image Play_32.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image Play_32
    {
        get
        {
            // Play_32 keeps its underscore in both keys. Any rename has to change the light and
            // dark strings the same way.
            return GetImage("Zenranix.Modeler.Theming.Icons.Play_32.png", "Zenranix.Modeler.Theming.Icons.Dark.Play_32.png");
        }
    }


    /// <summary>
    /// Return the Image Preferences.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image Preferences
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.Preferences.png", "Zenranix.Modeler.Theming.Icons.Dark.Preferences.png");
        }
    }


    /// <summary>
    /// Return the Image Project.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image Project
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.Project.png", "Zenranix.Modeler.Theming.Icons.Dark.Project.png");
        }
    }


    /// <summary>
    /// Return the Image PublishedODataService.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image PublishedODataService
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.PublishedODataService.png", "Zenranix.Modeler.Theming.Icons.Dark.PublishedODataService.png");
        }
    }


    /// <summary>
    /// Return the Image PublishedRestService.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image PublishedRestService
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.PublishedRestService.png", "Zenranix.Modeler.Theming.Icons.Dark.PublishedRestService.png");
        }
    }


    /// <summary>
    /// Return the Image PublishedWebService.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image PublishedWebService
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.PublishedWebService.png", "Zenranix.Modeler.Theming.Icons.Dark.PublishedWebService.png");
        }
    }


    /// <summary>
    /// Return the Image Pull.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image Pull
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.Pull.png", "Zenranix.Modeler.Theming.Icons.Dark.Pull.png");
        }
    }


    /// <summary>
    /// Return the Image Push.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image Push
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.Push.png", "Zenranix.Modeler.Theming.Icons.Dark.Push.png");
        }
    }


    /// <summary>
    /// Return the Image RadioButton.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image RadioButton
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.RadioButton.png", "Zenranix.Modeler.Theming.Icons.Dark.RadioButton.png");
        }
    }


    /// <summary>
    /// Return the Image ReadOnly_lock.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image ReadOnlyLock
    {
        get
        {
            // The key is ReadOnlyLock.png, without the underscore shown in the summary's file
            // name.
            return GetImage("Zenranix.Modeler.Theming.Icons.ReadOnlyLock.png", "Zenranix.Modeler.Theming.Icons.Dark.ReadOnlyLock.png");
        }
    }


    /// <summary>
    /// Return the Image Read_Right.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image ReadRight
    {
        get
        {
            // The key is ReadRight.png, without the underscore shown in the summary's file name.
            return GetImage("Zenranix.Modeler.Theming.Icons.ReadRight.png", "Zenranix.Modeler.Theming.Icons.Dark.ReadRight.png");
        }
    }


    /// <summary>
    /// Return the Image RedLight.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image RedLight
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.RedLight.png", "Zenranix.Modeler.Theming.Icons.Dark.RedLight.png");
        }
    }


    /// <summary>
    /// Return the Image Redo.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image Redo
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.Redo.png", "Zenranix.Modeler.Theming.Icons.Dark.Redo.png");
        }
    }


    /// <summary>
    /// Return the Image ReferenceSelector.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image ReferenceSelector
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.ReferenceSelector.png", "Zenranix.Modeler.Theming.Icons.Dark.ReferenceSelector.png");
        }
    }


    /// <summary>
    /// Return the Image ReferenceSetSelector.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image ReferenceSetSelector
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.ReferenceSetSelector.png", "Zenranix.Modeler.Theming.Icons.Dark.ReferenceSetSelector.png");
        }
    }


    /// <summary>
    /// Return the Image Refresh.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image Refresh
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.Refresh.png", "Zenranix.Modeler.Theming.Icons.Dark.Refresh.png");
        }
    }


    /// <summary>
    /// Return the Image RefreshGray.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image RefreshGray
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.RefreshGray.png", "Zenranix.Modeler.Theming.Icons.Dark.RefreshGray.png");
        }
    }


    /// <summary>
    /// Return the Image RegularExpression.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image RegularExpression
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.RegularExpression.png", "Zenranix.Modeler.Theming.Icons.Dark.RegularExpression.png");
        }
    }


    /// <summary>
    /// Return the Image RemoteAssociation.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image RemoteAssociation
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.RemoteAssociation.png", "Zenranix.Modeler.Theming.Icons.Dark.RemoteAssociation.png");
        }
    }


    /// <summary>
    /// Return the Image RemoteAssociationGroup.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image RemoteAssociationGroup
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.RemoteAssociationGroup.png", "Zenranix.Modeler.Theming.Icons.Dark.RemoteAssociationGroup.png");
        }
    }


    /// <summary>
    /// Return the Image Remove.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image Remove
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.Remove.png", "Zenranix.Modeler.Theming.Icons.Dark.Remove.png");
        }
    }


    /// <summary>
    /// Return the Image Rename.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image Rename
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.Rename.png", "Zenranix.Modeler.Theming.Icons.Dark.Rename.png");
        }
    }


    /// <summary>
    /// Return the Image ReportChart.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image ReportChart
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.ReportChart.png", "Zenranix.Modeler.Theming.Icons.Dark.ReportChart.png");
        }
    }


    /// <summary>
    /// Return the Image ReportDateParameter.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image ReportDateParameter
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.ReportDateParameter.png", "Zenranix.Modeler.Theming.Icons.Dark.ReportDateParameter.png");
        }
    }


    /// <summary>
    /// Return the Image ReportGrid.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image ReportGrid
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.ReportGrid.png", "Zenranix.Modeler.Theming.Icons.Dark.ReportGrid.png");
        }
    }


    /// <summary>
    /// Return the Image ReportParameter.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image ReportParameter
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.ReportParameter.png", "Zenranix.Modeler.Theming.Icons.Dark.ReportParameter.png");
        }
    }


    /// <summary>
    /// Return the Image Rerun.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image Rerun
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.Rerun.png", "Zenranix.Modeler.Theming.Icons.Dark.Rerun.png");
        }
    }


    /// <summary>
    /// Return the Image ResolveUsingHead.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image ResolveUsingHead
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.ResolveUsingHead.png", "Zenranix.Modeler.Theming.Icons.Dark.ResolveUsingHead.png");
        }
    }


    /// <summary>
    /// Return the Image RestResource.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image RestResource
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.RestResource.png", "Zenranix.Modeler.Theming.Icons.Dark.RestResource.png");
        }
    }


    /// <summary>
    /// Return the Image RevBranch.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image RevBranch
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.RevBranch.png", "Zenranix.Modeler.Theming.Icons.Dark.RevBranch.png");
        }
    }


    /// <summary>
    /// Return the Image RevChanges_Disk.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image RevChangesDisk
    {
        get
        {
            // The three RevChanges keys drop the underscore that the summaries show. Each key must
            // match its resource name exactly as written here.
            return GetImage("Zenranix.Modeler.Theming.Icons.RevChangesDisk.png", "Zenranix.Modeler.Theming.Icons.Dark.RevChangesDisk.png");
        }
    }


    /// <summary>
    /// Return the Image RevChanges_Model.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image RevChangesModel
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.RevChangesModel.png", "Zenranix.Modeler.Theming.Icons.Dark.RevChangesModel.png");
        }
    }


    /// <summary>
    /// Return the Image RevChanges_Version.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image RevChangesVersion
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.RevChangesVersion.png", "Zenranix.Modeler.Theming.Icons.Dark.RevChangesVersion.png");
        }
    }


    /// <summary>
    /// Return the Image RevCommit.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image RevCommit
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.RevCommit.png", "Zenranix.Modeler.Theming.Icons.Dark.RevCommit.png");
        }
    }


    /// <summary>
    /// Return the Image RevFetch.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image RevFetch
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.RevFetch.png", "Zenranix.Modeler.Theming.Icons.Dark.RevFetch.png");
        }
    }


    /// <summary>
    /// Return the Image RevMerge.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image RevMerge
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.RevMerge.png", "Zenranix.Modeler.Theming.Icons.Dark.RevMerge.png");
        }
    }


    /// <summary>
    /// Return the Image RevMPRFormatChange.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image RevMPRFormatChange
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.RevMPRFormatChange.png", "Zenranix.Modeler.Theming.Icons.Dark.RevMPRFormatChange.png");
        }
    }


    /// <summary>
    /// Return the Image RevNormalSmall.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image RevNormalSmall
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.RevNormalSmall.png", "Zenranix.Modeler.Theming.Icons.Dark.RevNormalSmall.png");
        }
    }


    /// <summary>
    /// Return the Image RevTrunk.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image RevTrunk
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.RevTrunk.png", "Zenranix.Modeler.Theming.Icons.Dark.RevTrunk.png");
        }
    }


    /// <summary>
    /// Return the Image RevUpdate.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image RevUpdate
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.RevUpdate.png", "Zenranix.Modeler.Theming.Icons.Dark.RevUpdate.png");
        }
    }


    /// <summary>
    /// Return the Image Right.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image Right
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.Right.png", "Zenranix.Modeler.Theming.Icons.Dark.Right.png");
        }
    }


    /// <summary>
    /// Return the Image Rocket.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image Rocket
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.Rocket.png", "Zenranix.Modeler.Theming.Icons.Dark.Rocket.png");
        }
    }


    /// <summary>
    /// Return the Image Rule.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image Rule
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.Rule.png", "Zenranix.Modeler.Theming.Icons.Dark.Rule.png");
        }
    }


    /// <summary>
    /// Return the Image Run.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image Run
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.Run.png", "Zenranix.Modeler.Theming.Icons.Dark.Run.png");
        }
    }


    /// <summary>
    /// Return the Image RunInSandbox.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image RunInSandbox
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.RunInSandbox.png", "Zenranix.Modeler.Theming.Icons.Dark.RunInSandbox.png");
        }
    }


    /// <summary>
    /// Return the Image Running.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image Running
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.Running.png", "Zenranix.Modeler.Theming.Icons.Dark.Running.png");
        }
    }


    /// <summary>
    /// Return the Image RunSolid.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image RunSolid
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.RunSolid.png", "Zenranix.Modeler.Theming.Icons.Dark.RunSolid.png");
        }
    }


    /// <summary>
    /// Return the Image Save.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image Save
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.Save.png", "Zenranix.Modeler.Theming.Icons.Dark.Save.png");
        }
    }


    /// <summary>
    /// Return the Image SaveAll.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image SaveAll
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.SaveAll.png", "Zenranix.Modeler.Theming.Icons.Dark.SaveAll.png");
        }
    }


    /// <summary>
    /// Return the Image ScrollContainer.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image ScrollContainer
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.ScrollContainer.png", "Zenranix.Modeler.Theming.Icons.Dark.ScrollContainer.png");
        }
    }


    /// <summary>
    /// Return the Image Search.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image Search
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.Search.png", "Zenranix.Modeler.Theming.Icons.Dark.Search.png");
        }
    }


    /// <summary>
    /// Return the Image Search_disabled.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image SearchDisabled
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.SearchDisabled.png", "Zenranix.Modeler.Theming.Icons.Dark.SearchDisabled.png");
        }
    }


    /// <summary>
    /// Return the Image Server.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image Server
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.Server.png", "Zenranix.Modeler.Theming.Icons.Dark.Server.png");
        }
    }


    /// <summary>
    /// Return the Image ServiceIconPlaceholder.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image ServiceIconPlaceholder
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.ServiceIconPlaceholder.png", "Zenranix.Modeler.Theming.Icons.Dark.ServiceIconPlaceholder.png");
        }
    }


    /// <summary>
    /// Return the Image Settings.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image Settings
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.Settings.png", "Zenranix.Modeler.Theming.Icons.Dark.Settings.png");
        }
    }


    /// <summary>
    /// Return the Image Share.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image Share
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.Share.png", "Zenranix.Modeler.Theming.Icons.Dark.Share.png");
        }
    }


    /// <summary>
    /// Return the Image ShowFormAction.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image ShowFormAction
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.ShowFormAction.png", "Zenranix.Modeler.Theming.Icons.Dark.ShowFormAction.png");
        }
    }


    /// <summary>
    /// Return the Image ShowMessageAction.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image ShowMessageAction
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.ShowMessageAction.png", "Zenranix.Modeler.Theming.Icons.Dark.ShowMessageAction.png");
        }
    }


    /// <summary>
    /// Return the Image ShowMore.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image ShowMore
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.ShowMore.png", "Zenranix.Modeler.Theming.Icons.Dark.ShowMore.png");
        }
    }


    /// <summary>
    /// Return the Image ShowUserTaskPageButton.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image ShowUserTaskPageButton
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.ShowUserTaskPageButton.png", "Zenranix.Modeler.Theming.Icons.Dark.ShowUserTaskPageButton.png");
        }
    }


    /// <summary>
    /// Return the Image ShowWorkflowAdminPageButton.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image ShowWorkflowAdminPageButton
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.ShowWorkflowAdminPageButton.png", "Zenranix.Modeler.Theming.Icons.Dark.ShowWorkflowAdminPageButton.png");
        }
    }


    /// <summary>
    /// Return the Image SidebarToggle.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image SidebarToggle
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.SidebarToggle.png", "Zenranix.Modeler.Theming.Icons.Dark.SidebarToggle.png");
        }
    }


    /// <summary>
    /// Return the Image SignIn.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image SignIn
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.SignIn.png", "Zenranix.Modeler.Theming.Icons.Dark.SignIn.png");
        }
    }


    /// <summary>
    /// Return the Image SignOut.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image SignOut
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.SignOut.png", "Zenranix.Modeler.Theming.Icons.Dark.SignOut.png");
        }
    }


    /// <summary>
    /// Return the Image SkipBreakpoint.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image SkipBreakpoint
    {
        get
        {
            // SkipBreakpoint and SkipBreakpointSmall have separate keys. Replacing one image
            // leaves the other unchanged.
            return GetImage("Zenranix.Modeler.Theming.Icons.SkipBreakpoint.png", "Zenranix.Modeler.Theming.Icons.Dark.SkipBreakpoint.png");
        }
    }


    /// <summary>
    /// Return the Image SkipBreakpointSmall.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image SkipBreakpointSmall
    {
        get
        {
            // The Small icon is read from its own resource, not scaled from SkipBreakpoint. Both
            // sizes need a dark copy.
            return GetImage("Zenranix.Modeler.Theming.Icons.SkipBreakpointSmall.png", "Zenranix.Modeler.Theming.Icons.Dark.SkipBreakpointSmall.png");
        }
    }


    /// <summary>
    /// Return the Image SkipConditionalBreakpoint.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image SkipConditionalBreakpoint
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.SkipConditionalBreakpoint.png", "Zenranix.Modeler.Theming.Icons.Dark.SkipConditionalBreakpoint.png");
        }
    }


    /// <summary>
    /// Return the Image SkipConditionalBreakpointSmall.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image SkipConditionalBreakpointSmall
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.SkipConditionalBreakpointSmall.png", "Zenranix.Modeler.Theming.Icons.Dark.SkipConditionalBreakpointSmall.png");
        }
    }


    /// <summary>
    /// Return the Image Snippet.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image Snippet
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.Snippet.png", "Zenranix.Modeler.Theming.Icons.Dark.Snippet.png");
        }
    }


    /// <summary>
    /// Return the Image Solution.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image Solution
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.Solution.png", "Zenranix.Modeler.Theming.Icons.Dark.Solution.png");
        }
    }


    /// <summary>
    /// Return the Image SolutionModule.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image SolutionModule
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.SolutionModule.png", "Zenranix.Modeler.Theming.Icons.Dark.SolutionModule.png");
        }
    }


    /// <summary>
    /// Return the Image Spinner.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image Spinner
    {
        get
        {
            // Spinner is a single static image per theme. Each read returns a fresh lookup result,
            // like every other property here.
            return GetImage("Zenranix.Modeler.Theming.Icons.Spinner.png", "Zenranix.Modeler.Theming.Icons.Dark.Spinner.png");
        }
    }


    /// <summary>
    /// Return the Image Sprinter_Task_Todo.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image SprinterTaskTodo
    {
        get
        {
            // This key is spelled SprinterTaskTodo, while the next two are spelled SprintrFeature
            // and SprintrTask. Each must match its resource name exactly as written.
            return GetImage("Zenranix.Modeler.Theming.Icons.SprinterTaskTodo.png", "Zenranix.Modeler.Theming.Icons.Dark.SprinterTaskTodo.png");
        }
    }


    /// <summary>
    /// Return the Image SprintrFeature.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image SprintrFeature
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.SprintrFeature.png", "Zenranix.Modeler.Theming.Icons.Dark.SprintrFeature.png");
        }
    }


    /// <summary>
    /// Return the Image SprintrTask.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image SprintrTask
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.SprintrTask.png", "Zenranix.Modeler.Theming.Icons.Dark.SprintrTask.png");
        }
    }


    /// <summary>
    /// Return the Image Start.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image Start
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.Start.png", "Zenranix.Modeler.Theming.Icons.Dark.Start.png");
        }
    }


    /// <summary>
    /// Return the Image StaticLabel.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image StaticLabel
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.StaticLabel.png", "Zenranix.Modeler.Theming.Icons.Dark.StaticLabel.png");
        }
    }


    /// <summary>
    /// Return the Image StepInto.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image StepInto
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.StepInto.png", "Zenranix.Modeler.Theming.Icons.Dark.StepInto.png");
        }
    }


    /// <summary>
    /// Return the Image StepOut.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image StepOut
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.StepOut.png", "Zenranix.Modeler.Theming.Icons.Dark.StepOut.png");
        }
    }


    /// <summary>
    /// Return the Image StepOutUp.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image StepOutUp
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.StepOutUp.png", "Zenranix.Modeler.Theming.Icons.Dark.StepOutUp.png");
        }
    }


    /// <summary>
    /// Return the Image StepOver.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image StepOver
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.StepOver.png", "Zenranix.Modeler.Theming.Icons.Dark.StepOver.png");
        }
    }


    /// <summary>
    /// Return the Image Stop.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image Stop
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.Stop.png", "Zenranix.Modeler.Theming.Icons.Dark.Stop.png");
        }
    }


    /// <summary>
    /// Return the Image StopAndRun.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image StopAndRun
    {
        get
        {
            // StopAndRun and StopAndRunSolid are separate resources. Changing one does not affect
            // the other.
            return GetImage("Zenranix.Modeler.Theming.Icons.StopAndRun.png", "Zenranix.Modeler.Theming.Icons.Dark.StopAndRun.png");
        }
    }


    /// <summary>
    /// Return the Image StopAndRunSolid.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image StopAndRunSolid
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.StopAndRunSolid.png", "Zenranix.Modeler.Theming.Icons.Dark.StopAndRunSolid.png");
        }
    }


    /// <summary>
    /// Return the Image StopRunning.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image StopRunning
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.StopRunning.png", "Zenranix.Modeler.Theming.Icons.Dark.StopRunning.png");
        }
    }


    /// <summary>
    /// Return the Image StopSolid.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image StopSolid
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.StopSolid.png", "Zenranix.Modeler.Theming.Icons.Dark.StopSolid.png");
        }
    }


    /// <summary>
    /// Return the Image Styling.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image Styling
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.Styling.png", "Zenranix.Modeler.Theming.Icons.Dark.Styling.png");
        }
    }


    /// <summary>
    /// Return the Image StylingCSS.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image StylingCSS
    {
        get
        {
            // Each Styling icon has its own light and dark pair. Adding a new one means adding
            // both files under the same two prefixes.
            return GetImage("Zenranix.Modeler.Theming.Icons.StylingCSS.png", "Zenranix.Modeler.Theming.Icons.Dark.StylingCSS.png");
        }
    }


    /// <summary>
    /// Return the Image StylingExplorer.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image StylingExplorer
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.StylingExplorer.png", "Zenranix.Modeler.Theming.Icons.Dark.StylingExplorer.png");
        }
    }


    /// <summary>
    /// Return the Image StylingJS.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image StylingJS
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.StylingJS.png", "Zenranix.Modeler.Theming.Icons.Dark.StylingJS.png");
        }
    }


    /// <summary>
    /// Return the Image StylingJSON.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image StylingJSON
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.StylingJSON.png", "Zenranix.Modeler.Theming.Icons.Dark.StylingJSON.png");
        }
    }


    /// <summary>
    /// Return the Image StylingSCSS.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image StylingSCSS
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.StylingSCSS.png", "Zenranix.Modeler.Theming.Icons.Dark.StylingSCSS.png");
        }
    }


    /// <summary>
    /// Return the Image Switch.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image Switch
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.Switch.png", "Zenranix.Modeler.Theming.Icons.Dark.Switch.png");
        }
    }


    /// <summary>
    /// Return the Image SwitchToLandscapeOrientation.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image SwitchToLandscapeOrientation
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.SwitchToLandscapeOrientation.png", "Zenranix.Modeler.Theming.Icons.Dark.SwitchToLandscapeOrientation.png");
        }
    }


    /// <summary>
    /// Return the Image SwitchToPortraitOrientation.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image SwitchToPortraitOrientation
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.SwitchToPortraitOrientation.png", "Zenranix.Modeler.Theming.Icons.Dark.SwitchToPortraitOrientation.png");
        }
    }


    /// <summary>
    /// Return the Image Sync.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image Sync
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.Sync.png", "Zenranix.Modeler.Theming.Icons.Dark.Sync.png");
        }
    }


    /// <summary>
    /// Return the Image SystemMessage.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image SystemMessage
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.SystemMessage.png", "Zenranix.Modeler.Theming.Icons.Dark.SystemMessage.png");
        }
    }


    /// <summary>
    /// Return the Image TabContainer.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image TabContainer
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.TabContainer.png", "Zenranix.Modeler.Theming.Icons.Dark.TabContainer.png");
        }
    }


    /// <summary>
    /// Return the Image Table.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image Table
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.Table.png", "Zenranix.Modeler.Theming.Icons.Dark.Table.png");
        }
    }


    /// <summary>
    /// Return the Image Tablet.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image Tablet
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.Tablet.png", "Zenranix.Modeler.Theming.Icons.Dark.Tablet.png");
        }
    }


    /// <summary>
    /// Return the Image TabletOffline.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image TabletOffline
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.TabletOffline.png", "Zenranix.Modeler.Theming.Icons.Dark.TabletOffline.png");
        }
    }


    /// <summary>
    /// Return the Image TabletOffline_white.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image TabletOfflineWhite
    {
        get
        {
            // The key is TabletOfflineWhite.png, not the underscored name in the summary. Its dark
            // copy sits under the Dark folder like the rest.
            return GetImage("Zenranix.Modeler.Theming.Icons.TabletOfflineWhite.png", "Zenranix.Modeler.Theming.Icons.Dark.TabletOfflineWhite.png");
        }
    }


    /// <summary>
    /// Return the Image Tablet_white.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image TabletWhite
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.TabletWhite.png", "Zenranix.Modeler.Theming.Icons.Dark.TabletWhite.png");
        }
    }


    /// <summary>
    /// Return the Image TaskQueue.png or null if it doesnt exist
    /// </summary>
    [CanBeNull]
    public static Image TaskQueue
    {
        get
        {
            return GetImage("Zenranix.Modeler.Theming.Icons.TaskQueue.png", "Zenranix.Modeler.Theming.Icons.Dark.TaskQueue.png");
        }
    }
}
