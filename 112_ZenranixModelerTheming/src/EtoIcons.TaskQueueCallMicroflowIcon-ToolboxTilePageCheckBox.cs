/*
 * Exposes a fixed set of 89 editor icons as read-only static Eto.Drawing.Image properties. Each
 * getter passes two embedded-resource names to GetImage: a light-theme path under Icons and the
 * same file name under Icons.Dark. No state is kept here and no call order is required. Every read
 * of a property calls GetImage again, so any choosing between the two names, loading or caching is
 * done by GetImage. The members are sorted alphabetically, ignoring case, from
 * TaskQueueCallMicroflowIcon to ToolboxTilePageCheckBox, which is the range the file name gives.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.Theming;

public static partial class EtoIcons 
{
    /// <summary>
    /// Each property keeps three names in step by hand: the property name, the light-theme resource
    /// "Zenranix.Modeler.Theming.Icons.&lt;Name&gt;.png" and the dark-theme resource with an extra
    /// "Dark" segment before the file name. In .NET, embedded resource names are built from the
    /// default namespace plus the folder path joined by dots. Moving or renaming a PNG, or the
    /// folder it sits in, therefore changes the name the file is embedded under. These literals are
    /// not checked at build time, so a mismatch only shows up when the icon is read. Adding an icon
    /// means embedding two files, one per folder, and writing a property in this same shape.
    /// </summary>
    [CanBeNull]
    public static Eto.Drawing.Image TaskQueueCallMicroflowIcon {
        // Here the two names are "Zenranix.Modeler.Theming.Icons.TaskQueueCallMicroflowIcon.png"
        // and the same string with ".Dark" inserted after "Icons". The trailing "Icon" is part of
        // the literal too, so the PNG must be named TaskQueueCallMicroflowIcon.png, not
        // TaskQueueCallMicroflow.png, even though no other property name here ends that way.
        get => GetImage("Zenranix.Modeler.Theming.Icons.TaskQueueCallMicroflowIcon.png", "Zenranix.Modeler.Theming.Icons.Dark.TaskQueueCallMicroflowIcon.png");
    }
    /// <summary>
    /// [CanBeNull], on this and every property, marks the returned image as possibly null. A caller
    /// that puts the image on a control or draws it should check for null first rather than assume
    /// an image came back.
    /// </summary>
    [CanBeNull]
    public static Eto.Drawing.Image TeamCenter {
        // The shared prefix "Zenranix.Modeler.Theming.Icons" is written out in full in both
        // literals of every getter. Renaming the namespace or the folder therefore means editing
        // two strings per property, 178 strings in all.
        get => GetImage("Zenranix.Modeler.Theming.Icons.TeamCenter.png", "Zenranix.Modeler.Theming.Icons.Dark.TeamCenter.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image Template {
        // Template and TemplateGrid are unrelated resource pairs. Nothing derives one name from
        // the other, so each needs its own light and dark PNG.
        get => GetImage("Zenranix.Modeler.Theming.Icons.Template.png", "Zenranix.Modeler.Theming.Icons.Dark.Template.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image TemplateGrid {
        get => GetImage("Zenranix.Modeler.Theming.Icons.TemplateGrid.png", "Zenranix.Modeler.Theming.Icons.Dark.TemplateGrid.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image Text {
        // Text is a prefix of the next two names, but each literal runs straight from the name to
        // ".png". "Text.png" therefore names only Text.png, never TextArea.png or TextBox.png.
        get => GetImage("Zenranix.Modeler.Theming.Icons.Text.png", "Zenranix.Modeler.Theming.Icons.Dark.Text.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image TextArea {
        get => GetImage("Zenranix.Modeler.Theming.Icons.TextArea.png", "Zenranix.Modeler.Theming.Icons.Dark.TextArea.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image TextBox {
        // Text, TextArea, TextBox and then ThreeDotsMenu shows the ordering rule: names are
        // compared letter by letter, and "Te" sorts before "Th". A new icon should go in at the
        // place this rule gives it.
        get => GetImage("Zenranix.Modeler.Theming.Icons.TextBox.png", "Zenranix.Modeler.Theming.Icons.Dark.TextBox.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ThreeDotsMenu {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ThreeDotsMenu.png", "Zenranix.Modeler.Theming.Icons.Dark.ThreeDotsMenu.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ThumbsDown {
        // ThumbsDown and ThumbsDownActive are two separate properties with separate files. The
        // getter never switches between them; the caller decides which state to show by choosing
        // which property to read.
        get => GetImage("Zenranix.Modeler.Theming.Icons.ThumbsDown.png", "Zenranix.Modeler.Theming.Icons.Dark.ThumbsDown.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ThumbsDownActive {
        // The Active variant is written as one more word in the file name, not as a folder. Its
        // dark copy is Icons.Dark.ThumbsDownActive.png, alongside the plain one.
        get => GetImage("Zenranix.Modeler.Theming.Icons.ThumbsDownActive.png", "Zenranix.Modeler.Theming.Icons.Dark.ThumbsDownActive.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ThumbsUp {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ThumbsUp.png", "Zenranix.Modeler.Theming.Icons.Dark.ThumbsUp.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ThumbsUpActive {
        // Together, ThumbsDown, ThumbsDownActive, ThumbsUp and ThumbsUpActive need eight embedded
        // PNGs: four light and four dark.
        get => GetImage("Zenranix.Modeler.Theming.Icons.ThumbsUpActive.png", "Zenranix.Modeler.Theming.Icons.Dark.ThumbsUpActive.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxListPageCustomWidget {
        // A worked mapping, if the project's default namespace is Zenranix.Modeler.Theming:
        // Icons/ToolboxListPageCustomWidget.png embeds as the first literal, and
        // Icons/Dark/ToolboxListPageCustomWidget.png embeds as the second.
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxListPageCustomWidget.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxListPageCustomWidget.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxListView {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxListView.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxListView.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxListViewActive {
        // ToolboxListViewActive follows the same two-state pattern as the thumbs icons: its own
        // pair of files, chosen by the caller and not by the getter.
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxListViewActive.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxListViewActive.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileDomainAnnotation {
        // The four ToolboxTileDomain properties share a name prefix only. Their literals have no
        // folder segment for "Domain", so all of them sit directly in Icons and Icons/Dark.
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileDomainAnnotation.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileDomainAnnotation.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileDomainEntity {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileDomainEntity.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileDomainEntity.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileDomainEntityNonPersistable {
        // NonPersistable is a separate icon from ToolboxTileDomainEntity above, not a state of it.
        // A missing file for one does not involve the other's literals.
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileDomainEntityNonPersistable.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileDomainEntityNonPersistable.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileDomainEntityView {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileDomainEntityView.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileDomainEntityView.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowActionCounter {
        // From here through ToolboxTileFlowWorkflowMicroflowWorkflowChangeState, every name starts
        // with "ToolboxTileFlow". That prefix is part of each file name, not a folder, because no
        // dot separates it in the literals.
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowActionCounter.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowActionCounter.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowAggregateList {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowAggregateList.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowAggregateList.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowAnnotation {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowAnnotation.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowAnnotation.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowBreakEvent {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowBreakEvent.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowBreakEvent.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowCallExternalAction {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowCallExternalAction.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowCallExternalAction.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowCallNanoflow {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowCallNanoflow.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowCallNanoflow.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowCallRestOperation {
        // CallRestOperation and CallRestService differ only in their last word. If one property's
        // literals were pasted under the other, the code would still compile and would show the
        // wrong picture without any error.
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowCallRestOperation.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowCallRestOperation.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowCallRestService {
        // Check both literals here against the property name. The light and dark names must carry
        // the same word, or the two themes show different icons.
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowCallRestService.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowCallRestService.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowCallWebService {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowCallWebService.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowCallWebService.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowCallWorkflow {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowCallWorkflow.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowCallWorkflow.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowCastObject {
        // CastObject follows CallWorkflow because "Cal" sorts before "Cas". It comes before the
        // Change entries because "a" precedes "h".
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowCastObject.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowCastObject.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowChangeList {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowChangeList.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowChangeList.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowChangeObject {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowChangeObject.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowChangeObject.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowChangeVariable {
        // ChangeList, ChangeObject and ChangeVariable form a sequence of three pairs, differing
        // only in the word after "Change".
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowChangeVariable.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowChangeVariable.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowClearFromClient {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowClearFromClient.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowClearFromClient.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowClosePage {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowClosePage.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowClosePage.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowCommitObjects {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowCommitObjects.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowCommitObjects.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowCompleteUserTask {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowCompleteUserTask.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowCompleteUserTask.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowContinueEvent {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowContinueEvent.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowContinueEvent.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowCounterPlusOne {
        // CounterPlusOne is separate from ToolboxTileFlowActionCounter near the top of the Flow
        // run. The shared word "Counter" does not place them together in the order.
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowCounterPlusOne.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowCounterPlusOne.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowCreateConflictResolutionOptions {
        // This long name is spelled out identically in both literals. A file name shortened on
        // disk would no longer match either string.
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowCreateConflictResolutionOptions.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowCreateConflictResolutionOptions.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowCreateList {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowCreateList.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowCreateList.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowCreateObjects {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowCreateObjects.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowCreateObjects.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowCreateVariable {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowCreateVariable.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowCreateVariable.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowDecision {
        // Decision and ObjectTypeDecision both end in "Decision.png", but each literal names its
        // whole file, so the two never resolve to the same resource.
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowDecision.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowDecision.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowDeleteExternalObject {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowDeleteExternalObject.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowDeleteExternalObject.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowDeleteObjects {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowDeleteObjects.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowDeleteObjects.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowDownloadFile {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowDownloadFile.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowDownloadFile.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowEndEvent {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowEndEvent.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowEndEvent.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowErrorEvent {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowErrorEvent.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowErrorEvent.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowExportWithMapping {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowExportWithMapping.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowExportWithMapping.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowGauge {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowGauge.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowGauge.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowGenerateDocument {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowGenerateDocument.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowGenerateDocument.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowImportWithMapping {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowImportWithMapping.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowImportWithMapping.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowJavaActionCall {
        // JavaActionCall and JavaScriptActionCall share the "Java" prefix and differ by "Script".
        // Alphabetically, "JavaA" sorts before "JavaS", which fixes their order here.
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowJavaActionCall.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowJavaActionCall.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowJavaScriptActionCall {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowJavaScriptActionCall.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowJavaScriptActionCall.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowListOperation {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowListOperation.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowListOperation.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowLogMessage {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowLogMessage.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowLogMessage.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowLoop {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowLoop.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowLoop.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowMerge {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowMerge.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowMerge.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowMicroflowCall {
        // MicroflowCall comes before MLModelCall because the sort ignores case: "mi" precedes
        // "ml". A case-sensitive ordinal sort would put the capital "L" ahead of "i".
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowMicroflowCall.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowMicroflowCall.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowMLModelCall {
        // The upper-case "ML" appears in the property name and in both literals. The embedded file
        // should keep exactly that spelling.
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowMLModelCall.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowMLModelCall.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowObjectTypeDecision {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowObjectTypeDecision.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowObjectTypeDecision.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowParameter {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowParameter.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowParameter.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowResolveConflict {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowResolveConflict.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowResolveConflict.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowRetrieve {
        // Retrieve comes before RetrieveWorkflowActivityRecords and RetrieveWorkflowObject because
        // a name that is a prefix of another sorts first. Each of the three is still a complete,
        // separate file name.
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowRetrieve.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowRetrieve.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowRetrieveWorkflowActivityRecords {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowRetrieveWorkflowActivityRecords.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowRetrieveWorkflowActivityRecords.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowRetrieveWorkflowObject {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowRetrieveWorkflowObject.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowRetrieveWorkflowObject.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowRollback {
        // Rollback follows the Retrieve group because "Ro" sorts after "Re". Like every getter
        // here, it just passes its two constant names.
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowRollback.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowRollback.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowSendExternalObject {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowSendExternalObject.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowSendExternalObject.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowShowHomepage {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowShowHomepage.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowShowHomepage.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowShowMessage {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowShowMessage.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowShowMessage.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowShowPage {
        // ShowPage, ShowUserTaskPage, ShowWorkflowAdminPage and ShowWorkflowData all start with
        // "Show". Each still needs its own light and dark PNG named in full.
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowShowPage.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowShowPage.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowShowUserTaskPage {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowShowUserTaskPage.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowShowUserTaskPage.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowShowWorkflowAdminPage {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowShowWorkflowAdminPage.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowShowWorkflowAdminPage.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowShowWorkflowData {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowShowWorkflowData.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowShowWorkflowData.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowStartEvent {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowStartEvent.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowStartEvent.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowSynchronize {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowSynchronize.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowSynchronize.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowSynchronizeToDevice {
        // SynchronizeToDevice sorts directly after Synchronize, whose name is its prefix. The two
        // literal pairs must not be swapped, because nothing at compile time tells them apart.
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowSynchronizeToDevice.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowSynchronizeToDevice.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowValidationFeedback {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowValidationFeedback.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowValidationFeedback.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileFlowWorkflowMicroflowWorkflowChangeState {
        // "Workflow" appears twice in this name, and both literals repeat it exactly. Dropping the
        // repeat in a file name breaks the match for that property.
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileFlowWorkflowMicroflowWorkflowChangeState.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileFlowWorkflowMicroflowWorkflowChangeState.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTileGenericFallback {
        // Despite its name, this getter is identical in form to the others. Nothing in these
        // properties substitutes it when another icon cannot be read.
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTileGenericFallback.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTileGenericFallback.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTilePageBottomMenuBar {
        // The ToolboxTilePage run starts here and continues to the last member. As with the Flow
        // run, "Page" is part of the file name, not a subfolder.
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageBottomMenuBar.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageBottomMenuBar.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTilePageBuildingBlockFallback {
        // BuildingBlockFallback sorts after BottomMenuBar ("Bo" before "Bu") and before Button
        // ("Bui" before "But"). Its getter has no fallback behavior of its own.
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageBuildingBlockFallback.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageBuildingBlockFallback.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTilePageButton {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageButton.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageButton.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTilePageCallMicroflowButton {
        // CallMicroflowButton, CallNanoflowButton and CallWorkflowButton differ only in the middle
        // word, so a mismatch between a property and its literals is easy to miss by eye.
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageCallMicroflowButton.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageCallMicroflowButton.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTilePageCallNanoflowButton {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageCallNanoflowButton.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageCallNanoflowButton.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTilePageCallWorkflowButton {
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageCallWorkflowButton.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageCallWorkflowButton.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTilePageCancelButton {
        // CancelButton follows the Call entries because "Call" sorts before "Canc" ("l" before
        // "n").
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageCancelButton.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageCancelButton.png");
    }
    [CanBeNull]
    public static Eto.Drawing.Image ToolboxTilePageCheckBox {
        // This is the last member in the order and the end of the range named by the file. An icon
        // whose name sorts after ToolboxTilePageCheckBox falls outside that range.
        get => GetImage("Zenranix.Modeler.Theming.Icons.ToolboxTilePageCheckBox.png", "Zenranix.Modeler.Theming.Icons.Dark.ToolboxTilePageCheckBox.png");
    }
}
