/*
 * Exposes icon images as static, read-only properties of the partial class Icons, grouped into
 * families that share a base name such as Table, TextBox or ThumbsUp. Each getter does no work of
 * its own: it returns the Value of a matching lazy_ field, so any loading or caching is decided by
 * that field and not here. For each family with five sized variants, a WithSize method uses a
 * switch to map an IconSize to one of them and throws NotSupportedException for any other value.
 * The _Raw and _DarkModeAware variants sit beside the sized ones, but no WithSize method returns
 * them, so callers reach them only by name.
 */
namespace Zenranix.Modeler.Theming
{
    public partial class Icons
    {
        /// <summary>
        /// Returned by SyncWithSize for IconSize.Unscaled. The getter has no setter and no logic
        /// beyond reading lazy_Sync_Unscaled.Value, so a null or an exception coming from that
        /// Value reaches the caller unchanged.
        /// </summary>
        public static System.Drawing.Image Sync_Unscaled
        {
            get
            {
                return lazy_Sync_Unscaled.Value;
            }
        }
        /// <summary>
        /// SyncWithSize reads this for IconSize.Half, and doing so evaluates only lazy_Sync_Half,
        /// none of the other Sync fields.
        /// </summary>
        public static System.Drawing.Image Sync_Half
        {
            get
            {
                return lazy_Sync_Half.Value;
            }
        }
        public static System.Drawing.Image Sync_OneAndAHalf
        {
            get
            {
                return lazy_Sync_OneAndAHalf.Value;
            }
        }
        /// <summary>
        /// Static like its siblings, so callers read it as Icons.Sync_Double without an instance;
        /// SyncWithSize picks it for IconSize.Double.
        /// </summary>
        public static System.Drawing.Image Sync_Double
        {
            get
            {
                return lazy_Sync_Double.Value;
            }
        }
        /// <summary>
        /// Picks one Sync image for a requested size with a plain switch over five IconSize
        /// members, each returning a different property. C# forbids fall-through between cases, so
        /// reordering them changes no result. Trace: SyncWithSize(IconSize.OneAndAHalf) matches the
        /// fourth case and returns Sync_OneAndAHalf, and that getter returns
        /// lazy_Sync_OneAndAHalf.Value.
        /// </summary>
        public static System.Drawing.Image SyncWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Sync_Half;
                // SixteenPixels maps to the unsuffixed Sync property, not to a _SixteenPixels
                // name. Every other WithSize method beside this one keeps the same pairing, so a
                // new family should too.
                case IconSize.SixteenPixels:
                    return Sync;
                case IconSize.Unscaled:
                    return Sync_Unscaled;
                case IconSize.OneAndAHalf:
                    return Sync_OneAndAHalf;
                case IconSize.Double:
                    return Sync_Double;
                default:
                    // Any IconSize that matches none of the five cases lands here, including a
                    // value cast from an integer. nameof keeps the method name in the message
                    // correct after a rename, and the enum's own ToString formats iconSize.
                    throw new System.NotSupportedException($"{nameof(SyncWithSize)} does not support size {iconSize}");
            }
        }

        /// <summary>
        /// No case in SyncWithSize returns this variant, so code that picks icons through that
        /// method never sees it and has to read Sync_DarkModeAware by name.
        /// </summary>
        public static System.Drawing.Image Sync_DarkModeAware
        {
            get
            {
                return lazy_Sync_DarkModeAware.Value;
            }
        }
        /// <summary>
        /// Like the other _Raw properties, this one has no case in its WithSize switch and is
        /// reachable only by name. The getter returns lazy_SystemMessage_Raw.Value as is.
        /// </summary>
        public static System.Drawing.Image SystemMessage_Raw
        {
            get
            {
                return lazy_SystemMessage_Raw.Value;
            }
        }
        /// <summary>
        /// The unsuffixed property is what SystemMessageWithSize hands back for
        /// IconSize.SixteenPixels.
        /// </summary>
        public static System.Drawing.Image SystemMessage
        {
            get
            {
                return lazy_SystemMessage.Value;
            }
        }
        public static System.Drawing.Image SystemMessage_Unscaled
        {
            get
            {
                return lazy_SystemMessage_Unscaled.Value;
            }
        }
        public static System.Drawing.Image SystemMessage_Half
        {
            get
            {
                return lazy_SystemMessage_Half.Value;
            }
        }
        public static System.Drawing.Image SystemMessage_OneAndAHalf
        {
            get
            {
                return lazy_SystemMessage_OneAndAHalf.Value;
            }
        }
        public static System.Drawing.Image SystemMessage_Double
        {
            get
            {
                return lazy_SystemMessage_Double.Value;
            }
        }
        /// <summary>
        /// Selects and never resizes: each case returns an existing per-size property. Example:
        /// SystemMessageWithSize(IconSize.Half) matches the first case and yields
        /// SystemMessage_Half, which is lazy_SystemMessage_Half.Value. The Raw and DarkModeAware
        /// variants are out of its reach.
        /// </summary>
        public static System.Drawing.Image SystemMessageWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return SystemMessage_Half;
                case IconSize.SixteenPixels:
                    return SystemMessage;
                case IconSize.Unscaled:
                    return SystemMessage_Unscaled;
                case IconSize.OneAndAHalf:
                    return SystemMessage_OneAndAHalf;
                case IconSize.Double:
                    return SystemMessage_Double;
                default:
                    // NotSupportedException derives from SystemException, not from
                    // ArgumentException. A caller that catches only ArgumentException for a bad
                    // size will not stop this one.
                    throw new System.NotSupportedException($"{nameof(SystemMessageWithSize)} does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Sits outside SystemMessageWithSize's five results: whatever IconSize is passed there,
        /// this image is never the answer.
        /// </summary>
        public static System.Drawing.Image SystemMessage_DarkModeAware
        {
            get
            {
                return lazy_SystemMessage_DarkModeAware.Value;
            }
        }
        /// <summary>
        /// The getter makes no copy of its own, so whether two reads return the same Image object
        /// rests entirely on lazy_TabContainer_Raw.
        /// </summary>
        public static System.Drawing.Image TabContainer_Raw
        {
            get
            {
                return lazy_TabContainer_Raw.Value;
            }
        }
        public static System.Drawing.Image TabContainer
        {
            get
            {
                return lazy_TabContainer.Value;
            }
        }
        /// <summary>
        /// This is the answer of TabContainerWithSize for IconSize.Unscaled, and the getter reads
        /// only lazy_TabContainer_Unscaled.
        /// </summary>
        public static System.Drawing.Image TabContainer_Unscaled
        {
            get
            {
                return lazy_TabContainer_Unscaled.Value;
            }
        }
        public static System.Drawing.Image TabContainer_Half
        {
            get
            {
                return lazy_TabContainer_Half.Value;
            }
        }
        public static System.Drawing.Image TabContainer_OneAndAHalf
        {
            get
            {
                return lazy_TabContainer_OneAndAHalf.Value;
            }
        }
        public static System.Drawing.Image TabContainer_Double
        {
            get
            {
                return lazy_TabContainer_Double.Value;
            }
        }
        /// <summary>
        /// Each case touches exactly one backing field. Asking for IconSize.Double reads
        /// TabContainer_Double and so evaluates only lazy_TabContainer_Double, leaving the other
        /// four sized fields as they were.
        /// </summary>
        public static System.Drawing.Image TabContainerWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return TabContainer_Half;
                case IconSize.SixteenPixels:
                    return TabContainer;
                case IconSize.Unscaled:
                    return TabContainer_Unscaled;
                case IconSize.OneAndAHalf:
                    return TabContainer_OneAndAHalf;
                case IconSize.Double:
                    return TabContainer_Double;
                default:
                    // The method throws instead of falling back to a default image. An IconSize
                    // member added later therefore fails at its first use here until a matching
                    // case and property exist.
                    throw new System.NotSupportedException($"{nameof(TabContainerWithSize)} does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Reached only by name, since TabContainerWithSize has no path to it.
        /// </summary>
        public static System.Drawing.Image TabContainer_DarkModeAware
        {
            get
            {
                return lazy_TabContainer_DarkModeAware.Value;
            }
        }
        /// <summary>
        /// No WithSize case returns this image, so it stays a direct read of lazy_Table_Raw.Value.
        /// </summary>
        public static System.Drawing.Image Table_Raw
        {
            get
            {
                return lazy_Table_Raw.Value;
            }
        }
        /// <summary>
        /// Table and Table_Raw read separate fields, and only this unsuffixed one is the
        /// SixteenPixels answer of TableWithSize.
        /// </summary>
        public static System.Drawing.Image Table
        {
            get
            {
                return lazy_Table.Value;
            }
        }
        public static System.Drawing.Image Table_Unscaled
        {
            get
            {
                return lazy_Table_Unscaled.Value;
            }
        }
        public static System.Drawing.Image Table_Half
        {
            get
            {
                return lazy_Table_Half.Value;
            }
        }
        public static System.Drawing.Image Table_OneAndAHalf
        {
            get
            {
                return lazy_Table_OneAndAHalf.Value;
            }
        }
        public static System.Drawing.Image Table_Double
        {
            get
            {
                return lazy_Table_Double.Value;
            }
        }
        /// <summary>
        /// Trace: TableWithSize(IconSize.SixteenPixels) matches the second case and returns Table,
        /// which returns lazy_Table.Value. No path through this method consults Table_Raw.
        /// </summary>
        public static System.Drawing.Image TableWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Table_Half;
                case IconSize.SixteenPixels:
                    return Table;
                case IconSize.Unscaled:
                    return Table_Unscaled;
                case IconSize.OneAndAHalf:
                    return Table_OneAndAHalf;
                case IconSize.Double:
                    return Table_Double;
                default:
                    // The message string is interpolated only on this path, so the five normal
                    // cases cost nothing beyond the property read.
                    throw new System.NotSupportedException($"{nameof(TableWithSize)} does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Separate from the sized Table images. Callers that want it must name it, because
        /// TableWithSize cannot return it.
        /// </summary>
        public static System.Drawing.Image Table_DarkModeAware
        {
            get
            {
                return lazy_Table_DarkModeAware.Value;
            }
        }
        /// <summary>
        /// Raw member of the Tablet family, outside TabletWithSize's switch, so it is read only by
        /// name.
        /// </summary>
        public static System.Drawing.Image Tablet_Raw
        {
            get
            {
                return lazy_Tablet_Raw.Value;
            }
        }
        public static System.Drawing.Image Tablet
        {
            get
            {
                return lazy_Tablet.Value;
            }
        }
        public static System.Drawing.Image Tablet_Unscaled
        {
            get
            {
                return lazy_Tablet_Unscaled.Value;
            }
        }
        public static System.Drawing.Image Tablet_Half
        {
            get
            {
                return lazy_Tablet_Half.Value;
            }
        }
        public static System.Drawing.Image Tablet_OneAndAHalf
        {
            get
            {
                return lazy_Tablet_OneAndAHalf.Value;
            }
        }
        public static System.Drawing.Image Tablet_Double
        {
            get
            {
                return lazy_Tablet_Double.Value;
            }
        }
        /// <summary>
        /// Works only on Tablet images. No case returns a TabletOffline, TabletWhite or
        /// TabletOfflineWhite property; those families have their own WithSize methods, so the
        /// shared prefix implies no shared lookup. Example: TabletWithSize(IconSize.Double) gives
        /// Tablet_Double.
        /// </summary>
        public static System.Drawing.Image TabletWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Tablet_Half;
                case IconSize.SixteenPixels:
                    return Tablet;
                case IconSize.Unscaled:
                    return Tablet_Unscaled;
                case IconSize.OneAndAHalf:
                    return Tablet_OneAndAHalf;
                case IconSize.Double:
                    return Tablet_Double;
                default:
                    // Same contract as the sibling methods: an unmatched IconSize raises
                    // NotSupportedException, and its message names TabletWithSize and the value
                    // passed.
                    throw new System.NotSupportedException($"{nameof(TabletWithSize)} does not support size {iconSize}");
            }
        }

        /// <summary>
        /// A direct read of lazy_Tablet_DarkModeAware.Value that cannot be selected by size.
        /// </summary>
        public static System.Drawing.Image Tablet_DarkModeAware
        {
            get
            {
                return lazy_Tablet_DarkModeAware.Value;
            }
        }
        /// <summary>
        /// TabletOffline's raw image is read by name only, since no WithSize case returns it.
        /// </summary>
        public static System.Drawing.Image TabletOffline_Raw
        {
            get
            {
                return lazy_TabletOffline_Raw.Value;
            }
        }
        public static System.Drawing.Image TabletOffline
        {
            get
            {
                return lazy_TabletOffline.Value;
            }
        }
        public static System.Drawing.Image TabletOffline_Unscaled
        {
            get
            {
                return lazy_TabletOffline_Unscaled.Value;
            }
        }
        public static System.Drawing.Image TabletOffline_Half
        {
            get
            {
                return lazy_TabletOffline_Half.Value;
            }
        }
        public static System.Drawing.Image TabletOffline_OneAndAHalf
        {
            get
            {
                return lazy_TabletOffline_OneAndAHalf.Value;
            }
        }
        public static System.Drawing.Image TabletOffline_Double
        {
            get
            {
                return lazy_TabletOffline_Double.Value;
            }
        }
        /// <summary>
        /// Chooses among the five sized TabletOffline properties. Example:
        /// TabletOfflineWithSize(IconSize.Unscaled) matches the third case and returns
        /// TabletOffline_Unscaled. A second call with the same size reads the same property again,
        /// so any reuse of the Image comes from lazy_TabletOffline_Unscaled, not from this method.
        /// </summary>
        public static System.Drawing.Image TabletOfflineWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return TabletOffline_Half;
                // The unsuffixed TabletOffline property answers IconSize.SixteenPixels.
                case IconSize.SixteenPixels:
                    return TabletOffline;
                case IconSize.Unscaled:
                    return TabletOffline_Unscaled;
                case IconSize.OneAndAHalf:
                    return TabletOffline_OneAndAHalf;
                case IconSize.Double:
                    return TabletOffline_Double;
                default:
                    throw new System.NotSupportedException($"{nameof(TabletOfflineWithSize)} does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Outside TabletOfflineWithSize's results for every IconSize.
        /// </summary>
        public static System.Drawing.Image TabletOffline_DarkModeAware
        {
            get
            {
                return lazy_TabletOffline_DarkModeAware.Value;
            }
        }
        /// <summary>
        /// Raw image of the TabletOfflineWhite family, which is separate from TabletOffline and
        /// reads its own fields throughout.
        /// </summary>
        public static System.Drawing.Image TabletOfflineWhite_Raw
        {
            get
            {
                return lazy_TabletOfflineWhite_Raw.Value;
            }
        }
        public static System.Drawing.Image TabletOfflineWhite
        {
            get
            {
                return lazy_TabletOfflineWhite.Value;
            }
        }
        public static System.Drawing.Image TabletOfflineWhite_Unscaled
        {
            get
            {
                return lazy_TabletOfflineWhite_Unscaled.Value;
            }
        }
        public static System.Drawing.Image TabletOfflineWhite_Half
        {
            get
            {
                return lazy_TabletOfflineWhite_Half.Value;
            }
        }
        public static System.Drawing.Image TabletOfflineWhite_OneAndAHalf
        {
            get
            {
                return lazy_TabletOfflineWhite_OneAndAHalf.Value;
            }
        }
        public static System.Drawing.Image TabletOfflineWhite_Double
        {
            get
            {
                return lazy_TabletOfflineWhite_Double.Value;
            }
        }
        /// <summary>
        /// Returns only TabletOfflineWhite variants, never TabletOffline or TabletWhite ones, so a
        /// caller moving between those families has to call a different WithSize method. Example:
        /// IconSize.Half gives TabletOfflineWhite_Half.
        /// </summary>
        public static System.Drawing.Image TabletOfflineWhiteWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return TabletOfflineWhite_Half;
                case IconSize.SixteenPixels:
                    return TabletOfflineWhite;
                case IconSize.Unscaled:
                    return TabletOfflineWhite_Unscaled;
                case IconSize.OneAndAHalf:
                    return TabletOfflineWhite_OneAndAHalf;
                case IconSize.Double:
                    return TabletOfflineWhite_Double;
                default:
                    // Unmatched sizes throw rather than return null, so any result this method
                    // returns normally comes from one of the five TabletOfflineWhite properties
                    // above.
                    throw new System.NotSupportedException($"{nameof(TabletOfflineWhiteWithSize)} does not support size {iconSize}");
            }
        }

        /// <summary>
        /// TabletOfflineWhiteWithSize does not return this for any size.
        /// </summary>
        public static System.Drawing.Image TabletOfflineWhite_DarkModeAware
        {
            get
            {
                return lazy_TabletOfflineWhite_DarkModeAware.Value;
            }
        }
        /// <summary>
        /// Raw TabletWhite image, reachable only by name.
        /// </summary>
        public static System.Drawing.Image TabletWhite_Raw
        {
            get
            {
                return lazy_TabletWhite_Raw.Value;
            }
        }
        public static System.Drawing.Image TabletWhite
        {
            get
            {
                return lazy_TabletWhite.Value;
            }
        }
        public static System.Drawing.Image TabletWhite_Unscaled
        {
            get
            {
                return lazy_TabletWhite_Unscaled.Value;
            }
        }
        public static System.Drawing.Image TabletWhite_Half
        {
            get
            {
                return lazy_TabletWhite_Half.Value;
            }
        }
        public static System.Drawing.Image TabletWhite_OneAndAHalf
        {
            get
            {
                return lazy_TabletWhite_OneAndAHalf.Value;
            }
        }
        public static System.Drawing.Image TabletWhite_Double
        {
            get
            {
                return lazy_TabletWhite_Double.Value;
            }
        }
        /// <summary>
        /// Maps IconSize to a TabletWhite property the same way TabletWithSize maps to Tablet ones.
        /// Half, SixteenPixels, Unscaled, OneAndAHalf and Double each have one case, and every
        /// other value throws.
        /// </summary>
        public static System.Drawing.Image TabletWhiteWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return TabletWhite_Half;
                case IconSize.SixteenPixels:
                    return TabletWhite;
                case IconSize.Unscaled:
                    return TabletWhite_Unscaled;
                case IconSize.OneAndAHalf:
                    return TabletWhite_OneAndAHalf;
                case IconSize.Double:
                    return TabletWhite_Double;
                default:
                    throw new System.NotSupportedException($"{nameof(TabletWhiteWithSize)} does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Excluded from TabletWhiteWithSize, so read it directly when needed.
        /// </summary>
        public static System.Drawing.Image TabletWhite_DarkModeAware
        {
            get
            {
                return lazy_TabletWhite_DarkModeAware.Value;
            }
        }
        /// <summary>
        /// Raw TaskQueue image, a direct pass-through of lazy_TaskQueue_Raw.Value.
        /// </summary>
        public static System.Drawing.Image TaskQueue_Raw
        {
            get
            {
                return lazy_TaskQueue_Raw.Value;
            }
        }
        public static System.Drawing.Image TaskQueue
        {
            get
            {
                return lazy_TaskQueue.Value;
            }
        }
        public static System.Drawing.Image TaskQueue_Unscaled
        {
            get
            {
                return lazy_TaskQueue_Unscaled.Value;
            }
        }
        public static System.Drawing.Image TaskQueue_Half
        {
            get
            {
                return lazy_TaskQueue_Half.Value;
            }
        }
        public static System.Drawing.Image TaskQueue_OneAndAHalf
        {
            get
            {
                return lazy_TaskQueue_OneAndAHalf.Value;
            }
        }
        public static System.Drawing.Image TaskQueue_Double
        {
            get
            {
                return lazy_TaskQueue_Double.Value;
            }
        }
        /// <summary>
        /// Adding a size to this family takes three pieces that must agree: a new IconSize case
        /// here, a TaskQueue_ property, and the lazy_TaskQueue_ field that property reads. Without
        /// the case, the new size still reaches the throw below.
        /// </summary>
        public static System.Drawing.Image TaskQueueWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return TaskQueue_Half;
                case IconSize.SixteenPixels:
                    return TaskQueue;
                case IconSize.Unscaled:
                    return TaskQueue_Unscaled;
                case IconSize.OneAndAHalf:
                    return TaskQueue_OneAndAHalf;
                case IconSize.Double:
                    return TaskQueue_Double;
                default:
                    // For an unhandled value, the message is TaskQueueWithSize does not support
                    // size, followed by the text form of iconSize.
                    throw new System.NotSupportedException($"{nameof(TaskQueueWithSize)} does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Not one of TaskQueueWithSize's results.
        /// </summary>
        public static System.Drawing.Image TaskQueue_DarkModeAware
        {
            get
            {
                return lazy_TaskQueue_DarkModeAware.Value;
            }
        }
        /// <summary>
        /// Raw member of the TaskQueueCallMicroflowIcon family, which is independent of TaskQueue
        /// despite the shared prefix.
        /// </summary>
        public static System.Drawing.Image TaskQueueCallMicroflowIcon_Raw
        {
            get
            {
                return lazy_TaskQueueCallMicroflowIcon_Raw.Value;
            }
        }
        public static System.Drawing.Image TaskQueueCallMicroflowIcon
        {
            get
            {
                return lazy_TaskQueueCallMicroflowIcon.Value;
            }
        }
        public static System.Drawing.Image TaskQueueCallMicroflowIcon_Unscaled
        {
            get
            {
                return lazy_TaskQueueCallMicroflowIcon_Unscaled.Value;
            }
        }
        public static System.Drawing.Image TaskQueueCallMicroflowIcon_Half
        {
            get
            {
                return lazy_TaskQueueCallMicroflowIcon_Half.Value;
            }
        }
        public static System.Drawing.Image TaskQueueCallMicroflowIcon_OneAndAHalf
        {
            get
            {
                return lazy_TaskQueueCallMicroflowIcon_OneAndAHalf.Value;
            }
        }
        public static System.Drawing.Image TaskQueueCallMicroflowIcon_Double
        {
            get
            {
                return lazy_TaskQueueCallMicroflowIcon_Double.Value;
            }
        }
        /// <summary>
        /// Selects one of five TaskQueueCallMicroflowIcon properties, and none of its cases returns
        /// a TaskQueue image. Example: IconSize.OneAndAHalf gives
        /// TaskQueueCallMicroflowIcon_OneAndAHalf, read from
        /// lazy_TaskQueueCallMicroflowIcon_OneAndAHalf.Value.
        /// </summary>
        public static System.Drawing.Image TaskQueueCallMicroflowIconWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return TaskQueueCallMicroflowIcon_Half;
                case IconSize.SixteenPixels:
                    return TaskQueueCallMicroflowIcon;
                case IconSize.Unscaled:
                    return TaskQueueCallMicroflowIcon_Unscaled;
                case IconSize.OneAndAHalf:
                    return TaskQueueCallMicroflowIcon_OneAndAHalf;
                case IconSize.Double:
                    return TaskQueueCallMicroflowIcon_Double;
                default:
                    // The exception carries no inner exception and no parameter name, so the
                    // method name and the value in its message are the only diagnostics a caller
                    // gets.
                    throw new System.NotSupportedException($"{nameof(TaskQueueCallMicroflowIconWithSize)} does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Read by name only, since TaskQueueCallMicroflowIconWithSize never returns it.
        /// </summary>
        public static System.Drawing.Image TaskQueueCallMicroflowIcon_DarkModeAware
        {
            get
            {
                return lazy_TaskQueueCallMicroflowIcon_DarkModeAware.Value;
            }
        }
        /// <summary>
        /// Raw TeamCenter image, outside the size switch.
        /// </summary>
        public static System.Drawing.Image TeamCenter_Raw
        {
            get
            {
                return lazy_TeamCenter_Raw.Value;
            }
        }
        public static System.Drawing.Image TeamCenter
        {
            get
            {
                return lazy_TeamCenter.Value;
            }
        }
        public static System.Drawing.Image TeamCenter_Unscaled
        {
            get
            {
                return lazy_TeamCenter_Unscaled.Value;
            }
        }
        public static System.Drawing.Image TeamCenter_Half
        {
            get
            {
                return lazy_TeamCenter_Half.Value;
            }
        }
        public static System.Drawing.Image TeamCenter_OneAndAHalf
        {
            get
            {
                return lazy_TeamCenter_OneAndAHalf.Value;
            }
        }
        public static System.Drawing.Image TeamCenter_Double
        {
            get
            {
                return lazy_TeamCenter_Double.Value;
            }
        }
        /// <summary>
        /// Example: TeamCenterWithSize(IconSize.Half) returns TeamCenter_Half. The results are
        /// static properties, so every caller asking for the same size is routed to the same
        /// backing field.
        /// </summary>
        public static System.Drawing.Image TeamCenterWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return TeamCenter_Half;
                case IconSize.SixteenPixels:
                    return TeamCenter;
                case IconSize.Unscaled:
                    return TeamCenter_Unscaled;
                case IconSize.OneAndAHalf:
                    return TeamCenter_OneAndAHalf;
                case IconSize.Double:
                    return TeamCenter_Double;
                default:
                    throw new System.NotSupportedException($"{nameof(TeamCenterWithSize)} does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Separate from the sized TeamCenter images and never chosen by TeamCenterWithSize.
        /// </summary>
        public static System.Drawing.Image TeamCenter_DarkModeAware
        {
            get
            {
                return lazy_TeamCenter_DarkModeAware.Value;
            }
        }
        /// <summary>
        /// Raw Template image. Template and TemplateGrid are separate families that share only a
        /// prefix.
        /// </summary>
        public static System.Drawing.Image Template_Raw
        {
            get
            {
                return lazy_Template_Raw.Value;
            }
        }
        public static System.Drawing.Image Template
        {
            get
            {
                return lazy_Template.Value;
            }
        }
        public static System.Drawing.Image Template_Unscaled
        {
            get
            {
                return lazy_Template_Unscaled.Value;
            }
        }
        public static System.Drawing.Image Template_Half
        {
            get
            {
                return lazy_Template_Half.Value;
            }
        }
        public static System.Drawing.Image Template_OneAndAHalf
        {
            get
            {
                return lazy_Template_OneAndAHalf.Value;
            }
        }
        public static System.Drawing.Image Template_Double
        {
            get
            {
                return lazy_Template_Double.Value;
            }
        }
        /// <summary>
        /// Returns Template variants only, because TemplateGrid images have their own method.
        /// Example: IconSize.Unscaled gives Template_Unscaled.
        /// </summary>
        public static System.Drawing.Image TemplateWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Template_Half;
                case IconSize.SixteenPixels:
                    return Template;
                case IconSize.Unscaled:
                    return Template_Unscaled;
                case IconSize.OneAndAHalf:
                    return Template_OneAndAHalf;
                case IconSize.Double:
                    return Template_Double;
                default:
                    // Reached for any unmatched value. The method never substitutes the unsuffixed
                    // Template as a fallback.
                    throw new System.NotSupportedException($"{nameof(TemplateWithSize)} does not support size {iconSize}");
            }
        }

        /// <summary>
        /// TemplateWithSize returns this for no IconSize.
        /// </summary>
        public static System.Drawing.Image Template_DarkModeAware
        {
            get
            {
                return lazy_Template_DarkModeAware.Value;
            }
        }
        /// <summary>
        /// Raw TemplateGrid image, read by name only.
        /// </summary>
        public static System.Drawing.Image TemplateGrid_Raw
        {
            get
            {
                return lazy_TemplateGrid_Raw.Value;
            }
        }
        public static System.Drawing.Image TemplateGrid
        {
            get
            {
                return lazy_TemplateGrid.Value;
            }
        }
        public static System.Drawing.Image TemplateGrid_Unscaled
        {
            get
            {
                return lazy_TemplateGrid_Unscaled.Value;
            }
        }
        public static System.Drawing.Image TemplateGrid_Half
        {
            get
            {
                return lazy_TemplateGrid_Half.Value;
            }
        }
        public static System.Drawing.Image TemplateGrid_OneAndAHalf
        {
            get
            {
                return lazy_TemplateGrid_OneAndAHalf.Value;
            }
        }
        public static System.Drawing.Image TemplateGrid_Double
        {
            get
            {
                return lazy_TemplateGrid_Double.Value;
            }
        }
        /// <summary>
        /// Example: TemplateGridWithSize(IconSize.Double) returns TemplateGrid_Double, evaluating
        /// lazy_TemplateGrid_Double and no other TemplateGrid field.
        /// </summary>
        public static System.Drawing.Image TemplateGridWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return TemplateGrid_Half;
                case IconSize.SixteenPixels:
                    return TemplateGrid;
                case IconSize.Unscaled:
                    return TemplateGrid_Unscaled;
                case IconSize.OneAndAHalf:
                    return TemplateGrid_OneAndAHalf;
                case IconSize.Double:
                    return TemplateGrid_Double;
                default:
                    throw new System.NotSupportedException($"{nameof(TemplateGridWithSize)} does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Outside TemplateGridWithSize's five results.
        /// </summary>
        public static System.Drawing.Image TemplateGrid_DarkModeAware
        {
            get
            {
                return lazy_TemplateGrid_DarkModeAware.Value;
            }
        }
        /// <summary>
        /// Raw Text image, reachable only by name.
        /// </summary>
        public static System.Drawing.Image Text_Raw
        {
            get
            {
                return lazy_Text_Raw.Value;
            }
        }
        /// <summary>
        /// The unsuffixed Text is the SixteenPixels answer of TextWithSize. Inside Icons, an
        /// unqualified Text resolves to this property.
        /// </summary>
        public static System.Drawing.Image Text
        {
            get
            {
                return lazy_Text.Value;
            }
        }
        public static System.Drawing.Image Text_Unscaled
        {
            get
            {
                return lazy_Text_Unscaled.Value;
            }
        }
        public static System.Drawing.Image Text_Half
        {
            get
            {
                return lazy_Text_Half.Value;
            }
        }
        public static System.Drawing.Image Text_OneAndAHalf
        {
            get
            {
                return lazy_Text_OneAndAHalf.Value;
            }
        }
        public static System.Drawing.Image Text_Double
        {
            get
            {
                return lazy_Text_Double.Value;
            }
        }
        /// <summary>
        /// Returns Text variants only, never TextArea or TextBox ones. Example:
        /// TextWithSize(IconSize.Half) matches the first case and yields Text_Half.
        /// </summary>
        public static System.Drawing.Image TextWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return Text_Half;
                case IconSize.SixteenPixels:
                    return Text;
                case IconSize.Unscaled:
                    return Text_Unscaled;
                case IconSize.OneAndAHalf:
                    return Text_OneAndAHalf;
                case IconSize.Double:
                    return Text_Double;
                default:
                    // Every WithSize method beside this one throws the same exception type, so one
                    // catch of NotSupportedException covers a bad size from any family.
                    throw new System.NotSupportedException($"{nameof(TextWithSize)} does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Not among TextWithSize's results.
        /// </summary>
        public static System.Drawing.Image Text_DarkModeAware
        {
            get
            {
                return lazy_Text_DarkModeAware.Value;
            }
        }
        /// <summary>
        /// Raw TextArea image, outside the size switch.
        /// </summary>
        public static System.Drawing.Image TextArea_Raw
        {
            get
            {
                return lazy_TextArea_Raw.Value;
            }
        }
        public static System.Drawing.Image TextArea
        {
            get
            {
                return lazy_TextArea.Value;
            }
        }
        public static System.Drawing.Image TextArea_Unscaled
        {
            get
            {
                return lazy_TextArea_Unscaled.Value;
            }
        }
        public static System.Drawing.Image TextArea_Half
        {
            get
            {
                return lazy_TextArea_Half.Value;
            }
        }
        public static System.Drawing.Image TextArea_OneAndAHalf
        {
            get
            {
                return lazy_TextArea_OneAndAHalf.Value;
            }
        }
        public static System.Drawing.Image TextArea_Double
        {
            get
            {
                return lazy_TextArea_Double.Value;
            }
        }
        /// <summary>
        /// Example: TextAreaWithSize(IconSize.SixteenPixels) returns the unsuffixed TextArea, not
        /// TextArea_Raw and not TextArea_Unscaled.
        /// </summary>
        public static System.Drawing.Image TextAreaWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return TextArea_Half;
                case IconSize.SixteenPixels:
                    return TextArea;
                case IconSize.Unscaled:
                    return TextArea_Unscaled;
                case IconSize.OneAndAHalf:
                    return TextArea_OneAndAHalf;
                case IconSize.Double:
                    return TextArea_Double;
                default:
                    throw new System.NotSupportedException($"{nameof(TextAreaWithSize)} does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Read by name only, since TextAreaWithSize has no case for it.
        /// </summary>
        public static System.Drawing.Image TextArea_DarkModeAware
        {
            get
            {
                return lazy_TextArea_DarkModeAware.Value;
            }
        }
        /// <summary>
        /// TextBox_Raw is read only by name, because TextBoxWithSize has no case for it.
        /// </summary>
        public static System.Drawing.Image TextBox_Raw
        {
            get
            {
                return lazy_TextBox_Raw.Value;
            }
        }
        public static System.Drawing.Image TextBox
        {
            get
            {
                return lazy_TextBox.Value;
            }
        }
        public static System.Drawing.Image TextBox_Unscaled
        {
            get
            {
                return lazy_TextBox_Unscaled.Value;
            }
        }
        public static System.Drawing.Image TextBox_Half
        {
            get
            {
                return lazy_TextBox_Half.Value;
            }
        }
        public static System.Drawing.Image TextBox_OneAndAHalf
        {
            get
            {
                return lazy_TextBox_OneAndAHalf.Value;
            }
        }
        public static System.Drawing.Image TextBox_Double
        {
            get
            {
                return lazy_TextBox_Double.Value;
            }
        }
        /// <summary>
        /// Example: TextBoxWithSize(IconSize.OneAndAHalf) returns TextBox_OneAndAHalf. The argument
        /// only picks a case and is not stored anywhere.
        /// </summary>
        public static System.Drawing.Image TextBoxWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return TextBox_Half;
                case IconSize.SixteenPixels:
                    return TextBox;
                case IconSize.Unscaled:
                    return TextBox_Unscaled;
                case IconSize.OneAndAHalf:
                    return TextBox_OneAndAHalf;
                case IconSize.Double:
                    return TextBox_Double;
                default:
                    // This method returns no default, so a caller that wants a fallback image for
                    // an unsupported size has to catch this exception itself.
                    throw new System.NotSupportedException($"{nameof(TextBoxWithSize)} does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Not reachable through TextBoxWithSize.
        /// </summary>
        public static System.Drawing.Image TextBox_DarkModeAware
        {
            get
            {
                return lazy_TextBox_DarkModeAware.Value;
            }
        }
        /// <summary>
        /// ThreeDotsMenu_Raw reads its own field, lazy_ThreeDotsMenu_Raw, apart from the sized
        /// variants.
        /// </summary>
        public static System.Drawing.Image ThreeDotsMenu_Raw
        {
            get
            {
                return lazy_ThreeDotsMenu_Raw.Value;
            }
        }
        public static System.Drawing.Image ThreeDotsMenu
        {
            get
            {
                return lazy_ThreeDotsMenu.Value;
            }
        }
        public static System.Drawing.Image ThreeDotsMenu_Unscaled
        {
            get
            {
                return lazy_ThreeDotsMenu_Unscaled.Value;
            }
        }
        public static System.Drawing.Image ThreeDotsMenu_Half
        {
            get
            {
                return lazy_ThreeDotsMenu_Half.Value;
            }
        }
        public static System.Drawing.Image ThreeDotsMenu_OneAndAHalf
        {
            get
            {
                return lazy_ThreeDotsMenu_OneAndAHalf.Value;
            }
        }
        public static System.Drawing.Image ThreeDotsMenu_Double
        {
            get
            {
                return lazy_ThreeDotsMenu_Double.Value;
            }
        }
        /// <summary>
        /// Example: ThreeDotsMenuWithSize(IconSize.Unscaled) returns ThreeDotsMenu_Unscaled through
        /// lazy_ThreeDotsMenu_Unscaled.Value.
        /// </summary>
        public static System.Drawing.Image ThreeDotsMenuWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ThreeDotsMenu_Half;
                case IconSize.SixteenPixels:
                    return ThreeDotsMenu;
                case IconSize.Unscaled:
                    return ThreeDotsMenu_Unscaled;
                case IconSize.OneAndAHalf:
                    return ThreeDotsMenu_OneAndAHalf;
                case IconSize.Double:
                    return ThreeDotsMenu_Double;
                default:
                    throw new System.NotSupportedException($"{nameof(ThreeDotsMenuWithSize)} does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Outside ThreeDotsMenuWithSize's results.
        /// </summary>
        public static System.Drawing.Image ThreeDotsMenu_DarkModeAware
        {
            get
            {
                return lazy_ThreeDotsMenu_DarkModeAware.Value;
            }
        }
        /// <summary>
        /// Raw ThumbsDown image. ThumbsDown and ThumbsDownActive are separate families with
        /// separate fields.
        /// </summary>
        public static System.Drawing.Image ThumbsDown_Raw
        {
            get
            {
                return lazy_ThumbsDown_Raw.Value;
            }
        }
        public static System.Drawing.Image ThumbsDown
        {
            get
            {
                return lazy_ThumbsDown.Value;
            }
        }
        public static System.Drawing.Image ThumbsDown_Unscaled
        {
            get
            {
                return lazy_ThumbsDown_Unscaled.Value;
            }
        }
        public static System.Drawing.Image ThumbsDown_Half
        {
            get
            {
                return lazy_ThumbsDown_Half.Value;
            }
        }
        public static System.Drawing.Image ThumbsDown_OneAndAHalf
        {
            get
            {
                return lazy_ThumbsDown_OneAndAHalf.Value;
            }
        }
        public static System.Drawing.Image ThumbsDown_Double
        {
            get
            {
                return lazy_ThumbsDown_Double.Value;
            }
        }
        /// <summary>
        /// Returns ThumbsDown variants only, so a caller that swaps to the ThumbsDownActive images
        /// must call ThumbsDownActiveWithSize instead. Example: IconSize.Double gives
        /// ThumbsDown_Double.
        /// </summary>
        public static System.Drawing.Image ThumbsDownWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ThumbsDown_Half;
                case IconSize.SixteenPixels:
                    return ThumbsDown;
                case IconSize.Unscaled:
                    return ThumbsDown_Unscaled;
                case IconSize.OneAndAHalf:
                    return ThumbsDown_OneAndAHalf;
                case IconSize.Double:
                    return ThumbsDown_Double;
                default:
                    throw new System.NotSupportedException($"{nameof(ThumbsDownWithSize)} does not support size {iconSize}");
            }
        }

        /// <summary>
        /// ThumbsDownWithSize does not return this.
        /// </summary>
        public static System.Drawing.Image ThumbsDown_DarkModeAware
        {
            get
            {
                return lazy_ThumbsDown_DarkModeAware.Value;
            }
        }
        /// <summary>
        /// ThumbsDownActive_Raw is a direct read with no WithSize case.
        /// </summary>
        public static System.Drawing.Image ThumbsDownActive_Raw
        {
            get
            {
                return lazy_ThumbsDownActive_Raw.Value;
            }
        }
        public static System.Drawing.Image ThumbsDownActive
        {
            get
            {
                return lazy_ThumbsDownActive.Value;
            }
        }
        public static System.Drawing.Image ThumbsDownActive_Unscaled
        {
            get
            {
                return lazy_ThumbsDownActive_Unscaled.Value;
            }
        }
        public static System.Drawing.Image ThumbsDownActive_Half
        {
            get
            {
                return lazy_ThumbsDownActive_Half.Value;
            }
        }
        public static System.Drawing.Image ThumbsDownActive_OneAndAHalf
        {
            get
            {
                return lazy_ThumbsDownActive_OneAndAHalf.Value;
            }
        }
        public static System.Drawing.Image ThumbsDownActive_Double
        {
            get
            {
                return lazy_ThumbsDownActive_Double.Value;
            }
        }
        /// <summary>
        /// Example: ThumbsDownActiveWithSize(IconSize.Half) returns ThumbsDownActive_Half, never
        /// ThumbsDown_Half.
        /// </summary>
        public static System.Drawing.Image ThumbsDownActiveWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ThumbsDownActive_Half;
                case IconSize.SixteenPixels:
                    return ThumbsDownActive;
                case IconSize.Unscaled:
                    return ThumbsDownActive_Unscaled;
                case IconSize.OneAndAHalf:
                    return ThumbsDownActive_OneAndAHalf;
                case IconSize.Double:
                    return ThumbsDownActive_Double;
                default:
                    throw new System.NotSupportedException($"{nameof(ThumbsDownActiveWithSize)} does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Read by name only.
        /// </summary>
        public static System.Drawing.Image ThumbsDownActive_DarkModeAware
        {
            get
            {
                return lazy_ThumbsDownActive_DarkModeAware.Value;
            }
        }
        /// <summary>
        /// ThumbsUp_Raw sits outside ThumbsUpWithSize and is read by name.
        /// </summary>
        public static System.Drawing.Image ThumbsUp_Raw
        {
            get
            {
                return lazy_ThumbsUp_Raw.Value;
            }
        }
        public static System.Drawing.Image ThumbsUp
        {
            get
            {
                return lazy_ThumbsUp.Value;
            }
        }
        public static System.Drawing.Image ThumbsUp_Unscaled
        {
            get
            {
                return lazy_ThumbsUp_Unscaled.Value;
            }
        }
        public static System.Drawing.Image ThumbsUp_Half
        {
            get
            {
                return lazy_ThumbsUp_Half.Value;
            }
        }
        public static System.Drawing.Image ThumbsUp_OneAndAHalf
        {
            get
            {
                return lazy_ThumbsUp_OneAndAHalf.Value;
            }
        }
        public static System.Drawing.Image ThumbsUp_Double
        {
            get
            {
                return lazy_ThumbsUp_Double.Value;
            }
        }
        /// <summary>
        /// Example: ThumbsUpWithSize(IconSize.SixteenPixels) returns the unsuffixed ThumbsUp, and
        /// ThumbsUp_Double only for IconSize.Double.
        /// </summary>
        public static System.Drawing.Image ThumbsUpWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ThumbsUp_Half;
                case IconSize.SixteenPixels:
                    return ThumbsUp;
                case IconSize.Unscaled:
                    return ThumbsUp_Unscaled;
                case IconSize.OneAndAHalf:
                    return ThumbsUp_OneAndAHalf;
                case IconSize.Double:
                    return ThumbsUp_Double;
                default:
                    throw new System.NotSupportedException($"{nameof(ThumbsUpWithSize)} does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Outside ThumbsUpWithSize's results.
        /// </summary>
        public static System.Drawing.Image ThumbsUp_DarkModeAware
        {
            get
            {
                return lazy_ThumbsUp_DarkModeAware.Value;
            }
        }
        /// <summary>
        /// ThumbsUpActive_Raw is reachable only by name.
        /// </summary>
        public static System.Drawing.Image ThumbsUpActive_Raw
        {
            get
            {
                return lazy_ThumbsUpActive_Raw.Value;
            }
        }
        public static System.Drawing.Image ThumbsUpActive
        {
            get
            {
                return lazy_ThumbsUpActive.Value;
            }
        }
        public static System.Drawing.Image ThumbsUpActive_Unscaled
        {
            get
            {
                return lazy_ThumbsUpActive_Unscaled.Value;
            }
        }
        public static System.Drawing.Image ThumbsUpActive_Half
        {
            get
            {
                return lazy_ThumbsUpActive_Half.Value;
            }
        }
        public static System.Drawing.Image ThumbsUpActive_OneAndAHalf
        {
            get
            {
                return lazy_ThumbsUpActive_OneAndAHalf.Value;
            }
        }
        public static System.Drawing.Image ThumbsUpActive_Double
        {
            get
            {
                return lazy_ThumbsUpActive_Double.Value;
            }
        }
        /// <summary>
        /// Returns ThumbsUpActive variants only, never the plain ThumbsUp ones. Example:
        /// IconSize.OneAndAHalf gives ThumbsUpActive_OneAndAHalf.
        /// </summary>
        public static System.Drawing.Image ThumbsUpActiveWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half:
                    return ThumbsUpActive_Half;
                case IconSize.SixteenPixels:
                    return ThumbsUpActive;
                case IconSize.Unscaled:
                    return ThumbsUpActive_Unscaled;
                case IconSize.OneAndAHalf:
                    return ThumbsUpActive_OneAndAHalf;
                case IconSize.Double:
                    return ThumbsUpActive_Double;
                default:
                    throw new System.NotSupportedException($"{nameof(ThumbsUpActiveWithSize)} does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Not reachable through ThumbsUpActiveWithSize.
        /// </summary>
        public static System.Drawing.Image ThumbsUpActive_DarkModeAware
        {
            get
            {
                return lazy_ThumbsUpActive_DarkModeAware.Value;
            }
        }
        /// <summary>
        /// Raw ToolboxListPageCustomWidget image, a direct read of
        /// lazy_ToolboxListPageCustomWidget_Raw.Value.
        /// </summary>
        public static System.Drawing.Image ToolboxListPageCustomWidget_Raw
        {
            get
            {
                return lazy_ToolboxListPageCustomWidget_Raw.Value;
            }
        }
        public static System.Drawing.Image ToolboxListPageCustomWidget
        {
            get
            {
                return lazy_ToolboxListPageCustomWidget.Value;
            }
        }
        public static System.Drawing.Image ToolboxListPageCustomWidget_Unscaled
        {
            get
            {
                return lazy_ToolboxListPageCustomWidget_Unscaled.Value;
            }
        }
        /// <summary>
        /// None of the WithSize methods above returns a ToolboxListPageCustomWidget property, so
        /// callers name the variant they want. Like the others, this one is static and read-only,
        /// and its value comes entirely from lazy_ToolboxListPageCustomWidget_Half.
        /// </summary>
        public static System.Drawing.Image ToolboxListPageCustomWidget_Half
        {
            get
            {
                return lazy_ToolboxListPageCustomWidget_Half.Value;
            }
        }
    }

}
