/*
 * Exposes icons as static, read-only Eto Image properties. Each one passes two resource names to
 * GetImage, a default name and a dark-theme name, and returns whatever that call yields. No state
 * is kept here. Every property is expression-bodied, so each read evaluates GetImage again, and
 * what happens to the pair of names is decided inside GetImage. Each property carries CanBeNull,
 * so callers must handle a null Image. The properties do not depend on one another and can be read
 * in any order. They are listed in case-insensitive alphabetical order.
 */
using Eto.Drawing;
using Zenranix.Common;

namespace Zenranix.Modeler.Theming;

public static partial class EtoIcons
{
    /// <summary>
    /// Every icon in this part follows one pattern. The first string names the default resource and
    /// the second names its dark-theme counterpart. The dark name is the default name with a
    /// "Dark." segment inserted before the file name. For example,
    /// "Zenranix.Modeler.Theming.Icons.Undo.png" pairs with
    /// "Zenranix.Modeler.Theming.Icons.Dark.Undo.png". Keep the two strings in step when renaming
    /// or moving an icon. Otherwise the two themes end up pointing at different files.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageClosePageButton => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageClosePageButton.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageClosePageButton.png");
    /// <summary>
    /// The resource stem is "ToolboxTilePageCompleteUserTaskButton", with no dot between the
    /// "ToolboxTilePage" prefix and the control name, so both strings keep that exact spelling.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageCompleteUserTaskButton => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageCompleteUserTaskButton.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageCompleteUserTaskButton.png");
    /// <summary>
    /// Each read calls GetImage again, so a caller that needs the same image twice can hold the
    /// result in a local instead of reading this property twice.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageContainer => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageContainer.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageContainer.png");
    /// <summary>
    /// CanBeNull means a null result has to be checked before the image is assigned to a control or
    /// drawn.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageCreateButton => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageCreateButton.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageCreateButton.png");
    /// <summary>
    /// In the dark name, the "Icons." segment becomes "Icons.Dark.", and
    /// "ToolboxTilePageCustomWidget.png" itself stays unchanged.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageCustomWidget => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageCustomWidget.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageCustomWidget.png");
    /// <summary>
    /// "DataGrid" sorts before "DataView", which sorts before "DatePicker", because the letters are
    /// compared without regard to case.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageDataGrid => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageDataGrid.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageDataGrid.png");
    /// <summary>
    /// The stem matches the property name exactly, so searching the source for
    /// "ToolboxTilePageDataView" finds both resource strings.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageDataView => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageDataView.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageDataView.png");
    /// <summary>
    /// Both strings end in ".png", so a change of image format means changing both literals
    /// together.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageDatePicker => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageDatePicker.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageDatePicker.png");
    /// <summary>
    /// The property has a getter only, so callers cannot swap in another image through it.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageDeleteButton => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageDeleteButton.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageDeleteButton.png");
    /// <summary>
    /// "DropDown" and "DropDownButton" are two separate resource pairs with distinct file names.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageDropDown => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageDropDown.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageDropDown.png");
    /// <summary>
    /// Renaming this pair leaves the "ToolboxTilePageDropDown" pair above untouched, because each
    /// pair is written out in full.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageDropDownButton => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageDropDownButton.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageDropDownButton.png");
    /// <summary>
    /// "DynamicImageViewer" sorts before "DynamicLabel" because "I" comes before "L".
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageDynamicImageViewer => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageDynamicImageViewer.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageDynamicImageViewer.png");
    /// <summary>
    /// The default name is "Zenranix.Modeler.Theming.Icons.ToolboxTilePageDynamicLabel.png", and
    /// the dark name adds "Dark." after "Icons.".
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageDynamicLabel => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageDynamicLabel.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageDynamicLabel.png");
    /// <summary>
    /// The same prefix, "Zenranix.Modeler.Theming.Icons.", opens both strings, so moving the icon
    /// folder means editing every literal in this class.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageFileManager => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageFileManager.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageFileManager.png");
    /// <summary>
    /// This is a long stem, so a typo in either copy is easy to miss. The two strings differ only
    /// by the "Dark." segment.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageGenerateReportButton => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageGenerateReportButton.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageGenerateReportButton.png");
    /// <summary>
    /// Reading the property never throws from this code itself. Any failure or null comes from
    /// GetImage.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageGroupBox => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageGroupBox.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageGroupBox.png");
    /// <summary>
    /// The stem is "ToolboxTilePageHeader", and the dark file sits at
    /// "Icons.Dark.ToolboxTilePageHeader.png".
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageHeader => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageHeader.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageHeader.png");
    /// <summary>
    /// "Image" sorts before "ImageUploader" because a shorter name that is a prefix of a longer one
    /// comes first.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageImage => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageImage.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageImage.png");
    /// <summary>
    /// This is a separate pair from "ToolboxTilePageImage". The shared start of the two names has
    /// no effect on either pair.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageImageUploader => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageImageUploader.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageImageUploader.png");
    /// <summary>
    /// "InputReferenceSetSelector" is distinct from "ReferenceSetSelector" further down. Each has
    /// its own pair of files.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageInputReferenceSetSelector => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageInputReferenceSetSelector.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageInputReferenceSetSelector.png");
    /// <summary>
    /// The default and dark names differ only by the "Dark." segment before
    /// "ToolboxTilePageLabel.png".
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageLabel => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageLabel.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageLabel.png");
    /// <summary>
    /// "LayoutGrid" comes after "Label" because "b" precedes "y" in the third letter.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageLayoutGrid => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageLayoutGrid.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageLayoutGrid.png");
    /// <summary>
    /// "LineBreak" precedes "LinkButton" because "e" comes before "k" at the fourth letter.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageLineBreak => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageLineBreak.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageLineBreak.png");
    /// <summary>
    /// CanBeNull applies here as on every property in this class, so a missing image yields null
    /// rather than a default picture.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageLinkButton => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageLinkButton.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageLinkButton.png");
    /// <summary>
    /// The stem "ToolboxTilePageListView" appears twice, once in each string.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageListView => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageListView.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageListView.png");
    /// <summary>
    /// The casing of "LoginIdTextBox" is kept exactly in both strings.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageLoginIdTextBox => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageLoginIdTextBox.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageLoginIdTextBox.png");
    /// <summary>
    /// The dark counterpart is "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageMenuBar.png".
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageMenuBar => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageMenuBar.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageMenuBar.png");
    /// <summary>
    /// "NavigationList" and "NavigationTree" differ only in their last word, and they sort by "L"
    /// before "T".
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageNavigationList => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageNavigationList.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageNavigationList.png");
    /// <summary>
    /// Each read of this property evaluates GetImage again, just like the properties around it.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageNavigationTree => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageNavigationTree.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageNavigationTree.png");
    /// <summary>
    /// "OpenPageButton" sorts before "PageBreak" because "O" precedes "P".
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageOpenPageButton => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageOpenPageButton.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageOpenPageButton.png");
    /// <summary>
    /// The stem repeats "Page" as in "ToolboxTilePagePageBreak". The doubled word is part of the
    /// file name and must stay in both strings.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePagePageBreak => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePagePageBreak.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePagePageBreak.png");
    /// <summary>
    /// This stem also has the doubled "PagePage", here before "NumberLabel".
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePagePageNumberLabel => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePagePageNumberLabel.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePagePageNumberLabel.png");
    /// <summary>
    /// "PageTitle" follows "PageNumberLabel" because "T" comes after "N".
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePagePageTitle => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePagePageTitle.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePagePageTitle.png");
    /// <summary>
    /// "PasswordTextBox" follows the "Page..." names because "s" comes after "g" at the third
    /// letter.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePagePasswordTextBox => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePagePasswordTextBox.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePagePasswordTextBox.png");
    /// <summary>
    /// The dark name is "Icons.Dark.ToolboxTilePagePlaceholder.png", built the same way as every
    /// other pair.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePagePlaceholder => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePagePlaceholder.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePagePlaceholder.png");
    /// <summary>
    /// The property is static, so it can be read without an instance of EtoIcons.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageRadioButton => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageRadioButton.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageRadioButton.png");
    /// <summary>
    /// "ReferenceSelector" precedes "ReferenceSetSelector" because "l" comes before "t" after "Se".
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageReferenceSelector => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageReferenceSelector.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageReferenceSelector.png");
    /// <summary>
    /// The stem must stay distinct from "ToolboxTilePageInputReferenceSetSelector" above, or both
    /// properties would name the same files.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageReferenceSetSelector => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageReferenceSetSelector.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageReferenceSetSelector.png");
    /// <summary>
    /// "ReportDateParameter", "ReportGrid" and "ReportParameter" sort by the letter after "Report":
    /// D, G, P.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageReportDateParameter => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageReportDateParameter.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageReportDateParameter.png");
    /// <summary>
    /// Both strings share the "ToolboxTilePageReportGrid.png" ending.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageReportGrid => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageReportGrid.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageReportGrid.png");
    /// <summary>
    /// This is a separate pair from "ReportDateParameter". Renaming one of them does not affect the
    /// other.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageReportParameter => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageReportParameter.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageReportParameter.png");
    /// <summary>
    /// The default name is "Icons.ToolboxTilePageSaveButton.png", and the dark name is
    /// "Icons.Dark.ToolboxTilePageSaveButton.png".
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageSaveButton => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageSaveButton.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageSaveButton.png");
    /// <summary>
    /// "ScrollContainer" differs from "Container" near the top. Each has its own pair of files.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageScrollContainer => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageScrollContainer.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageScrollContainer.png");
    /// <summary>
    /// "ShowUserTaskPageButton" precedes "ShowWorkflowAdminPageButton" because "U" comes before
    /// "W".
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageShowUserTaskPageButton => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageShowUserTaskPageButton.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageShowUserTaskPageButton.png");
    /// <summary>
    /// Both strings repeat this long stem verbatim, so edit both when renaming it.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageShowWorkflowAdminPageButton => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageShowWorkflowAdminPageButton.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageShowWorkflowAdminPageButton.png");
    /// <summary>
    /// "SidebarToggle" precedes "SignInButton" because "d" comes before "g" at the third letter.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageSidebarToggle => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageSidebarToggle.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageSidebarToggle.png");
    /// <summary>
    /// "SignInButton" and "SignOutButton" sort by "I" before "O".
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageSignInButton => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageSignInButton.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageSignInButton.png");
    /// <summary>
    /// The dark file is "Icons.Dark.ToolboxTilePageSignOutButton.png".
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageSignOutButton => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageSignOutButton.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageSignOutButton.png");
    /// <summary>
    /// "SnippetCall" keeps its casing in both strings.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageSnippetCall => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageSnippetCall.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageSnippetCall.png");
    /// <summary>
    /// "StaticImageViewer" differs from "DynamicImageViewer" only in its first word, so each points
    /// at its own files.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageStaticImageViewer => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageStaticImageViewer.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageStaticImageViewer.png");
    /// <summary>
    /// "StaticLabel" follows "StaticImageViewer" because "L" comes after "I".
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageStaticLabel => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageStaticLabel.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageStaticLabel.png");
    /// <summary>
    /// The stem is spelled "SynchButton", and both strings must use that same spelling.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageSynchButton => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageSynchButton.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageSynchButton.png");
    /// <summary>
    /// "TabContainer" precedes "Table" because "C" comes before "l" when case is ignored.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageTabContainer => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageTabContainer.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageTabContainer.png");
    /// <summary>
    /// The dark name adds "Dark." before "ToolboxTilePageTable.png".
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageTable => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageTable.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageTable.png");
    /// <summary>
    /// "TemplateGrid" follows "Table" because "e" comes after "a" at the second letter.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageTemplateGrid => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageTemplateGrid.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageTemplateGrid.png");
    /// <summary>
    /// "Text" precedes "TextArea" and "TextBox" because a name that is a prefix of the others sorts
    /// first.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageText => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageText.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageText.png");
    /// <summary>
    /// "TextArea" and "TextBox" sort by "A" before "B".
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageTextArea => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageTextArea.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageTextArea.png");
    /// <summary>
    /// As with every entry, a null result is possible and must be checked.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageTextBox => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageTextBox.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageTextBox.png");
    /// <summary>
    /// This is the last "ToolboxTilePage" entry. The "ToolboxTileView" names follow because "V"
    /// comes after "P".
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTilePageValidationMessage => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageValidationMessage.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageValidationMessage.png");
    /// <summary>
    /// The stem drops "Page", so the file is "ToolboxTileView.png" and its dark copy is
    /// "Icons.Dark.ToolboxTileView.png".
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTileView => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileView.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileView.png");
    /// <summary>
    /// "ToolboxTileViewActive" is a separate pair from "ToolboxTileView", with its own default and
    /// dark files.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTileViewActive => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileViewActive.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileViewActive.png");
    /// <summary>
    /// The "ToolboxTileWorkflow" entries start here and follow the same default and dark naming.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTileWorkflowAnnotation => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileWorkflowAnnotation.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileWorkflowAnnotation.png");
    /// <summary>
    /// "CallMicroflow" precedes "CallWorkflow" because "M" comes before "W".
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTileWorkflowCallMicroflow => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileWorkflowCallMicroflow.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileWorkflowCallMicroflow.png");
    /// <summary>
    /// The dark name is "Icons.Dark.ToolboxTileWorkflowCallWorkflow.png".
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTileWorkflowCallWorkflow => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileWorkflowCallWorkflow.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileWorkflowCallWorkflow.png");
    /// <summary>
    /// "Decision" follows the "Call..." names because "D" comes after "C".
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTileWorkflowDecision => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileWorkflowDecision.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileWorkflowDecision.png");
    /// <summary>
    /// Both strings end in "ToolboxTileWorkflowEndEvent.png".
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTileWorkflowEndEvent => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileWorkflowEndEvent.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileWorkflowEndEvent.png");
    /// <summary>
    /// "Jump" sorts between "EndEvent" and the "Microflow..." names.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTileWorkflowJump => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileWorkflowJump.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileWorkflowJump.png");
    /// <summary>
    /// "MicroflowLock" precedes "MicroflowNotifyWorkflow" and "MicroflowUnlock" by the letters L,
    /// N, U.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTileWorkflowMicroflowLock => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileWorkflowMicroflowLock.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileWorkflowMicroflowLock.png");
    /// <summary>
    /// This is the longest stem in this group, and it is repeated in full in both strings.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTileWorkflowMicroflowNotifyWorkflow => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileWorkflowMicroflowNotifyWorkflow.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileWorkflowMicroflowNotifyWorkflow.png");
    /// <summary>
    /// "MicroflowUnlock" and the general "Unlock" icon below name different files.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTileWorkflowMicroflowUnlock => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileWorkflowMicroflowUnlock.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileWorkflowMicroflowUnlock.png");
    /// <summary>
    /// "MultiUserTask" differs from "UserTask" further down. Each has its own pair of files.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTileWorkflowMultiUserTask => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileWorkflowMultiUserTask.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileWorkflowMultiUserTask.png");
    /// <summary>
    /// The dark file is "Icons.Dark.ToolboxTileWorkflowParallelSplit.png".
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTileWorkflowParallelSplit => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileWorkflowParallelSplit.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileWorkflowParallelSplit.png");
    /// <summary>
    /// "Timer" follows "ParallelSplit" because "T" comes after "P".
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTileWorkflowTimer => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileWorkflowTimer.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileWorkflowTimer.png");
    /// <summary>
    /// "UserTask" precedes "WaitForNotification" because "U" comes before "W".
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTileWorkflowUserTask => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileWorkflowUserTask.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileWorkflowUserTask.png");
    /// <summary>
    /// This is the last "ToolboxTileWorkflow" entry. "TypeParameter" follows because "y" comes
    /// after "o" at the second letter.
    /// </summary>
    [CanBeNull]
    public static Image ToolboxTileWorkflowWaitForNotification => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileWorkflowWaitForNotification.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileWorkflowWaitForNotification.png");
    /// <summary>
    /// The names outside the toolbox prefix keep the same two-string pattern:
    /// "Icons.TypeParameter.png" and "Icons.Dark.TypeParameter.png".
    /// </summary>
    [CanBeNull]
    public static Image TypeParameter => GetImage("Zenranix.Modeler.Theming.Icons.TypeParameter.png", "Zenranix.Modeler.Theming.Icons.Dark.TypeParameter.png");
    /// <summary>
    /// "UncheckAll" precedes "Undo" because "c" comes before "d" at the third letter.
    /// </summary>
    [CanBeNull]
    public static Image UncheckAll => GetImage("Zenranix.Modeler.Theming.Icons.UncheckAll.png", "Zenranix.Modeler.Theming.Icons.Dark.UncheckAll.png");
    /// <summary>
    /// Each read of this property evaluates GetImage afresh, so callers that draw it repeatedly can
    /// hold the result.
    /// </summary>
    [CanBeNull]
    public static Image Undo => GetImage("Zenranix.Modeler.Theming.Icons.Undo.png", "Zenranix.Modeler.Theming.Icons.Dark.Undo.png");
    /// <summary>
    /// "Unlock" sorts before "UnMerge" only when case is ignored, because "l" precedes "m". In a
    /// case-sensitive order, "M" would come first.
    /// </summary>
    [CanBeNull]
    public static Image Unlock => GetImage("Zenranix.Modeler.Theming.Icons.Unlock.png", "Zenranix.Modeler.Theming.Icons.Dark.Unlock.png");
    /// <summary>
    /// The capital "M" in "UnMerge" appears in both strings and in the property name.
    /// </summary>
    [CanBeNull]
    public static Image UnMerge => GetImage("Zenranix.Modeler.Theming.Icons.UnMerge.png", "Zenranix.Modeler.Theming.Icons.Dark.UnMerge.png");
    /// <summary>
    /// "Up" precedes "UpdateAvailableBlue" because a name that is a prefix of another sorts first.
    /// </summary>
    [CanBeNull]
    public static Image Up => GetImage("Zenranix.Modeler.Theming.Icons.Up.png", "Zenranix.Modeler.Theming.Icons.Dark.Up.png");
    /// <summary>
    /// The dark file is "Icons.Dark.UpdateAvailableBlue.png", with the "Blue" suffix kept as it is
    /// in the default name.
    /// </summary>
    [CanBeNull]
    public static Image UpdateAvailableBlue => GetImage("Zenranix.Modeler.Theming.Icons.UpdateAvailableBlue.png", "Zenranix.Modeler.Theming.Icons.Dark.UpdateAvailableBlue.png");
    /// <summary>
    /// "UpdateSecurity" follows "UpdateAvailableBlue" because "S" comes after "A".
    /// </summary>
    [CanBeNull]
    public static Image UpdateSecurity => GetImage("Zenranix.Modeler.Theming.Icons.UpdateSecurity.png", "Zenranix.Modeler.Theming.Icons.Dark.UpdateSecurity.png");
    /// <summary>
    /// "Upload" follows the "Update..." names because "l" comes after "d" at the third letter.
    /// </summary>
    [CanBeNull]
    public static Image Upload => GetImage("Zenranix.Modeler.Theming.Icons.Upload.png", "Zenranix.Modeler.Theming.Icons.Dark.Upload.png");
    /// <summary>
    /// "UsedSmall" precedes "User" because "d" comes before "r" at the fourth letter.
    /// </summary>
    [CanBeNull]
    public static Image UsedSmall => GetImage("Zenranix.Modeler.Theming.Icons.UsedSmall.png", "Zenranix.Modeler.Theming.Icons.Dark.UsedSmall.png");
    /// <summary>
    /// "User" and "Users" are separate pairs, and the plural has its own files.
    /// </summary>
    [CanBeNull]
    public static Image User => GetImage("Zenranix.Modeler.Theming.Icons.User.png", "Zenranix.Modeler.Theming.Icons.Dark.User.png");
    /// <summary>
    /// The dark name is "Icons.Dark.Users.png".
    /// </summary>
    [CanBeNull]
    public static Image Users => GetImage("Zenranix.Modeler.Theming.Icons.Users.png", "Zenranix.Modeler.Theming.Icons.Dark.Users.png");
    /// <summary>
    /// "Validated" precedes "ValidatedService" because a name that is a prefix of another sorts
    /// first.
    /// </summary>
    [CanBeNull]
    public static Image Validated => GetImage("Zenranix.Modeler.Theming.Icons.Validated.png", "Zenranix.Modeler.Theming.Icons.Dark.Validated.png");
    /// <summary>
    /// The stem "ValidatedService" is repeated in full in both strings.
    /// </summary>
    [CanBeNull]
    public static Image ValidatedService => GetImage("Zenranix.Modeler.Theming.Icons.ValidatedService.png", "Zenranix.Modeler.Theming.Icons.Dark.ValidatedService.png");
    /// <summary>
    /// "ValidationFeedbackAction" follows "ValidatedService" because "i" comes after "e" at the
    /// eighth letter.
    /// </summary>
    [CanBeNull]
    public static Image ValidationFeedbackAction => GetImage("Zenranix.Modeler.Theming.Icons.ValidationFeedbackAction.png", "Zenranix.Modeler.Theming.Icons.Dark.ValidationFeedbackAction.png");
    /// <summary>
    /// "ValidationMessageWidget" differs from "ToolboxTilePageValidationMessage" above. Each has
    /// its own pair of files.
    /// </summary>
    [CanBeNull]
    public static Image ValidationMessageWidget => GetImage("Zenranix.Modeler.Theming.Icons.ValidationMessageWidget.png", "Zenranix.Modeler.Theming.Icons.Dark.ValidationMessageWidget.png");
    /// <summary>
    /// This is the last entry. "VariableChange" follows the "Valid..." names because "r" comes
    /// after "l" at the third letter.
    /// </summary>
    [CanBeNull]
    public static Image VariableChange => GetImage("Zenranix.Modeler.Theming.Icons.VariableChange.png", "Zenranix.Modeler.Theming.Icons.Dark.VariableChange.png");
}
