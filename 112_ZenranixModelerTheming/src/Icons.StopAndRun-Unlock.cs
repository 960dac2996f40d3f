/*
 * Gives static access to families of icon images. Most families expose six properties (_Raw,
 * plain, _Unscaled, _Half, _OneAndAHalf, _Double), and each one returns the Value of the lazy_
 * field with the same name and suffix. Most families also have a WithSize method that uses a
 * switch to turn an IconSize into one of five of those properties, so a size chosen at run time
 * can pick the image without the caller branching. No selector ever returns a _Raw image, and any
 * IconSize outside the five handled cases throws NotSupportedException. Throbber_Gif is a single
 * image with no variants, and the Unlock set is reached only through its properties.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Zenranix.Modeler.Theming
{
	public partial class Icons
	{
	    /// <summary>
	    /// Each StopAndRun getter is a single expression that hands back the Value of its matching
	    /// lazy_ field; whatever work producing the image takes happens behind that field, not in
	    /// the getter. No IconSize case points at the _Raw property, so code that needs it must
	    /// read StopAndRun_Raw by name.
	    /// </summary>
	    public static System.Drawing.Image StopAndRun_Raw { get { return lazy_StopAndRun_Raw.Value; } }
        /// <summary>
        /// The bare StopAndRun name, without a suffix, is what IconSize.Normal resolves to in
        /// StopAndRunWithSize below.
        /// </summary>
        public static System.Drawing.Image StopAndRun { get { return lazy_StopAndRun.Value; } }
        /// <summary>
        /// IconSize.NormalUnscaled reaches this property as a case separate from Normal, so the two
        /// sizes can return different images even though both are called normal.
        /// </summary>
        public static System.Drawing.Image StopAndRun_Unscaled { get { return lazy_StopAndRun_Unscaled.Value; } }
        public static System.Drawing.Image StopAndRun_Half { get { return lazy_StopAndRun_Half.Value; } }
        public static System.Drawing.Image StopAndRun_OneAndAHalf { get { return lazy_StopAndRun_OneAndAHalf.Value; } }
        public static System.Drawing.Image StopAndRun_Double { get { return lazy_StopAndRun_Double.Value; } }

        /// <summary>
        /// Maps an IconSize onto one of the five sized StopAndRun properties. Example:
        /// StopAndRunWithSize(IconSize.OneAndAHalf) matches the fourth case and returns
        /// StopAndRun_OneAndAHalf, which returns lazy_StopAndRun_OneAndAHalf.Value; no other lazy_
        /// field is read on that call.
        /// </summary>
        public static System.Drawing.Image StopAndRunWithSize(IconSize iconSize)
        {
            // No case falls through and none falls back to another size: each handled case returns
            // at once, and every other value ends in the throw.
            switch (iconSize)
            {
                case IconSize.Half: return StopAndRun_Half;
                case IconSize.Normal: return StopAndRun;
                case IconSize.NormalUnscaled: return StopAndRun_Unscaled;
                case IconSize.OneAndAHalf: return StopAndRun_OneAndAHalf;
                case IconSize.Double: return StopAndRun_Double;
                // Reached for any value that is not one of the five named members, including an
                // integer cast to IconSize. A number that matches no member is formatted as
                // digits, so a cast 99 would give the message "StopAndRunWithSize does not support
                // size 99". The message string is built only on this failure path.
                default: throw new System.NotSupportedException(string.Format("StopAndRunWithSize does not support size {0}", iconSize));
            }
        }

	    /// <summary>
	    /// StopAndRunSolid is its own six-image set backed by its own lazy_ fields, so reading a
	    /// StopAndRun property never touches a StopAndRunSolid field, and the reverse holds too.
	    /// </summary>
	    public static System.Drawing.Image StopAndRunSolid_Raw { get { return lazy_StopAndRunSolid_Raw.Value; } }
        public static System.Drawing.Image StopAndRunSolid { get { return lazy_StopAndRunSolid.Value; } }
        public static System.Drawing.Image StopAndRunSolid_Unscaled { get { return lazy_StopAndRunSolid_Unscaled.Value; } }
        public static System.Drawing.Image StopAndRunSolid_Half { get { return lazy_StopAndRunSolid_Half.Value; } }
        public static System.Drawing.Image StopAndRunSolid_OneAndAHalf { get { return lazy_StopAndRunSolid_OneAndAHalf.Value; } }
        public static System.Drawing.Image StopAndRunSolid_Double { get { return lazy_StopAndRunSolid_Double.Value; } }

        /// <summary>
        /// Uses the same five-way mapping as StopAndRunWithSize but points at the Solid properties.
        /// For example, IconSize.Half yields StopAndRunSolid_Half and IconSize.Double yields
        /// StopAndRunSolid_Double.
        /// </summary>
        public static System.Drawing.Image StopAndRunSolidWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return StopAndRunSolid_Half;
                case IconSize.Normal: return StopAndRunSolid;
                case IconSize.NormalUnscaled: return StopAndRunSolid_Unscaled;
                case IconSize.OneAndAHalf: return StopAndRunSolid_OneAndAHalf;
                case IconSize.Double: return StopAndRunSolid_Double;
                // The message names StopAndRunSolidWithSize itself, not a shared helper, so a log
                // line or exception text shows which selector received the unsupported size.
                default: throw new System.NotSupportedException(string.Format("StopAndRunSolidWithSize does not support size {0}", iconSize));
            }
        }

	    /// <summary>
	    /// Follows the same suffix rule: property StopRunning_X returns lazy_StopRunning_X.Value,
	    /// and the bare StopRunning returns lazy_StopRunning.Value.
	    /// </summary>
	    public static System.Drawing.Image StopRunning_Raw { get { return lazy_StopRunning_Raw.Value; } }
        public static System.Drawing.Image StopRunning { get { return lazy_StopRunning.Value; } }
        public static System.Drawing.Image StopRunning_Unscaled { get { return lazy_StopRunning_Unscaled.Value; } }
        public static System.Drawing.Image StopRunning_Half { get { return lazy_StopRunning_Half.Value; } }
        public static System.Drawing.Image StopRunning_OneAndAHalf { get { return lazy_StopRunning_OneAndAHalf.Value; } }
        public static System.Drawing.Image StopRunning_Double { get { return lazy_StopRunning_Double.Value; } }

        /// <summary>
        /// For IconSize.Normal the case simply returns the StopRunning property, so a caller that
        /// passes Normal gets exactly what reading StopRunning directly would give.
        /// </summary>
        public static System.Drawing.Image StopRunningWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return StopRunning_Half;
                case IconSize.Normal: return StopRunning;
                case IconSize.NormalUnscaled: return StopRunning_Unscaled;
                case IconSize.OneAndAHalf: return StopRunning_OneAndAHalf;
                case IconSize.Double: return StopRunning_Double;
                default: throw new System.NotSupportedException(string.Format("StopRunningWithSize does not support size {0}", iconSize));
            }
        }

	    /// <summary>
	    /// StopSolid is a separate set from StopAndRunSolid; only the name prefix differs, and the
	    /// two share no lazy_ field.
	    /// </summary>
	    public static System.Drawing.Image StopSolid_Raw { get { return lazy_StopSolid_Raw.Value; } }
        public static System.Drawing.Image StopSolid { get { return lazy_StopSolid.Value; } }
        public static System.Drawing.Image StopSolid_Unscaled { get { return lazy_StopSolid_Unscaled.Value; } }
        public static System.Drawing.Image StopSolid_Half { get { return lazy_StopSolid_Half.Value; } }
        public static System.Drawing.Image StopSolid_OneAndAHalf { get { return lazy_StopSolid_OneAndAHalf.Value; } }
        public static System.Drawing.Image StopSolid_Double { get { return lazy_StopSolid_Double.Value; } }

        /// <summary>
        /// If a new member is added to IconSize, this selector and every other one in the class
        /// need their own case and a matching property. Until then the new size lands in the
        /// default branch and throws instead of returning an image.
        /// </summary>
        public static System.Drawing.Image StopSolidWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return StopSolid_Half;
                case IconSize.Normal: return StopSolid;
                case IconSize.NormalUnscaled: return StopSolid_Unscaled;
                case IconSize.OneAndAHalf: return StopSolid_OneAndAHalf;
                case IconSize.Double: return StopSolid_Double;
                default: throw new System.NotSupportedException(string.Format("StopSolidWithSize does not support size {0}", iconSize));
            }
        }

	    /// <summary>
	    /// Styling has the same six getters; like every set here, its _Raw image is reachable only
	    /// by reading Styling_Raw directly.
	    /// </summary>
	    public static System.Drawing.Image Styling_Raw { get { return lazy_Styling_Raw.Value; } }
        public static System.Drawing.Image Styling { get { return lazy_Styling.Value; } }
        public static System.Drawing.Image Styling_Unscaled { get { return lazy_Styling_Unscaled.Value; } }
        public static System.Drawing.Image Styling_Half { get { return lazy_Styling_Half.Value; } }
        public static System.Drawing.Image Styling_OneAndAHalf { get { return lazy_Styling_OneAndAHalf.Value; } }
        public static System.Drawing.Image Styling_Double { get { return lazy_Styling_Double.Value; } }

        /// <summary>
        /// The case order (Half, Normal, NormalUnscaled, OneAndAHalf, Double) does not change the
        /// result, because a switch on an enum matches by value. The fixed order only keeps the
        /// selectors easy to compare line by line.
        /// </summary>
        public static System.Drawing.Image StylingWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return Styling_Half;
                case IconSize.Normal: return Styling;
                case IconSize.NormalUnscaled: return Styling_Unscaled;
                case IconSize.OneAndAHalf: return Styling_OneAndAHalf;
                case IconSize.Double: return Styling_Double;
                default: throw new System.NotSupportedException(string.Format("StylingWithSize does not support size {0}", iconSize));
            }
        }

	    /// <summary>
	    /// A property may be named Switch because C# keywords are lowercase. Inside Icons, an
	    /// unqualified Switch means this image property.
	    /// </summary>
	    public static System.Drawing.Image Switch_Raw { get { return lazy_Switch_Raw.Value; } }
        public static System.Drawing.Image Switch { get { return lazy_Switch.Value; } }
        public static System.Drawing.Image Switch_Unscaled { get { return lazy_Switch_Unscaled.Value; } }
        public static System.Drawing.Image Switch_Half { get { return lazy_Switch_Half.Value; } }
        public static System.Drawing.Image Switch_OneAndAHalf { get { return lazy_Switch_OneAndAHalf.Value; } }
        public static System.Drawing.Image Switch_Double { get { return lazy_Switch_Double.Value; } }

        /// <summary>
        /// Inside this method the keyword and the property sit side by side: the statement below is
        /// the switch keyword, while the Normal case returns the Switch property.
        /// </summary>
        public static System.Drawing.Image SwitchWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return Switch_Half;
                case IconSize.Normal: return Switch;
                case IconSize.NormalUnscaled: return Switch_Unscaled;
                case IconSize.OneAndAHalf: return Switch_OneAndAHalf;
                case IconSize.Double: return Switch_Double;
                default: throw new System.NotSupportedException(string.Format("SwitchWithSize does not support size {0}", iconSize));
            }
        }

	    /// <summary>
	    /// Sync's six getters read six separate lazy_Sync fields, one per suffix.
	    /// </summary>
	    public static System.Drawing.Image Sync_Raw { get { return lazy_Sync_Raw.Value; } }
        public static System.Drawing.Image Sync { get { return lazy_Sync.Value; } }
        public static System.Drawing.Image Sync_Unscaled { get { return lazy_Sync_Unscaled.Value; } }
        public static System.Drawing.Image Sync_Half { get { return lazy_Sync_Half.Value; } }
        public static System.Drawing.Image Sync_OneAndAHalf { get { return lazy_Sync_OneAndAHalf.Value; } }
        public static System.Drawing.Image Sync_Double { get { return lazy_Sync_Double.Value; } }

        /// <summary>
        /// Example: SyncWithSize(IconSize.NormalUnscaled) takes the third case and returns
        /// Sync_Unscaled, which is lazy_Sync_Unscaled.Value, not the plain Sync image that
        /// IconSize.Normal gives.
        /// </summary>
        public static System.Drawing.Image SyncWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return Sync_Half;
                case IconSize.Normal: return Sync;
                case IconSize.NormalUnscaled: return Sync_Unscaled;
                case IconSize.OneAndAHalf: return Sync_OneAndAHalf;
                case IconSize.Double: return Sync_Double;
                default: throw new System.NotSupportedException(string.Format("SyncWithSize does not support size {0}", iconSize));
            }
        }

	    /// <summary>
	    /// SystemMessage supplies the same six variants; the bare SystemMessage property is the
	    /// Normal-size entry point.
	    /// </summary>
	    public static System.Drawing.Image SystemMessage_Raw { get { return lazy_SystemMessage_Raw.Value; } }
        public static System.Drawing.Image SystemMessage { get { return lazy_SystemMessage.Value; } }
        public static System.Drawing.Image SystemMessage_Unscaled { get { return lazy_SystemMessage_Unscaled.Value; } }
        public static System.Drawing.Image SystemMessage_Half { get { return lazy_SystemMessage_Half.Value; } }
        public static System.Drawing.Image SystemMessage_OneAndAHalf { get { return lazy_SystemMessage_OneAndAHalf.Value; } }
        public static System.Drawing.Image SystemMessage_Double { get { return lazy_SystemMessage_Double.Value; } }

        /// <summary>
        /// Returns one of the five sized SystemMessage images; passing an unhandled size throws
        /// before any SystemMessage property is read.
        /// </summary>
        public static System.Drawing.Image SystemMessageWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return SystemMessage_Half;
                case IconSize.Normal: return SystemMessage;
                case IconSize.NormalUnscaled: return SystemMessage_Unscaled;
                case IconSize.OneAndAHalf: return SystemMessage_OneAndAHalf;
                case IconSize.Double: return SystemMessage_Double;
                // The throw happens inside the switch itself, so the caller gets the exception and
                // no image. No default image is returned in its place.
                default: throw new System.NotSupportedException(string.Format("SystemMessageWithSize does not support size {0}", iconSize));
            }
        }

	    /// <summary>
	    /// TabContainer has the same six getters, each reading the lazy_TabContainer field with the
	    /// matching suffix.
	    /// </summary>
	    public static System.Drawing.Image TabContainer_Raw { get { return lazy_TabContainer_Raw.Value; } }
        public static System.Drawing.Image TabContainer { get { return lazy_TabContainer.Value; } }
        public static System.Drawing.Image TabContainer_Unscaled { get { return lazy_TabContainer_Unscaled.Value; } }
        public static System.Drawing.Image TabContainer_Half { get { return lazy_TabContainer_Half.Value; } }
        public static System.Drawing.Image TabContainer_OneAndAHalf { get { return lazy_TabContainer_OneAndAHalf.Value; } }
        public static System.Drawing.Image TabContainer_Double { get { return lazy_TabContainer_Double.Value; } }

        /// <summary>
        /// Chooses among the five sized TabContainer properties by IconSize; the exception text
        /// names TabContainerWithSize if the size is unsupported.
        /// </summary>
        public static System.Drawing.Image TabContainerWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return TabContainer_Half;
                case IconSize.Normal: return TabContainer;
                case IconSize.NormalUnscaled: return TabContainer_Unscaled;
                case IconSize.OneAndAHalf: return TabContainer_OneAndAHalf;
                case IconSize.Double: return TabContainer_Double;
                default: throw new System.NotSupportedException(string.Format("TabContainerWithSize does not support size {0}", iconSize));
            }
        }

	    /// <summary>
	    /// Table and Tablet share only their opening letters; they are separate sets with separate
	    /// lazy_ fields.
	    /// </summary>
	    public static System.Drawing.Image Table_Raw { get { return lazy_Table_Raw.Value; } }
        public static System.Drawing.Image Table { get { return lazy_Table.Value; } }
        public static System.Drawing.Image Table_Unscaled { get { return lazy_Table_Unscaled.Value; } }
        public static System.Drawing.Image Table_Half { get { return lazy_Table_Half.Value; } }
        public static System.Drawing.Image Table_OneAndAHalf { get { return lazy_Table_OneAndAHalf.Value; } }
        public static System.Drawing.Image Table_Double { get { return lazy_Table_Double.Value; } }

        /// <summary>
        /// Example: TableWithSize(IconSize.Double) returns Table_Double, and
        /// TableWithSize(IconSize.Half) returns Table_Half.
        /// </summary>
        public static System.Drawing.Image TableWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return Table_Half;
                case IconSize.Normal: return Table;
                case IconSize.NormalUnscaled: return Table_Unscaled;
                case IconSize.OneAndAHalf: return Table_OneAndAHalf;
                case IconSize.Double: return Table_Double;
                default: throw new System.NotSupportedException(string.Format("TableWithSize does not support size {0}", iconSize));
            }
        }

	    /// <summary>
	    /// Tablet, TabletOffline and TabletWhite are three independent six-image sets that follow
	    /// the same suffix rule.
	    /// </summary>
	    public static System.Drawing.Image Tablet_Raw { get { return lazy_Tablet_Raw.Value; } }
        public static System.Drawing.Image Tablet { get { return lazy_Tablet.Value; } }
        public static System.Drawing.Image Tablet_Unscaled { get { return lazy_Tablet_Unscaled.Value; } }
        public static System.Drawing.Image Tablet_Half { get { return lazy_Tablet_Half.Value; } }
        public static System.Drawing.Image Tablet_OneAndAHalf { get { return lazy_Tablet_OneAndAHalf.Value; } }
        public static System.Drawing.Image Tablet_Double { get { return lazy_Tablet_Double.Value; } }

        /// <summary>
        /// Returns only plain Tablet images: no size passed here ever yields an Offline or White
        /// variant, because each set has its own selector.
        /// </summary>
        public static System.Drawing.Image TabletWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return Tablet_Half;
                case IconSize.Normal: return Tablet;
                case IconSize.NormalUnscaled: return Tablet_Unscaled;
                case IconSize.OneAndAHalf: return Tablet_OneAndAHalf;
                case IconSize.Double: return Tablet_Double;
                default: throw new System.NotSupportedException(string.Format("TabletWithSize does not support size {0}", iconSize));
            }
        }

	    /// <summary>
	    /// The TabletOffline getters read their own lazy_TabletOffline fields, so they can be used
	    /// independently of the Tablet set.
	    /// </summary>
	    public static System.Drawing.Image TabletOffline_Raw { get { return lazy_TabletOffline_Raw.Value; } }
        public static System.Drawing.Image TabletOffline { get { return lazy_TabletOffline.Value; } }
        public static System.Drawing.Image TabletOffline_Unscaled { get { return lazy_TabletOffline_Unscaled.Value; } }
        public static System.Drawing.Image TabletOffline_Half { get { return lazy_TabletOffline_Half.Value; } }
        public static System.Drawing.Image TabletOffline_OneAndAHalf { get { return lazy_TabletOffline_OneAndAHalf.Value; } }
        public static System.Drawing.Image TabletOffline_Double { get { return lazy_TabletOffline_Double.Value; } }

        /// <summary>
        /// Covers the same five IconSize cases as TabletWithSize, but every branch returns a
        /// TabletOffline property.
        /// </summary>
        public static System.Drawing.Image TabletOfflineWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return TabletOffline_Half;
                case IconSize.Normal: return TabletOffline;
                case IconSize.NormalUnscaled: return TabletOffline_Unscaled;
                case IconSize.OneAndAHalf: return TabletOffline_OneAndAHalf;
                case IconSize.Double: return TabletOffline_Double;
                default: throw new System.NotSupportedException(string.Format("TabletOfflineWithSize does not support size {0}", iconSize));
            }
        }

	    /// <summary>
	    /// TabletWhite has a full set of six variants, including _Raw, behind its own lazy_ fields.
	    /// </summary>
	    public static System.Drawing.Image TabletWhite_Raw { get { return lazy_TabletWhite_Raw.Value; } }
        public static System.Drawing.Image TabletWhite { get { return lazy_TabletWhite.Value; } }
        public static System.Drawing.Image TabletWhite_Unscaled { get { return lazy_TabletWhite_Unscaled.Value; } }
        public static System.Drawing.Image TabletWhite_Half { get { return lazy_TabletWhite_Half.Value; } }
        public static System.Drawing.Image TabletWhite_OneAndAHalf { get { return lazy_TabletWhite_OneAndAHalf.Value; } }
        public static System.Drawing.Image TabletWhite_Double { get { return lazy_TabletWhite_Double.Value; } }

        /// <summary>
        /// Maps IconSize to TabletWhite images; for example, OneAndAHalf returns
        /// TabletWhite_OneAndAHalf.
        /// </summary>
        public static System.Drawing.Image TabletWhiteWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return TabletWhite_Half;
                case IconSize.Normal: return TabletWhite;
                case IconSize.NormalUnscaled: return TabletWhite_Unscaled;
                case IconSize.OneAndAHalf: return TabletWhite_OneAndAHalf;
                case IconSize.Double: return TabletWhite_Double;
                default: throw new System.NotSupportedException(string.Format("TabletWhiteWithSize does not support size {0}", iconSize));
            }
        }

	    /// <summary>
	    /// TaskQueue has the same six getters, each a direct read of the lazy_TaskQueue field with
	    /// the matching suffix.
	    /// </summary>
	    public static System.Drawing.Image TaskQueue_Raw { get { return lazy_TaskQueue_Raw.Value; } }
        public static System.Drawing.Image TaskQueue { get { return lazy_TaskQueue.Value; } }
        public static System.Drawing.Image TaskQueue_Unscaled { get { return lazy_TaskQueue_Unscaled.Value; } }
        public static System.Drawing.Image TaskQueue_Half { get { return lazy_TaskQueue_Half.Value; } }
        public static System.Drawing.Image TaskQueue_OneAndAHalf { get { return lazy_TaskQueue_OneAndAHalf.Value; } }
        public static System.Drawing.Image TaskQueue_Double { get { return lazy_TaskQueue_Double.Value; } }

        /// <summary>
        /// Unsupported sizes raise NotSupportedException with TaskQueueWithSize in the text; the
        /// five supported sizes each return their own property.
        /// </summary>
        public static System.Drawing.Image TaskQueueWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return TaskQueue_Half;
                case IconSize.Normal: return TaskQueue;
                case IconSize.NormalUnscaled: return TaskQueue_Unscaled;
                case IconSize.OneAndAHalf: return TaskQueue_OneAndAHalf;
                case IconSize.Double: return TaskQueue_Double;
                default: throw new System.NotSupportedException(string.Format("TaskQueueWithSize does not support size {0}", iconSize));
            }
        }

	    /// <summary>
	    /// Template and TemplateGrid are separate sets; reading Template never reads a TemplateGrid
	    /// field.
	    /// </summary>
	    public static System.Drawing.Image Template_Raw { get { return lazy_Template_Raw.Value; } }
        public static System.Drawing.Image Template { get { return lazy_Template.Value; } }
        public static System.Drawing.Image Template_Unscaled { get { return lazy_Template_Unscaled.Value; } }
        public static System.Drawing.Image Template_Half { get { return lazy_Template_Half.Value; } }
        public static System.Drawing.Image Template_OneAndAHalf { get { return lazy_Template_OneAndAHalf.Value; } }
        public static System.Drawing.Image Template_Double { get { return lazy_Template_Double.Value; } }

        /// <summary>
        /// Example: TemplateWithSize(IconSize.Normal) returns the bare Template property, which is
        /// lazy_Template.Value.
        /// </summary>
        public static System.Drawing.Image TemplateWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return Template_Half;
                case IconSize.Normal: return Template;
                case IconSize.NormalUnscaled: return Template_Unscaled;
                case IconSize.OneAndAHalf: return Template_OneAndAHalf;
                case IconSize.Double: return Template_Double;
                default: throw new System.NotSupportedException(string.Format("TemplateWithSize does not support size {0}", iconSize));
            }
        }

	    /// <summary>
	    /// The TemplateGrid getters repeat the same pattern with their own lazy_TemplateGrid
	    /// fields.
	    /// </summary>
	    public static System.Drawing.Image TemplateGrid_Raw { get { return lazy_TemplateGrid_Raw.Value; } }
        public static System.Drawing.Image TemplateGrid { get { return lazy_TemplateGrid.Value; } }
        public static System.Drawing.Image TemplateGrid_Unscaled { get { return lazy_TemplateGrid_Unscaled.Value; } }
        public static System.Drawing.Image TemplateGrid_Half { get { return lazy_TemplateGrid_Half.Value; } }
        public static System.Drawing.Image TemplateGrid_OneAndAHalf { get { return lazy_TemplateGrid_OneAndAHalf.Value; } }
        public static System.Drawing.Image TemplateGrid_Double { get { return lazy_TemplateGrid_Double.Value; } }

        /// <summary>
        /// Routes IconSize to the TemplateGrid properties; like every selector here, it never
        /// returns TemplateGrid_Raw.
        /// </summary>
        public static System.Drawing.Image TemplateGridWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return TemplateGrid_Half;
                case IconSize.Normal: return TemplateGrid;
                case IconSize.NormalUnscaled: return TemplateGrid_Unscaled;
                case IconSize.OneAndAHalf: return TemplateGrid_OneAndAHalf;
                case IconSize.Double: return TemplateGrid_Double;
                default: throw new System.NotSupportedException(string.Format("TemplateGridWithSize does not support size {0}", iconSize));
            }
        }

	    /// <summary>
	    /// Text is a static Image property here. Inside Icons, an unqualified Text means this
	    /// image, so code in the class that needs a string must name it some other way.
	    /// </summary>
	    public static System.Drawing.Image Text_Raw { get { return lazy_Text_Raw.Value; } }
        public static System.Drawing.Image Text { get { return lazy_Text.Value; } }
        public static System.Drawing.Image Text_Unscaled { get { return lazy_Text_Unscaled.Value; } }
        public static System.Drawing.Image Text_Half { get { return lazy_Text_Half.Value; } }
        public static System.Drawing.Image Text_OneAndAHalf { get { return lazy_Text_OneAndAHalf.Value; } }
        public static System.Drawing.Image Text_Double { get { return lazy_Text_Double.Value; } }

        /// <summary>
        /// Returns the sized Text image for the given IconSize; Half gives Text_Half and Double
        /// gives Text_Double.
        /// </summary>
        public static System.Drawing.Image TextWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return Text_Half;
                case IconSize.Normal: return Text;
                case IconSize.NormalUnscaled: return Text_Unscaled;
                case IconSize.OneAndAHalf: return Text_OneAndAHalf;
                case IconSize.Double: return Text_Double;
                default: throw new System.NotSupportedException(string.Format("TextWithSize does not support size {0}", iconSize));
            }
        }

	    /// <summary>
	    /// TextArea and TextBox are separate sets from Text, and each has its own six lazy_ fields.
	    /// </summary>
	    public static System.Drawing.Image TextArea_Raw { get { return lazy_TextArea_Raw.Value; } }
        public static System.Drawing.Image TextArea { get { return lazy_TextArea.Value; } }
        public static System.Drawing.Image TextArea_Unscaled { get { return lazy_TextArea_Unscaled.Value; } }
        public static System.Drawing.Image TextArea_Half { get { return lazy_TextArea_Half.Value; } }
        public static System.Drawing.Image TextArea_OneAndAHalf { get { return lazy_TextArea_OneAndAHalf.Value; } }
        public static System.Drawing.Image TextArea_Double { get { return lazy_TextArea_Double.Value; } }

        /// <summary>
        /// Gives the TextArea image for one of the five supported sizes and throws for any other
        /// value.
        /// </summary>
        public static System.Drawing.Image TextAreaWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return TextArea_Half;
                case IconSize.Normal: return TextArea;
                case IconSize.NormalUnscaled: return TextArea_Unscaled;
                case IconSize.OneAndAHalf: return TextArea_OneAndAHalf;
                case IconSize.Double: return TextArea_Double;
                default: throw new System.NotSupportedException(string.Format("TextAreaWithSize does not support size {0}", iconSize));
            }
        }

	    /// <summary>
	    /// The TextBox getters follow the same suffix rule as the other sets.
	    /// </summary>
	    public static System.Drawing.Image TextBox_Raw { get { return lazy_TextBox_Raw.Value; } }
        public static System.Drawing.Image TextBox { get { return lazy_TextBox.Value; } }
        public static System.Drawing.Image TextBox_Unscaled { get { return lazy_TextBox_Unscaled.Value; } }
        public static System.Drawing.Image TextBox_Half { get { return lazy_TextBox_Half.Value; } }
        public static System.Drawing.Image TextBox_OneAndAHalf { get { return lazy_TextBox_OneAndAHalf.Value; } }
        public static System.Drawing.Image TextBox_Double { get { return lazy_TextBox_Double.Value; } }

        /// <summary>
        /// Example: TextBoxWithSize(IconSize.NormalUnscaled) returns TextBox_Unscaled; note the
        /// property drops "Normal" from the enum name.
        /// </summary>
        public static System.Drawing.Image TextBoxWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return TextBox_Half;
                case IconSize.Normal: return TextBox;
                case IconSize.NormalUnscaled: return TextBox_Unscaled;
                case IconSize.OneAndAHalf: return TextBox_OneAndAHalf;
                case IconSize.Double: return TextBox_Double;
                default: throw new System.NotSupportedException(string.Format("TextBoxWithSize does not support size {0}", iconSize));
            }
        }

	    /// <summary>
	    /// ThreeDotsMenu has the usual six getters, each backed by its own lazy_ field.
	    /// </summary>
	    public static System.Drawing.Image ThreeDotsMenu_Raw { get { return lazy_ThreeDotsMenu_Raw.Value; } }
        public static System.Drawing.Image ThreeDotsMenu { get { return lazy_ThreeDotsMenu.Value; } }
        public static System.Drawing.Image ThreeDotsMenu_Unscaled { get { return lazy_ThreeDotsMenu_Unscaled.Value; } }
        public static System.Drawing.Image ThreeDotsMenu_Half { get { return lazy_ThreeDotsMenu_Half.Value; } }
        public static System.Drawing.Image ThreeDotsMenu_OneAndAHalf { get { return lazy_ThreeDotsMenu_OneAndAHalf.Value; } }
        public static System.Drawing.Image ThreeDotsMenu_Double { get { return lazy_ThreeDotsMenu_Double.Value; } }

        /// <summary>
        /// Maps IconSize to the five sized ThreeDotsMenu images, with the same exception for
        /// unhandled values.
        /// </summary>
        public static System.Drawing.Image ThreeDotsMenuWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return ThreeDotsMenu_Half;
                case IconSize.Normal: return ThreeDotsMenu;
                case IconSize.NormalUnscaled: return ThreeDotsMenu_Unscaled;
                case IconSize.OneAndAHalf: return ThreeDotsMenu_OneAndAHalf;
                case IconSize.Double: return ThreeDotsMenu_Double;
                default: throw new System.NotSupportedException(string.Format("ThreeDotsMenuWithSize does not support size {0}", iconSize));
            }
        }

	    /// <summary>
	    /// Stands alone: one property, with no _Raw or sized variants and no selector. Its name
	    /// ends in _Gif while the field it reads is lazy_Throbber, without a suffix, so a search by
	    /// property name alone will not find the field. Every caller gets the same single value
	    /// whatever size it needs.
	    /// </summary>
	    public static System.Drawing.Image Throbber_Gif { get { return lazy_Throbber.Value; } }

	    /// <summary>
	    /// TypeParameter starts a new six-image set after the lone Throbber_Gif and returns to the
	    /// usual suffix rule.
	    /// </summary>
	    public static System.Drawing.Image TypeParameter_Raw { get { return lazy_TypeParameter_Raw.Value; } }
        public static System.Drawing.Image TypeParameter { get { return lazy_TypeParameter.Value; } }
        public static System.Drawing.Image TypeParameter_Unscaled { get { return lazy_TypeParameter_Unscaled.Value; } }
        public static System.Drawing.Image TypeParameter_Half { get { return lazy_TypeParameter_Half.Value; } }
        public static System.Drawing.Image TypeParameter_OneAndAHalf { get { return lazy_TypeParameter_OneAndAHalf.Value; } }
        public static System.Drawing.Image TypeParameter_Double { get { return lazy_TypeParameter_Double.Value; } }

        /// <summary>
        /// Example: TypeParameterWithSize(IconSize.Half) returns TypeParameter_Half, which is
        /// lazy_TypeParameter_Half.Value.
        /// </summary>
        public static System.Drawing.Image TypeParameterWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return TypeParameter_Half;
                case IconSize.Normal: return TypeParameter;
                case IconSize.NormalUnscaled: return TypeParameter_Unscaled;
                case IconSize.OneAndAHalf: return TypeParameter_OneAndAHalf;
                case IconSize.Double: return TypeParameter_Double;
                default: throw new System.NotSupportedException(string.Format("TypeParameterWithSize does not support size {0}", iconSize));
            }
        }

	    /// <summary>
	    /// UncheckAll has the same six getters, each backed by a lazy_UncheckAll field with the
	    /// matching suffix.
	    /// </summary>
	    public static System.Drawing.Image UncheckAll_Raw { get { return lazy_UncheckAll_Raw.Value; } }
        public static System.Drawing.Image UncheckAll { get { return lazy_UncheckAll.Value; } }
        public static System.Drawing.Image UncheckAll_Unscaled { get { return lazy_UncheckAll_Unscaled.Value; } }
        public static System.Drawing.Image UncheckAll_Half { get { return lazy_UncheckAll_Half.Value; } }
        public static System.Drawing.Image UncheckAll_OneAndAHalf { get { return lazy_UncheckAll_OneAndAHalf.Value; } }
        public static System.Drawing.Image UncheckAll_Double { get { return lazy_UncheckAll_Double.Value; } }

        /// <summary>
        /// Chooses among the five sized UncheckAll images; an unsupported size throws with
        /// UncheckAllWithSize named in the message.
        /// </summary>
        public static System.Drawing.Image UncheckAllWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return UncheckAll_Half;
                case IconSize.Normal: return UncheckAll;
                case IconSize.NormalUnscaled: return UncheckAll_Unscaled;
                case IconSize.OneAndAHalf: return UncheckAll_OneAndAHalf;
                case IconSize.Double: return UncheckAll_Double;
                default: throw new System.NotSupportedException(string.Format("UncheckAllWithSize does not support size {0}", iconSize));
            }
        }

	    /// <summary>
	    /// Undo has the same six getters, reading lazy_Undo fields.
	    /// </summary>
	    public static System.Drawing.Image Undo_Raw { get { return lazy_Undo_Raw.Value; } }
        public static System.Drawing.Image Undo { get { return lazy_Undo.Value; } }
        public static System.Drawing.Image Undo_Unscaled { get { return lazy_Undo_Unscaled.Value; } }
        public static System.Drawing.Image Undo_Half { get { return lazy_Undo_Half.Value; } }
        public static System.Drawing.Image Undo_OneAndAHalf { get { return lazy_Undo_OneAndAHalf.Value; } }
        public static System.Drawing.Image Undo_Double { get { return lazy_Undo_Double.Value; } }

        /// <summary>
        /// Maps IconSize to Undo images: Normal gives the bare Undo property and NormalUnscaled
        /// gives Undo_Unscaled.
        /// </summary>
        public static System.Drawing.Image UndoWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return Undo_Half;
                case IconSize.Normal: return Undo;
                case IconSize.NormalUnscaled: return Undo_Unscaled;
                case IconSize.OneAndAHalf: return Undo_OneAndAHalf;
                case IconSize.Double: return Undo_Double;
                default: throw new System.NotSupportedException(string.Format("UndoWithSize does not support size {0}", iconSize));
            }
        }

	    /// <summary>
	    /// Callers pick one of these six Unlock properties by name; each returns the Value of the
	    /// lazy_Unlock field with the matching suffix.
	    /// </summary>
	    public static System.Drawing.Image Unlock_Raw { get { return lazy_Unlock_Raw.Value; } }
        public static System.Drawing.Image Unlock { get { return lazy_Unlock.Value; } }
        public static System.Drawing.Image Unlock_Unscaled { get { return lazy_Unlock_Unscaled.Value; } }
        public static System.Drawing.Image Unlock_Half { get { return lazy_Unlock_Half.Value; } }
        public static System.Drawing.Image Unlock_OneAndAHalf { get { return lazy_Unlock_OneAndAHalf.Value; } }
        /// <summary>
        /// In the other sets, the _Double property is what IconSize.Double selects; for Unlock, the
        /// caller reads Unlock_Double directly.
        /// </summary>
        public static System.Drawing.Image Unlock_Double { get { return lazy_Unlock_Double.Value; } }
	}
}
