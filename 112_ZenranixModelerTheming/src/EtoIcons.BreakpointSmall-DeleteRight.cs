/*
 * Exposes named icons as static Eto.Drawing.Image properties, read by callers as EtoIcons.Name.
 * Each property is an expression body that passes GetImage two resource-style names that end in
 * the property's own name plus .png. The first name sits directly under
 * Zenranix.Modeler.Theming.Icons, and the second adds a Dark segment after that prefix. The
 * properties keep no state, so every read runs its GetImage call again. Every property is marked
 * [CanBeNull], so callers have to allow for a null image.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.Theming
{
    public static partial class EtoIcons
    {
        /// <summary>
        /// Reading BreakpointSmall passes "Zenranix.Modeler.Theming.Icons.BreakpointSmall.png"
        /// first and "Zenranix.Modeler.Theming.Icons.Dark.BreakpointSmall.png" second. The two
        /// literals differ only by the inserted "Dark." segment. Every property here uses the same
        /// argument order: plain name first, Dark name second. Swapping them in one entry would
        /// still compile and would give that icon the reverse pairing from all the others.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image BreakpointSmall => GetImage("Zenranix.Modeler.Theming.Icons.BreakpointSmall.png", "Zenranix.Modeler.Theming.Icons.Dark.BreakpointSmall.png");

        /// <summary>
        /// The compiler does not check these string literals against anything, so a misspelled icon
        /// name still builds. Renaming the property leaves both literals as they were, so the
        /// property name and its two strings have to be edited together to keep the pattern.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Bug => GetImage("Zenranix.Modeler.Theming.Icons.Bug.png", "Zenranix.Modeler.Theming.Icons.Dark.Bug.png");

        /// <summary>
        /// The =&gt; form makes a get-only property with no backing field, so two reads of
        /// BuildingBlock make two GetImage calls. Any reuse of an image that was already loaded is
        /// up to GetImage, not this getter.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image BuildingBlock => GetImage("Zenranix.Modeler.Theming.Icons.BuildingBlock.png", "Zenranix.Modeler.Theming.Icons.Dark.BuildingBlock.png");

        /// <summary>
        /// BuildingBlockFallback is a separate icon with its own pair of names. Nothing in this
        /// getter turns to BuildingBlock when this image comes back null; a caller that wants that
        /// behaviour has to check for null itself.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image BuildingBlockFallback => GetImage("Zenranix.Modeler.Theming.Icons.BuildingBlockFallback.png", "Zenranix.Modeler.Theming.Icons.Dark.BuildingBlockFallback.png");

        /// <summary>
        /// BulletBlue, BulletOrange and BulletRed each name their own image, with the colour
        /// written into the resource name. Adding another colour means adding another property with
        /// its own two literals.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image BulletBlue => GetImage("Zenranix.Modeler.Theming.Icons.BulletBlue.png", "Zenranix.Modeler.Theming.Icons.Dark.BulletBlue.png");

        [CanBeNull]
        public static Eto.Drawing.Image BulletOrange => GetImage("Zenranix.Modeler.Theming.Icons.BulletOrange.png", "Zenranix.Modeler.Theming.Icons.Dark.BulletOrange.png");

        [CanBeNull]
        public static Eto.Drawing.Image BulletRed => GetImage("Zenranix.Modeler.Theming.Icons.BulletRed.png", "Zenranix.Modeler.Theming.Icons.Dark.BulletRed.png");

        /// <summary>
        /// The entries are in case-insensitive alphabetical order, and a shorter name comes before
        /// any longer name that starts with it. So Button comes first, then the Button entries that
        /// extend it, from ButtonCallMicroflow to ButtonSynchronizeChanges. A new icon belongs at
        /// its place in that order.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Button => GetImage("Zenranix.Modeler.Theming.Icons.Button.png", "Zenranix.Modeler.Theming.Icons.Dark.Button.png");

        /// <summary>
        /// For ButtonCallMicroflow, both literals share the tail ButtonCallMicroflow.png. Only the
        /// segment before that tail differs, Icons. in the first and Icons.Dark. in the second. The
        /// same holds for every entry.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image ButtonCallMicroflow => GetImage("Zenranix.Modeler.Theming.Icons.ButtonCallMicroflow.png", "Zenranix.Modeler.Theming.Icons.Dark.ButtonCallMicroflow.png");

        [CanBeNull]
        public static Eto.Drawing.Image ButtonCancelChanges => GetImage("Zenranix.Modeler.Theming.Icons.ButtonCancelChanges.png", "Zenranix.Modeler.Theming.Icons.Dark.ButtonCancelChanges.png");

        [CanBeNull]
        public static Eto.Drawing.Image ButtonClosePage => GetImage("Zenranix.Modeler.Theming.Icons.ButtonClosePage.png", "Zenranix.Modeler.Theming.Icons.Dark.ButtonClosePage.png");

        [CanBeNull]
        public static Eto.Drawing.Image ButtonCreateObject => GetImage("Zenranix.Modeler.Theming.Icons.ButtonCreateObject.png", "Zenranix.Modeler.Theming.Icons.Dark.ButtonCreateObject.png");

        [CanBeNull]
        public static Eto.Drawing.Image ButtonDelete => GetImage("Zenranix.Modeler.Theming.Icons.ButtonDelete.png", "Zenranix.Modeler.Theming.Icons.Dark.ButtonDelete.png");

        [CanBeNull]
        public static Eto.Drawing.Image ButtonLink => GetImage("Zenranix.Modeler.Theming.Icons.ButtonLink.png", "Zenranix.Modeler.Theming.Icons.Dark.ButtonLink.png");

        [CanBeNull]
        public static Eto.Drawing.Image ButtonNanoflow => GetImage("Zenranix.Modeler.Theming.Icons.ButtonNanoflow.png", "Zenranix.Modeler.Theming.Icons.Dark.ButtonNanoflow.png");

        [CanBeNull]
        public static Eto.Drawing.Image ButtonSaveChanges => GetImage("Zenranix.Modeler.Theming.Icons.ButtonSaveChanges.png", "Zenranix.Modeler.Theming.Icons.Dark.ButtonSaveChanges.png");

        [CanBeNull]
        public static Eto.Drawing.Image ButtonShowPage => GetImage("Zenranix.Modeler.Theming.Icons.ButtonShowPage.png", "Zenranix.Modeler.Theming.Icons.Dark.ButtonShowPage.png");

        [CanBeNull]
        public static Eto.Drawing.Image ButtonSynchronizeChanges => GetImage("Zenranix.Modeler.Theming.Icons.ButtonSynchronizeChanges.png", "Zenranix.Modeler.Theming.Icons.Dark.ButtonSynchronizeChanges.png");

        /// <summary>
        /// Buzz comes after all the Button entries because the names first differ at their fourth
        /// letter, and t sorts before z.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Buzz => GetImage("Zenranix.Modeler.Theming.Icons.Buzz.png", "Zenranix.Modeler.Theming.Icons.Dark.Buzz.png");

        /// <summary>
        /// CallRestService and ConsumedRestService further down are different properties with
        /// different resource names. Changing one leaves the other as it is.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image CallRestService => GetImage("Zenranix.Modeler.Theming.Icons.CallRestService.png", "Zenranix.Modeler.Theming.Icons.Dark.CallRestService.png");

        [CanBeNull]
        public static Eto.Drawing.Image CallWorkflowButton => GetImage("Zenranix.Modeler.Theming.Icons.CallWorkflowButton.png", "Zenranix.Modeler.Theming.Icons.Dark.CallWorkflowButton.png");

        /// <summary>
        /// CanvasCallWorkflow comes after CallWorkflowButton because call sorts before canv, with l
        /// before n. It is not part of the CanvasWorkflow run that follows, whose names continue
        /// with the word Workflow.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image CanvasCallWorkflow => GetImage("Zenranix.Modeler.Theming.Icons.CanvasCallWorkflow.png", "Zenranix.Modeler.Theming.Icons.Dark.CanvasCallWorkflow.png");

        /// <summary>
        /// The nine CanvasWorkflow entries, from CanvasWorkflowAnnotation to
        /// CanvasWorkflowWaitForNotification, differ only in their final word. They are ordered by
        /// that word alone.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image CanvasWorkflowAnnotation => GetImage("Zenranix.Modeler.Theming.Icons.CanvasWorkflowAnnotation.png", "Zenranix.Modeler.Theming.Icons.Dark.CanvasWorkflowAnnotation.png");

        [CanBeNull]
        public static Eto.Drawing.Image CanvasWorkflowCallMicroflow => GetImage("Zenranix.Modeler.Theming.Icons.CanvasWorkflowCallMicroflow.png", "Zenranix.Modeler.Theming.Icons.Dark.CanvasWorkflowCallMicroflow.png");

        [CanBeNull]
        public static Eto.Drawing.Image CanvasWorkflowDecision => GetImage("Zenranix.Modeler.Theming.Icons.CanvasWorkflowDecision.png", "Zenranix.Modeler.Theming.Icons.Dark.CanvasWorkflowDecision.png");

        [CanBeNull]
        public static Eto.Drawing.Image CanvasWorkflowJump => GetImage("Zenranix.Modeler.Theming.Icons.CanvasWorkflowJump.png", "Zenranix.Modeler.Theming.Icons.Dark.CanvasWorkflowJump.png");

        [CanBeNull]
        public static Eto.Drawing.Image CanvasWorkflowMultiUserTask => GetImage("Zenranix.Modeler.Theming.Icons.CanvasWorkflowMultiUserTask.png", "Zenranix.Modeler.Theming.Icons.Dark.CanvasWorkflowMultiUserTask.png");

        [CanBeNull]
        public static Eto.Drawing.Image CanvasWorkflowParallelSplit => GetImage("Zenranix.Modeler.Theming.Icons.CanvasWorkflowParallelSplit.png", "Zenranix.Modeler.Theming.Icons.Dark.CanvasWorkflowParallelSplit.png");

        [CanBeNull]
        public static Eto.Drawing.Image CanvasWorkflowTimer => GetImage("Zenranix.Modeler.Theming.Icons.CanvasWorkflowTimer.png", "Zenranix.Modeler.Theming.Icons.Dark.CanvasWorkflowTimer.png");

        /// <summary>
        /// CanvasWorkflowUserTask sits after CanvasWorkflowTimer and not beside
        /// CanvasWorkflowMultiUserTask, because the order goes by spelling and does not group
        /// related names.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image CanvasWorkflowUserTask => GetImage("Zenranix.Modeler.Theming.Icons.CanvasWorkflowUserTask.png", "Zenranix.Modeler.Theming.Icons.Dark.CanvasWorkflowUserTask.png");

        [CanBeNull]
        public static Eto.Drawing.Image CanvasWorkflowWaitForNotification => GetImage("Zenranix.Modeler.Theming.Icons.CanvasWorkflowWaitForNotification.png", "Zenranix.Modeler.Theming.Icons.Dark.CanvasWorkflowWaitForNotification.png");

        [CanBeNull]
        public static Eto.Drawing.Image Cart => GetImage("Zenranix.Modeler.Theming.Icons.Cart.png", "Zenranix.Modeler.Theming.Icons.Dark.Cart.png");

        [CanBeNull]
        public static Eto.Drawing.Image Cause => GetImage("Zenranix.Modeler.Theming.Icons.Cause.png", "Zenranix.Modeler.Theming.Icons.Dark.Cause.png");

        [CanBeNull]
        public static Eto.Drawing.Image ChangeOverlay => GetImage("Zenranix.Modeler.Theming.Icons.ChangeOverlay.png", "Zenranix.Modeler.Theming.Icons.Dark.ChangeOverlay.png");

        [CanBeNull]
        public static Eto.Drawing.Image Check => GetImage("Zenranix.Modeler.Theming.Icons.Check.png", "Zenranix.Modeler.Theming.Icons.Dark.Check.png");

        [CanBeNull]
        public static Eto.Drawing.Image CheckAll => GetImage("Zenranix.Modeler.Theming.Icons.CheckAll.png", "Zenranix.Modeler.Theming.Icons.Dark.CheckAll.png");

        /// <summary>
        /// The literals keep the property's exact casing: CheckBox with a capital B here, but
        /// CheckCheckbox below with a lowercase b. Copying a name from one to the other changes the
        /// string passed to GetImage.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image CheckBox => GetImage("Zenranix.Modeler.Theming.Icons.CheckBox.png", "Zenranix.Modeler.Theming.Icons.Dark.CheckBox.png");

        [CanBeNull]
        public static Eto.Drawing.Image CheckBoxEmpty => GetImage("Zenranix.Modeler.Theming.Icons.CheckBoxEmpty.png", "Zenranix.Modeler.Theming.Icons.Dark.CheckBoxEmpty.png");

        [CanBeNull]
        public static Eto.Drawing.Image CheckBoxUnknown => GetImage("Zenranix.Modeler.Theming.Icons.CheckBoxUnknown.png", "Zenranix.Modeler.Theming.Icons.Dark.CheckBoxUnknown.png");

        /// <summary>
        /// CheckCheckbox comes after CheckBoxUnknown because the order ignores case: checkbox sorts
        /// before checkc, with b before c.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image CheckCheckbox => GetImage("Zenranix.Modeler.Theming.Icons.CheckCheckbox.png", "Zenranix.Modeler.Theming.Icons.Dark.CheckCheckbox.png");

        [CanBeNull]
        public static Eto.Drawing.Image Checkmark => GetImage("Zenranix.Modeler.Theming.Icons.Checkmark.png", "Zenranix.Modeler.Theming.Icons.Dark.Checkmark.png");

        [CanBeNull]
        public static Eto.Drawing.Image CheckmarkFill => GetImage("Zenranix.Modeler.Theming.Icons.CheckmarkFill.png", "Zenranix.Modeler.Theming.Icons.Dark.CheckmarkFill.png");

        /// <summary>
        /// CheckMedium follows CheckmarkFill because case is ignored. Comparing checkma with
        /// checkme, a comes before e, even though an ordinal comparison would place the capital M
        /// first.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image CheckMedium => GetImage("Zenranix.Modeler.Theming.Icons.CheckMedium.png", "Zenranix.Modeler.Theming.Icons.Dark.CheckMedium.png");

        [CanBeNull]
        public static Eto.Drawing.Image CheckOpenSmall => GetImage("Zenranix.Modeler.Theming.Icons.CheckOpenSmall.png", "Zenranix.Modeler.Theming.Icons.Dark.CheckOpenSmall.png");

        [CanBeNull]
        public static Eto.Drawing.Image CheckSmall => GetImage("Zenranix.Modeler.Theming.Icons.CheckSmall.png", "Zenranix.Modeler.Theming.Icons.Dark.CheckSmall.png");

        /// <summary>
        /// ChevronDown and ChevronRight each name their own images. Neither getter derives one
        /// direction from the other.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image ChevronDown => GetImage("Zenranix.Modeler.Theming.Icons.ChevronDown.png", "Zenranix.Modeler.Theming.Icons.Dark.ChevronDown.png");

        [CanBeNull]
        public static Eto.Drawing.Image ChevronRight => GetImage("Zenranix.Modeler.Theming.Icons.ChevronRight.png", "Zenranix.Modeler.Theming.Icons.Dark.ChevronRight.png");

        [CanBeNull]
        public static Eto.Drawing.Image Clear => GetImage("Zenranix.Modeler.Theming.Icons.Clear.png", "Zenranix.Modeler.Theming.Icons.Dark.Clear.png");

        [CanBeNull]
        public static Eto.Drawing.Image Close => GetImage("Zenranix.Modeler.Theming.Icons.Close.png", "Zenranix.Modeler.Theming.Icons.Dark.Close.png");

        [CanBeNull]
        public static Eto.Drawing.Image CloseFormAction => GetImage("Zenranix.Modeler.Theming.Icons.CloseFormAction.png", "Zenranix.Modeler.Theming.Icons.Dark.CloseFormAction.png");

        [CanBeNull]
        public static Eto.Drawing.Image CloseSelected => GetImage("Zenranix.Modeler.Theming.Icons.CloseSelected.png", "Zenranix.Modeler.Theming.Icons.Dark.CloseSelected.png");

        [CanBeNull]
        public static Eto.Drawing.Image CloudRunSolid => GetImage("Zenranix.Modeler.Theming.Icons.CloudRunSolid.png", "Zenranix.Modeler.Theming.Icons.Dark.CloudRunSolid.png");

        /// <summary>
        /// Collapse and CollapseAll are two independent entries. The shorter name comes first, as
        /// with Button and Check.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Collapse => GetImage("Zenranix.Modeler.Theming.Icons.Collapse.png", "Zenranix.Modeler.Theming.Icons.Dark.Collapse.png");

        [CanBeNull]
        public static Eto.Drawing.Image CollapseAll => GetImage("Zenranix.Modeler.Theming.Icons.CollapseAll.png", "Zenranix.Modeler.Theming.Icons.Dark.CollapseAll.png");

        [CanBeNull]
        public static Eto.Drawing.Image ColorPicker => GetImage("Zenranix.Modeler.Theming.Icons.ColorPicker.png", "Zenranix.Modeler.Theming.Icons.Dark.ColorPicker.png");

        [CanBeNull]
        public static Eto.Drawing.Image Column => GetImage("Zenranix.Modeler.Theming.Icons.Column.png", "Zenranix.Modeler.Theming.Icons.Dark.Column.png");

        [CanBeNull]
        public static Eto.Drawing.Image Columns => GetImage("Zenranix.Modeler.Theming.Icons.Columns.png", "Zenranix.Modeler.Theming.Icons.Dark.Columns.png");

        [CanBeNull]
        public static Eto.Drawing.Image CompleteUserTaskButton => GetImage("Zenranix.Modeler.Theming.Icons.CompleteUserTaskButton.png", "Zenranix.Modeler.Theming.Icons.Dark.CompleteUserTaskButton.png");

        [CanBeNull]
        public static Eto.Drawing.Image ConditionalFormatting => GetImage("Zenranix.Modeler.Theming.Icons.ConditionalFormatting.png", "Zenranix.Modeler.Theming.Icons.Dark.ConditionalFormatting.png");

        [CanBeNull]
        public static Eto.Drawing.Image ConditionalVisibility => GetImage("Zenranix.Modeler.Theming.Icons.ConditionalVisibility.png", "Zenranix.Modeler.Theming.Icons.Dark.ConditionalVisibility.png");

        [CanBeNull]
        public static Eto.Drawing.Image ConflictedLarge => GetImage("Zenranix.Modeler.Theming.Icons.ConflictedLarge.png", "Zenranix.Modeler.Theming.Icons.Dark.ConflictedLarge.png");

        [CanBeNull]
        public static Eto.Drawing.Image ConflictedSmall => GetImage("Zenranix.Modeler.Theming.Icons.ConflictedSmall.png", "Zenranix.Modeler.Theming.Icons.Dark.ConflictedSmall.png");

        /// <summary>
        /// ConflictOverlay comes after ConflictedLarge and ConflictedSmall because conflicte sorts
        /// before conflicto, with e before o.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image ConflictOverlay => GetImage("Zenranix.Modeler.Theming.Icons.ConflictOverlay.png", "Zenranix.Modeler.Theming.Icons.Dark.ConflictOverlay.png");

        [CanBeNull]
        public static Eto.Drawing.Image Connect => GetImage("Zenranix.Modeler.Theming.Icons.Connect.png", "Zenranix.Modeler.Theming.Icons.Dark.Connect.png");

        [CanBeNull]
        public static Eto.Drawing.Image Connector => GetImage("Zenranix.Modeler.Theming.Icons.Connector.png", "Zenranix.Modeler.Theming.Icons.Dark.Connector.png");

        [CanBeNull]
        public static Eto.Drawing.Image ConnectorKit => GetImage("Zenranix.Modeler.Theming.Icons.ConnectorKit.png", "Zenranix.Modeler.Theming.Icons.Dark.ConnectorKit.png");

        [CanBeNull]
        public static Eto.Drawing.Image ConnectorType => GetImage("Zenranix.Modeler.Theming.Icons.ConnectorType.png", "Zenranix.Modeler.Theming.Icons.Dark.ConnectorType.png");

        [CanBeNull]
        public static Eto.Drawing.Image Constant => GetImage("Zenranix.Modeler.Theming.Icons.Constant.png", "Zenranix.Modeler.Theming.Icons.Dark.Constant.png");

        /// <summary>
        /// The four Consumed entries run ExternalDatabase, ODataService, RestService and
        /// WebService, in alphabetical order of the word after Consumed.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image ConsumedExternalDatabase => GetImage("Zenranix.Modeler.Theming.Icons.ConsumedExternalDatabase.png", "Zenranix.Modeler.Theming.Icons.Dark.ConsumedExternalDatabase.png");

        [CanBeNull]
        public static Eto.Drawing.Image ConsumedODataService => GetImage("Zenranix.Modeler.Theming.Icons.ConsumedODataService.png", "Zenranix.Modeler.Theming.Icons.Dark.ConsumedODataService.png");

        [CanBeNull]
        public static Eto.Drawing.Image ConsumedRestService => GetImage("Zenranix.Modeler.Theming.Icons.ConsumedRestService.png", "Zenranix.Modeler.Theming.Icons.Dark.ConsumedRestService.png");

        [CanBeNull]
        public static Eto.Drawing.Image ConsumedWebService => GetImage("Zenranix.Modeler.Theming.Icons.ConsumedWebService.png", "Zenranix.Modeler.Theming.Icons.Dark.ConsumedWebService.png");

        [CanBeNull]
        public static Eto.Drawing.Image Copy => GetImage("Zenranix.Modeler.Theming.Icons.Copy.png", "Zenranix.Modeler.Theming.Icons.Dark.Copy.png");

        [CanBeNull]
        public static Eto.Drawing.Image CopyStyling => GetImage("Zenranix.Modeler.Theming.Icons.CopyStyling.png", "Zenranix.Modeler.Theming.Icons.Dark.CopyStyling.png");

        [CanBeNull]
        public static Eto.Drawing.Image CreateRight => GetImage("Zenranix.Modeler.Theming.Icons.CreateRight.png", "Zenranix.Modeler.Theming.Icons.Dark.CreateRight.png");

        /// <summary>
        /// CriticalOrange is its own resource pair, not a recoloured Critical. A null result from
        /// one getter says nothing about the other.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Critical => GetImage("Zenranix.Modeler.Theming.Icons.Critical.png", "Zenranix.Modeler.Theming.Icons.Dark.Critical.png");

        [CanBeNull]
        public static Eto.Drawing.Image CriticalOrange => GetImage("Zenranix.Modeler.Theming.Icons.CriticalOrange.png", "Zenranix.Modeler.Theming.Icons.Dark.CriticalOrange.png");

        [CanBeNull]
        public static Eto.Drawing.Image CrossAssociations => GetImage("Zenranix.Modeler.Theming.Icons.CrossAssociations.png", "Zenranix.Modeler.Theming.Icons.Dark.CrossAssociations.png");

        [CanBeNull]
        public static Eto.Drawing.Image Cursor => GetImage("Zenranix.Modeler.Theming.Icons.Cursor.png", "Zenranix.Modeler.Theming.Icons.Dark.Cursor.png");

        /// <summary>
        /// CustomerKnowledgeBase comes before CustomWidgetContainer because custome sorts before
        /// customw, with e before w, whatever the capitals.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image CustomerKnowledgeBase => GetImage("Zenranix.Modeler.Theming.Icons.CustomerKnowledgeBase.png", "Zenranix.Modeler.Theming.Icons.Dark.CustomerKnowledgeBase.png");

        [CanBeNull]
        public static Eto.Drawing.Image CustomWidgetContainer => GetImage("Zenranix.Modeler.Theming.Icons.CustomWidgetContainer.png", "Zenranix.Modeler.Theming.Icons.Dark.CustomWidgetContainer.png");

        [CanBeNull]
        public static Eto.Drawing.Image CustomWidgetObject => GetImage("Zenranix.Modeler.Theming.Icons.CustomWidgetObject.png", "Zenranix.Modeler.Theming.Icons.Dark.CustomWidgetObject.png");

        [CanBeNull]
        public static Eto.Drawing.Image Cut => GetImage("Zenranix.Modeler.Theming.Icons.Cut.png", "Zenranix.Modeler.Theming.Icons.Dark.Cut.png");

        /// <summary>
        /// The five Database entries run from Database through DatabaseSync. Then DataGrid follows,
        /// since databa sorts before datag, with b before g.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Database => GetImage("Zenranix.Modeler.Theming.Icons.Database.png", "Zenranix.Modeler.Theming.Icons.Dark.Database.png");

        [CanBeNull]
        public static Eto.Drawing.Image DatabaseCheck => GetImage("Zenranix.Modeler.Theming.Icons.DatabaseCheck.png", "Zenranix.Modeler.Theming.Icons.Dark.DatabaseCheck.png");

        [CanBeNull]
        public static Eto.Drawing.Image DatabaseQuery => GetImage("Zenranix.Modeler.Theming.Icons.DatabaseQuery.png", "Zenranix.Modeler.Theming.Icons.Dark.DatabaseQuery.png");

        [CanBeNull]
        public static Eto.Drawing.Image DatabaseStart => GetImage("Zenranix.Modeler.Theming.Icons.DatabaseStart.png", "Zenranix.Modeler.Theming.Icons.Dark.DatabaseStart.png");

        [CanBeNull]
        public static Eto.Drawing.Image DatabaseSync => GetImage("Zenranix.Modeler.Theming.Icons.DatabaseSync.png", "Zenranix.Modeler.Theming.Icons.Dark.DatabaseSync.png");

        [CanBeNull]
        public static Eto.Drawing.Image DataGrid => GetImage("Zenranix.Modeler.Theming.Icons.DataGrid.png", "Zenranix.Modeler.Theming.Icons.Dark.DataGrid.png");

        [CanBeNull]
        public static Eto.Drawing.Image DataView => GetImage("Zenranix.Modeler.Theming.Icons.DataView.png", "Zenranix.Modeler.Theming.Icons.Dark.DataView.png");

        [CanBeNull]
        public static Eto.Drawing.Image DataViewListen => GetImage("Zenranix.Modeler.Theming.Icons.DataViewListen.png", "Zenranix.Modeler.Theming.Icons.Dark.DataViewListen.png");

        [CanBeNull]
        public static Eto.Drawing.Image DataViewListenTarget => GetImage("Zenranix.Modeler.Theming.Icons.DataViewListenTarget.png", "Zenranix.Modeler.Theming.Icons.Dark.DataViewListenTarget.png");

        /// <summary>
        /// DataViewNoListen comes last of the DataView entries because l sorts before n. DatePicker
        /// then follows, since datav sorts before datep, with a before e.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image DataViewNoListen => GetImage("Zenranix.Modeler.Theming.Icons.DataViewNoListen.png", "Zenranix.Modeler.Theming.Icons.Dark.DataViewNoListen.png");

        [CanBeNull]
        public static Eto.Drawing.Image DatePicker => GetImage("Zenranix.Modeler.Theming.Icons.DatePicker.png", "Zenranix.Modeler.Theming.Icons.Dark.DatePicker.png");

        /// <summary>
        /// The three Debugger entries run Attribute, Continue, ContinueAll. As with Collapse and
        /// CollapseAll, ContinueAll comes right after the shorter Continue.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image DebuggerAttribute => GetImage("Zenranix.Modeler.Theming.Icons.DebuggerAttribute.png", "Zenranix.Modeler.Theming.Icons.Dark.DebuggerAttribute.png");

        [CanBeNull]
        public static Eto.Drawing.Image DebuggerContinue => GetImage("Zenranix.Modeler.Theming.Icons.DebuggerContinue.png", "Zenranix.Modeler.Theming.Icons.Dark.DebuggerContinue.png");

        [CanBeNull]
        public static Eto.Drawing.Image DebuggerContinueAll => GetImage("Zenranix.Modeler.Theming.Icons.DebuggerContinueAll.png", "Zenranix.Modeler.Theming.Icons.Dark.DebuggerContinueAll.png");

        [CanBeNull]
        public static Eto.Drawing.Image Decision => GetImage("Zenranix.Modeler.Theming.Icons.Decision.png", "Zenranix.Modeler.Theming.Icons.Dark.Decision.png");

        [CanBeNull]
        public static Eto.Drawing.Image DecisionMerge => GetImage("Zenranix.Modeler.Theming.Icons.DecisionMerge.png", "Zenranix.Modeler.Theming.Icons.Dark.DecisionMerge.png");

        [CanBeNull]
        public static Eto.Drawing.Image DecisionObjectType => GetImage("Zenranix.Modeler.Theming.Icons.DecisionObjectType.png", "Zenranix.Modeler.Theming.Icons.Dark.DecisionObjectType.png");

        [CanBeNull]
        public static Eto.Drawing.Image DefaultAppIcon => GetImage("Zenranix.Modeler.Theming.Icons.DefaultAppIcon.png", "Zenranix.Modeler.Theming.Icons.Dark.DefaultAppIcon.png");

        [CanBeNull]
        public static Eto.Drawing.Image DefaultUserAvatar => GetImage("Zenranix.Modeler.Theming.Icons.DefaultUserAvatar.png", "Zenranix.Modeler.Theming.Icons.Dark.DefaultUserAvatar.png");

        [CanBeNull]
        public static Eto.Drawing.Image Delete => GetImage("Zenranix.Modeler.Theming.Icons.Delete.png", "Zenranix.Modeler.Theming.Icons.Dark.Delete.png");

        /// <summary>
        /// DeletedSmall comes before DeleteRed because deleted sorts before deleter, with d before
        /// r. DeleteRed then comes before DeleteRight, since e sorts before i.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image DeletedSmall => GetImage("Zenranix.Modeler.Theming.Icons.DeletedSmall.png", "Zenranix.Modeler.Theming.Icons.Dark.DeletedSmall.png");

        [CanBeNull]
        public static Eto.Drawing.Image DeleteRed => GetImage("Zenranix.Modeler.Theming.Icons.DeleteRed.png", "Zenranix.Modeler.Theming.Icons.Dark.DeleteRed.png");

        /// <summary>
        /// DeleteRight is the last entry in the alphabetical run. A new icon that sorts after it
        /// goes below this line, with the same two-literal pattern and the [CanBeNull] marking.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image DeleteRight => GetImage("Zenranix.Modeler.Theming.Icons.DeleteRight.png", "Zenranix.Modeler.Theming.Icons.Dark.DeleteRight.png");

    }
}
