/*
 * Exposes toolbox icons as static Image properties of the partial Icons class. Each property only
 * forwards to the Value of a matching lazy_ field, so the property itself holds no state. Icons
 * come in sets: a _Raw variant, a plain variant for Normal size, and _Unscaled, _Half,
 * _OneAndAHalf and _Double variants. Most sets also have a _DarkModeAware variant. For each icon,
 * a WithSize method turns an IconSize value into one of the five sized properties and throws
 * NotSupportedException for any other value, giving callers that hold an IconSize one call per
 * icon.
 */
using System.Drawing;

namespace Zenranix.Modeler.Theming;

public partial class Icons
{
    /// <summary>
    /// Returns whatever lazy_ToolboxListPageCustomWidget_OneAndAHalf.Value yields. The property
    /// keeps nothing of its own, so that field decides whether repeated reads build a new Image or
    /// return the same one. ToolboxListPageCustomWidgetWithSize hands this property out for
    /// IconSize.OneAndAHalf.
    /// </summary>
    public static Image ToolboxListPageCustomWidget_OneAndAHalf => lazy_ToolboxListPageCustomWidget_OneAndAHalf.Value;
    /// <summary>
    /// Same plain forwarding for the _Double variant, which ToolboxListPageCustomWidgetWithSize
    /// returns for IconSize.Double.
    /// </summary>
    public static Image ToolboxListPageCustomWidget_Double => lazy_ToolboxListPageCustomWidget_Double.Value;
    /// <summary>
    /// Picks one of the five sized ToolboxListPageCustomWidget properties from iconSize. It never
    /// returns the _DarkModeAware or a _Raw variant, so code that needs one of those must read it
    /// directly. Example: IconSize.Unscaled falls into the third case and returns
    /// ToolboxListPageCustomWidget_Unscaled.
    /// </summary>
    public static Image ToolboxListPageCustomWidgetWithSize(IconSize iconSize)
    {
        // Every case returns at once, so the order of the cases has no effect. Only the five
        // IconSize members listed are accepted, and Normal maps to the property with no suffix.
        switch (iconSize)
        {
            case IconSize.Half:
                return ToolboxListPageCustomWidget_Half;
            case IconSize.Normal:
                return ToolboxListPageCustomWidget;
            case IconSize.Unscaled:
                return ToolboxListPageCustomWidget_Unscaled;
            case IconSize.OneAndAHalf:
                return ToolboxListPageCustomWidget_OneAndAHalf;
            case IconSize.Double:
                return ToolboxListPageCustomWidget_Double;
            // Reached for any IconSize value not listed above, including an integer cast to
            // IconSize. For example, if 7 is not a named member, (IconSize)7 gives the message
            // "ToolboxListPageCustomWidgetWithSize does not support size 7", because an enum with
            // no matching name formats as its number. C# has no checked exceptions, so callers get
            // no compile-time warning of this throw.
            default:
                throw new System.NotSupportedException($"ToolboxListPageCustomWidgetWithSize does not support size {iconSize}");
        }
    }

    /// <summary>
    /// Dark-mode-aware variant of ToolboxListPageCustomWidget. It sits outside the IconSize
    /// mapping, so its pixel size is whatever its lazy_ field produces.
    /// </summary>
    public static Image ToolboxListPageCustomWidget_DarkModeAware => lazy_ToolboxListPageCustomWidget_DarkModeAware.Value;
    /// <summary>
    /// Raw ToolboxListView variant. Like the _DarkModeAware one, it cannot be reached through
    /// ToolboxListViewWithSize, so it is read only by name.
    /// </summary>
    public static Image ToolboxListView_Raw => lazy_ToolboxListView_Raw.Value;
    /// <summary>
    /// Normal-size ToolboxListView, and the result of ToolboxListViewWithSize(IconSize.Normal).
    /// </summary>
    public static Image ToolboxListView => lazy_ToolboxListView.Value;
    public static Image ToolboxListView_Unscaled => lazy_ToolboxListView_Unscaled.Value;
    /// <summary>
    /// The _Half, _OneAndAHalf and _Double properties that follow each forward to their own lazy_
    /// field. Replacing one of those fields changes only the matching size.
    /// </summary>
    public static Image ToolboxListView_Half => lazy_ToolboxListView_Half.Value;
    public static Image ToolboxListView_OneAndAHalf => lazy_ToolboxListView_OneAndAHalf.Value;
    public static Image ToolboxListView_Double => lazy_ToolboxListView_Double.Value;
    /// <summary>
    /// Maps iconSize to a ToolboxListView property. Trace: IconSize.Double skips the first four
    /// cases and returns ToolboxListView_Double, which reads lazy_ToolboxListView_Double.Value. Two
    /// calls with the same size read that property twice, so whether both get the same Image object
    /// depends on that field.
    /// </summary>
    public static Image ToolboxListViewWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return ToolboxListView_Half;
            case IconSize.Normal:
                return ToolboxListView;
            case IconSize.Unscaled:
                return ToolboxListView_Unscaled;
            case IconSize.OneAndAHalf:
                return ToolboxListView_OneAndAHalf;
            case IconSize.Double:
                return ToolboxListView_Double;
            // Any unlisted size ends here. If a member is added to IconSize, each WithSize method
            // in this file throws for it until it gets its own case.
            default:
                throw new System.NotSupportedException($"ToolboxListViewWithSize does not support size {iconSize}");
        }
    }

    /// <summary>
    /// Dark-mode-aware ToolboxListView. It has no IconSize overload, so a caller that needs both
    /// theme and size has to choose between this property and ToolboxListViewWithSize.
    /// </summary>
    public static Image ToolboxListView_DarkModeAware => lazy_ToolboxListView_DarkModeAware.Value;
    /// <summary>
    /// Raw variant of ToolboxListViewActive. This set matches the ToolboxListView set member for
    /// member, so code that switches between the two states can pass the same IconSize to either
    /// WithSize method.
    /// </summary>
    public static Image ToolboxListViewActive_Raw => lazy_ToolboxListViewActive_Raw.Value;
    /// <summary>
    /// Normal-size ToolboxListViewActive, which ToolboxListViewActiveWithSize returns for
    /// IconSize.Normal.
    /// </summary>
    public static Image ToolboxListViewActive => lazy_ToolboxListViewActive.Value;
    public static Image ToolboxListViewActive_Unscaled => lazy_ToolboxListViewActive_Unscaled.Value;
    public static Image ToolboxListViewActive_Half => lazy_ToolboxListViewActive_Half.Value;
    public static Image ToolboxListViewActive_OneAndAHalf => lazy_ToolboxListViewActive_OneAndAHalf.Value;
    public static Image ToolboxListViewActive_Double => lazy_ToolboxListViewActive_Double.Value;
    /// <summary>
    /// Same five-way mapping as ToolboxListViewWithSize, but over the ToolboxListViewActive
    /// properties. Example: IconSize.Half hits the first case and returns
    /// ToolboxListViewActive_Half.
    /// </summary>
    public static Image ToolboxListViewActiveWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return ToolboxListViewActive_Half;
            case IconSize.Normal:
                return ToolboxListViewActive;
            case IconSize.Unscaled:
                return ToolboxListViewActive_Unscaled;
            case IconSize.OneAndAHalf:
                return ToolboxListViewActive_OneAndAHalf;
            case IconSize.Double:
                return ToolboxListViewActive_Double;
            // Throws rather than falling back to the Normal image, so an unsupported size shows up
            // at the call instead of giving an image of the wrong size.
            default:
                throw new System.NotSupportedException($"ToolboxListViewActiveWithSize does not support size {iconSize}");
        }
    }

    /// <summary>
    /// Dark-mode-aware ToolboxListViewActive. It is not returned by ToolboxListViewActiveWithSize.
    /// </summary>
    public static Image ToolboxListViewActive_DarkModeAware => lazy_ToolboxListViewActive_DarkModeAware.Value;
    /// <summary>
    /// ToolboxTileDomainAnnotation set, starting with its _Raw variant, which stays outside the
    /// size mapping.
    /// </summary>
    public static Image ToolboxTileDomainAnnotation_Raw => lazy_ToolboxTileDomainAnnotation_Raw.Value;
    public static Image ToolboxTileDomainAnnotation => lazy_ToolboxTileDomainAnnotation.Value;
    public static Image ToolboxTileDomainAnnotation_Unscaled => lazy_ToolboxTileDomainAnnotation_Unscaled.Value;
    public static Image ToolboxTileDomainAnnotation_Half => lazy_ToolboxTileDomainAnnotation_Half.Value;
    public static Image ToolboxTileDomainAnnotation_OneAndAHalf => lazy_ToolboxTileDomainAnnotation_OneAndAHalf.Value;
    public static Image ToolboxTileDomainAnnotation_Double => lazy_ToolboxTileDomainAnnotation_Double.Value;
    /// <summary>
    /// Returns the ToolboxTileDomainAnnotation property that matches iconSize. For example,
    /// IconSize.OneAndAHalf returns ToolboxTileDomainAnnotation_OneAndAHalf, and a value outside
    /// the five listed members throws.
    /// </summary>
    public static Image ToolboxTileDomainAnnotationWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return ToolboxTileDomainAnnotation_Half;
            case IconSize.Normal:
                return ToolboxTileDomainAnnotation;
            case IconSize.Unscaled:
                return ToolboxTileDomainAnnotation_Unscaled;
            case IconSize.OneAndAHalf:
                return ToolboxTileDomainAnnotation_OneAndAHalf;
            case IconSize.Double:
                return ToolboxTileDomainAnnotation_Double;
            // The interpolated message holds the method name as fixed text, so a renamed method
            // keeps the old name in its message unless this string is edited too.
            default:
                throw new System.NotSupportedException($"ToolboxTileDomainAnnotationWithSize does not support size {iconSize}");
        }
    }

    /// <summary>
    /// Dark-mode-aware ToolboxTileDomainAnnotation. It is reached only by name.
    /// </summary>
    public static Image ToolboxTileDomainAnnotation_DarkModeAware => lazy_ToolboxTileDomainAnnotation_DarkModeAware.Value;
    /// <summary>
    /// ToolboxTileDomainEntity set. Its members forward to lazy_ToolboxTileDomainEntity fields with
    /// the same suffixes, and that naming is the only link between a property and its field.
    /// </summary>
    public static Image ToolboxTileDomainEntity_Raw => lazy_ToolboxTileDomainEntity_Raw.Value;
    public static Image ToolboxTileDomainEntity => lazy_ToolboxTileDomainEntity.Value;
    public static Image ToolboxTileDomainEntity_Unscaled => lazy_ToolboxTileDomainEntity_Unscaled.Value;
    public static Image ToolboxTileDomainEntity_Half => lazy_ToolboxTileDomainEntity_Half.Value;
    public static Image ToolboxTileDomainEntity_OneAndAHalf => lazy_ToolboxTileDomainEntity_OneAndAHalf.Value;
    public static Image ToolboxTileDomainEntity_Double => lazy_ToolboxTileDomainEntity_Double.Value;
    /// <summary>
    /// Maps iconSize to a ToolboxTileDomainEntity property. Trace: IconSize.Normal matches the
    /// second case and returns ToolboxTileDomainEntity, which reads
    /// lazy_ToolboxTileDomainEntity.Value.
    /// </summary>
    public static Image ToolboxTileDomainEntityWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return ToolboxTileDomainEntity_Half;
            case IconSize.Normal:
                return ToolboxTileDomainEntity;
            case IconSize.Unscaled:
                return ToolboxTileDomainEntity_Unscaled;
            case IconSize.OneAndAHalf:
                return ToolboxTileDomainEntity_OneAndAHalf;
            case IconSize.Double:
                return ToolboxTileDomainEntity_Double;
            default:
                throw new System.NotSupportedException($"ToolboxTileDomainEntityWithSize does not support size {iconSize}");
        }
    }

    /// <summary>
    /// Dark-mode-aware ToolboxTileDomainEntity. It sits outside ToolboxTileDomainEntityWithSize.
    /// </summary>
    public static Image ToolboxTileDomainEntity_DarkModeAware => lazy_ToolboxTileDomainEntity_DarkModeAware.Value;
    /// <summary>
    /// ToolboxTileDomainEntityNonPersistable is a separate set from ToolboxTileDomainEntity, with
    /// its own lazy_ fields. Choosing between the two icons is up to the caller, since nothing here
    /// links them.
    /// </summary>
    public static Image ToolboxTileDomainEntityNonPersistable_Raw => lazy_ToolboxTileDomainEntityNonPersistable_Raw.Value;
    public static Image ToolboxTileDomainEntityNonPersistable => lazy_ToolboxTileDomainEntityNonPersistable.Value;
    public static Image ToolboxTileDomainEntityNonPersistable_Unscaled => lazy_ToolboxTileDomainEntityNonPersistable_Unscaled.Value;
    public static Image ToolboxTileDomainEntityNonPersistable_Half => lazy_ToolboxTileDomainEntityNonPersistable_Half.Value;
    public static Image ToolboxTileDomainEntityNonPersistable_OneAndAHalf => lazy_ToolboxTileDomainEntityNonPersistable_OneAndAHalf.Value;
    public static Image ToolboxTileDomainEntityNonPersistable_Double => lazy_ToolboxTileDomainEntityNonPersistable_Double.Value;
    /// <summary>
    /// Five-way size mapping over the ToolboxTileDomainEntityNonPersistable properties.
    /// IconSize.Unscaled, for example, returns ToolboxTileDomainEntityNonPersistable_Unscaled.
    /// </summary>
    public static Image ToolboxTileDomainEntityNonPersistableWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return ToolboxTileDomainEntityNonPersistable_Half;
            case IconSize.Normal:
                return ToolboxTileDomainEntityNonPersistable;
            case IconSize.Unscaled:
                return ToolboxTileDomainEntityNonPersistable_Unscaled;
            case IconSize.OneAndAHalf:
                return ToolboxTileDomainEntityNonPersistable_OneAndAHalf;
            case IconSize.Double:
                return ToolboxTileDomainEntityNonPersistable_Double;
            default:
                throw new System.NotSupportedException($"ToolboxTileDomainEntityNonPersistableWithSize does not support size {iconSize}");
        }
    }

    /// <summary>
    /// Dark-mode-aware ToolboxTileDomainEntityNonPersistable, read by name only.
    /// </summary>
    public static Image ToolboxTileDomainEntityNonPersistable_DarkModeAware => lazy_ToolboxTileDomainEntityNonPersistable_DarkModeAware.Value;
    /// <summary>
    /// ToolboxTileDomainEntityView set, starting with _Raw. It has the same shape as the entity
    /// sets above it.
    /// </summary>
    public static Image ToolboxTileDomainEntityView_Raw => lazy_ToolboxTileDomainEntityView_Raw.Value;
    public static Image ToolboxTileDomainEntityView => lazy_ToolboxTileDomainEntityView.Value;
    public static Image ToolboxTileDomainEntityView_Unscaled => lazy_ToolboxTileDomainEntityView_Unscaled.Value;
    public static Image ToolboxTileDomainEntityView_Half => lazy_ToolboxTileDomainEntityView_Half.Value;
    public static Image ToolboxTileDomainEntityView_OneAndAHalf => lazy_ToolboxTileDomainEntityView_OneAndAHalf.Value;
    public static Image ToolboxTileDomainEntityView_Double => lazy_ToolboxTileDomainEntityView_Double.Value;
    /// <summary>
    /// Returns the ToolboxTileDomainEntityView property that matches iconSize. Example:
    /// IconSize.Double returns ToolboxTileDomainEntityView_Double. Unlisted values throw with this
    /// method's name in the message.
    /// </summary>
    public static Image ToolboxTileDomainEntityViewWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return ToolboxTileDomainEntityView_Half;
            case IconSize.Normal:
                return ToolboxTileDomainEntityView;
            case IconSize.Unscaled:
                return ToolboxTileDomainEntityView_Unscaled;
            case IconSize.OneAndAHalf:
                return ToolboxTileDomainEntityView_OneAndAHalf;
            case IconSize.Double:
                return ToolboxTileDomainEntityView_Double;
            default:
                throw new System.NotSupportedException($"ToolboxTileDomainEntityViewWithSize does not support size {iconSize}");
        }
    }

    /// <summary>
    /// Dark-mode-aware ToolboxTileDomainEntityView. It is not part of the size switch.
    /// </summary>
    public static Image ToolboxTileDomainEntityView_DarkModeAware => lazy_ToolboxTileDomainEntityView_DarkModeAware.Value;
    /// <summary>
    /// ToolboxTileFlowActionCounter set. From here on, the ToolboxTileFlow icons follow the same
    /// seven-property-plus-WithSize pattern.
    /// </summary>
    public static Image ToolboxTileFlowActionCounter_Raw => lazy_ToolboxTileFlowActionCounter_Raw.Value;
    public static Image ToolboxTileFlowActionCounter => lazy_ToolboxTileFlowActionCounter.Value;
    public static Image ToolboxTileFlowActionCounter_Unscaled => lazy_ToolboxTileFlowActionCounter_Unscaled.Value;
    public static Image ToolboxTileFlowActionCounter_Half => lazy_ToolboxTileFlowActionCounter_Half.Value;
    public static Image ToolboxTileFlowActionCounter_OneAndAHalf => lazy_ToolboxTileFlowActionCounter_OneAndAHalf.Value;
    public static Image ToolboxTileFlowActionCounter_Double => lazy_ToolboxTileFlowActionCounter_Double.Value;
    /// <summary>
    /// Maps iconSize to a ToolboxTileFlowActionCounter property. IconSize.Half returns
    /// ToolboxTileFlowActionCounter_Half, and anything outside the five cases throws
    /// NotSupportedException.
    /// </summary>
    public static Image ToolboxTileFlowActionCounterWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return ToolboxTileFlowActionCounter_Half;
            case IconSize.Normal:
                return ToolboxTileFlowActionCounter;
            case IconSize.Unscaled:
                return ToolboxTileFlowActionCounter_Unscaled;
            case IconSize.OneAndAHalf:
                return ToolboxTileFlowActionCounter_OneAndAHalf;
            case IconSize.Double:
                return ToolboxTileFlowActionCounter_Double;
            default:
                throw new System.NotSupportedException($"ToolboxTileFlowActionCounterWithSize does not support size {iconSize}");
        }
    }

    /// <summary>
    /// Dark-mode-aware ToolboxTileFlowActionCounter, read only by name.
    /// </summary>
    public static Image ToolboxTileFlowActionCounter_DarkModeAware => lazy_ToolboxTileFlowActionCounter_DarkModeAware.Value;
    /// <summary>
    /// ToolboxTileFlowAggregateList set. Each member is a one-line forward to its matching lazy_
    /// field.
    /// </summary>
    public static Image ToolboxTileFlowAggregateList_Raw => lazy_ToolboxTileFlowAggregateList_Raw.Value;
    public static Image ToolboxTileFlowAggregateList => lazy_ToolboxTileFlowAggregateList.Value;
    public static Image ToolboxTileFlowAggregateList_Unscaled => lazy_ToolboxTileFlowAggregateList_Unscaled.Value;
    public static Image ToolboxTileFlowAggregateList_Half => lazy_ToolboxTileFlowAggregateList_Half.Value;
    public static Image ToolboxTileFlowAggregateList_OneAndAHalf => lazy_ToolboxTileFlowAggregateList_OneAndAHalf.Value;
    public static Image ToolboxTileFlowAggregateList_Double => lazy_ToolboxTileFlowAggregateList_Double.Value;
    /// <summary>
    /// Size mapping for ToolboxTileFlowAggregateList. Example: IconSize.OneAndAHalf returns
    /// ToolboxTileFlowAggregateList_OneAndAHalf.
    /// </summary>
    public static Image ToolboxTileFlowAggregateListWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return ToolboxTileFlowAggregateList_Half;
            case IconSize.Normal:
                return ToolboxTileFlowAggregateList;
            case IconSize.Unscaled:
                return ToolboxTileFlowAggregateList_Unscaled;
            case IconSize.OneAndAHalf:
                return ToolboxTileFlowAggregateList_OneAndAHalf;
            case IconSize.Double:
                return ToolboxTileFlowAggregateList_Double;
            default:
                throw new System.NotSupportedException($"ToolboxTileFlowAggregateListWithSize does not support size {iconSize}");
        }
    }

    /// <summary>
    /// Dark-mode-aware ToolboxTileFlowAggregateList. It sits outside the IconSize switch.
    /// </summary>
    public static Image ToolboxTileFlowAggregateList_DarkModeAware => lazy_ToolboxTileFlowAggregateList_DarkModeAware.Value;
    /// <summary>
    /// ToolboxTileFlowAnnotation is a separate set from ToolboxTileDomainAnnotation, even though
    /// both names end in Annotation. Each has its own lazy_ fields and its own WithSize method.
    /// </summary>
    public static Image ToolboxTileFlowAnnotation_Raw => lazy_ToolboxTileFlowAnnotation_Raw.Value;
    public static Image ToolboxTileFlowAnnotation => lazy_ToolboxTileFlowAnnotation.Value;
    public static Image ToolboxTileFlowAnnotation_Unscaled => lazy_ToolboxTileFlowAnnotation_Unscaled.Value;
    public static Image ToolboxTileFlowAnnotation_Half => lazy_ToolboxTileFlowAnnotation_Half.Value;
    public static Image ToolboxTileFlowAnnotation_OneAndAHalf => lazy_ToolboxTileFlowAnnotation_OneAndAHalf.Value;
    public static Image ToolboxTileFlowAnnotation_Double => lazy_ToolboxTileFlowAnnotation_Double.Value;
    /// <summary>
    /// Returns the ToolboxTileFlowAnnotation property for iconSize. IconSize.Normal gives the
    /// unsuffixed ToolboxTileFlowAnnotation.
    /// </summary>
    public static Image ToolboxTileFlowAnnotationWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return ToolboxTileFlowAnnotation_Half;
            case IconSize.Normal:
                return ToolboxTileFlowAnnotation;
            case IconSize.Unscaled:
                return ToolboxTileFlowAnnotation_Unscaled;
            case IconSize.OneAndAHalf:
                return ToolboxTileFlowAnnotation_OneAndAHalf;
            case IconSize.Double:
                return ToolboxTileFlowAnnotation_Double;
            default:
                throw new System.NotSupportedException($"ToolboxTileFlowAnnotationWithSize does not support size {iconSize}");
        }
    }

    /// <summary>
    /// Dark-mode-aware ToolboxTileFlowAnnotation, reached only by name.
    /// </summary>
    public static Image ToolboxTileFlowAnnotation_DarkModeAware => lazy_ToolboxTileFlowAnnotation_DarkModeAware.Value;
    /// <summary>
    /// ToolboxTileFlowBreakEvent set, starting with the _Raw variant.
    /// </summary>
    public static Image ToolboxTileFlowBreakEvent_Raw => lazy_ToolboxTileFlowBreakEvent_Raw.Value;
    public static Image ToolboxTileFlowBreakEvent => lazy_ToolboxTileFlowBreakEvent.Value;
    public static Image ToolboxTileFlowBreakEvent_Unscaled => lazy_ToolboxTileFlowBreakEvent_Unscaled.Value;
    public static Image ToolboxTileFlowBreakEvent_Half => lazy_ToolboxTileFlowBreakEvent_Half.Value;
    public static Image ToolboxTileFlowBreakEvent_OneAndAHalf => lazy_ToolboxTileFlowBreakEvent_OneAndAHalf.Value;
    public static Image ToolboxTileFlowBreakEvent_Double => lazy_ToolboxTileFlowBreakEvent_Double.Value;
    /// <summary>
    /// Size mapping for ToolboxTileFlowBreakEvent. Example: IconSize.Unscaled returns
    /// ToolboxTileFlowBreakEvent_Unscaled, and an undefined value such as (IconSize)42 throws with
    /// 42 in the message.
    /// </summary>
    public static Image ToolboxTileFlowBreakEventWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return ToolboxTileFlowBreakEvent_Half;
            case IconSize.Normal:
                return ToolboxTileFlowBreakEvent;
            case IconSize.Unscaled:
                return ToolboxTileFlowBreakEvent_Unscaled;
            case IconSize.OneAndAHalf:
                return ToolboxTileFlowBreakEvent_OneAndAHalf;
            case IconSize.Double:
                return ToolboxTileFlowBreakEvent_Double;
            default:
                throw new System.NotSupportedException($"ToolboxTileFlowBreakEventWithSize does not support size {iconSize}");
        }
    }

    /// <summary>
    /// Dark-mode-aware ToolboxTileFlowBreakEvent. It is not part of
    /// ToolboxTileFlowBreakEventWithSize.
    /// </summary>
    public static Image ToolboxTileFlowBreakEvent_DarkModeAware => lazy_ToolboxTileFlowBreakEvent_DarkModeAware.Value;
    /// <summary>
    /// ToolboxTileFlowCallExternalAction set. It is one of several ToolboxTileFlowCall sets below,
    /// each independent of the others.
    /// </summary>
    public static Image ToolboxTileFlowCallExternalAction_Raw => lazy_ToolboxTileFlowCallExternalAction_Raw.Value;
    public static Image ToolboxTileFlowCallExternalAction => lazy_ToolboxTileFlowCallExternalAction.Value;
    public static Image ToolboxTileFlowCallExternalAction_Unscaled => lazy_ToolboxTileFlowCallExternalAction_Unscaled.Value;
    public static Image ToolboxTileFlowCallExternalAction_Half => lazy_ToolboxTileFlowCallExternalAction_Half.Value;
    public static Image ToolboxTileFlowCallExternalAction_OneAndAHalf => lazy_ToolboxTileFlowCallExternalAction_OneAndAHalf.Value;
    public static Image ToolboxTileFlowCallExternalAction_Double => lazy_ToolboxTileFlowCallExternalAction_Double.Value;
    /// <summary>
    /// Maps iconSize to a ToolboxTileFlowCallExternalAction property. IconSize.Double returns
    /// ToolboxTileFlowCallExternalAction_Double.
    /// </summary>
    public static Image ToolboxTileFlowCallExternalActionWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return ToolboxTileFlowCallExternalAction_Half;
            case IconSize.Normal:
                return ToolboxTileFlowCallExternalAction;
            case IconSize.Unscaled:
                return ToolboxTileFlowCallExternalAction_Unscaled;
            case IconSize.OneAndAHalf:
                return ToolboxTileFlowCallExternalAction_OneAndAHalf;
            case IconSize.Double:
                return ToolboxTileFlowCallExternalAction_Double;
            default:
                throw new System.NotSupportedException($"ToolboxTileFlowCallExternalActionWithSize does not support size {iconSize}");
        }
    }

    /// <summary>
    /// Dark-mode-aware ToolboxTileFlowCallExternalAction, read only by name.
    /// </summary>
    public static Image ToolboxTileFlowCallExternalAction_DarkModeAware => lazy_ToolboxTileFlowCallExternalAction_DarkModeAware.Value;
    /// <summary>
    /// ToolboxTileFlowCallNanoflow set. Its members forward to lazy_ToolboxTileFlowCallNanoflow
    /// fields with the same suffixes.
    /// </summary>
    public static Image ToolboxTileFlowCallNanoflow_Raw => lazy_ToolboxTileFlowCallNanoflow_Raw.Value;
    public static Image ToolboxTileFlowCallNanoflow => lazy_ToolboxTileFlowCallNanoflow.Value;
    public static Image ToolboxTileFlowCallNanoflow_Unscaled => lazy_ToolboxTileFlowCallNanoflow_Unscaled.Value;
    public static Image ToolboxTileFlowCallNanoflow_Half => lazy_ToolboxTileFlowCallNanoflow_Half.Value;
    public static Image ToolboxTileFlowCallNanoflow_OneAndAHalf => lazy_ToolboxTileFlowCallNanoflow_OneAndAHalf.Value;
    public static Image ToolboxTileFlowCallNanoflow_Double => lazy_ToolboxTileFlowCallNanoflow_Double.Value;
    /// <summary>
    /// Size mapping for ToolboxTileFlowCallNanoflow. Example: IconSize.Half returns
    /// ToolboxTileFlowCallNanoflow_Half.
    /// </summary>
    public static Image ToolboxTileFlowCallNanoflowWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return ToolboxTileFlowCallNanoflow_Half;
            case IconSize.Normal:
                return ToolboxTileFlowCallNanoflow;
            case IconSize.Unscaled:
                return ToolboxTileFlowCallNanoflow_Unscaled;
            case IconSize.OneAndAHalf:
                return ToolboxTileFlowCallNanoflow_OneAndAHalf;
            case IconSize.Double:
                return ToolboxTileFlowCallNanoflow_Double;
            default:
                throw new System.NotSupportedException($"ToolboxTileFlowCallNanoflowWithSize does not support size {iconSize}");
        }
    }

    /// <summary>
    /// Dark-mode-aware ToolboxTileFlowCallNanoflow. It sits outside the size switch.
    /// </summary>
    public static Image ToolboxTileFlowCallNanoflow_DarkModeAware => lazy_ToolboxTileFlowCallNanoflow_DarkModeAware.Value;
    /// <summary>
    /// ToolboxTileFlowCallRestOperation set. It is kept apart from ToolboxTileFlowCallRestService,
    /// which has its own properties and its own WithSize method.
    /// </summary>
    public static Image ToolboxTileFlowCallRestOperation_Raw => lazy_ToolboxTileFlowCallRestOperation_Raw.Value;
    public static Image ToolboxTileFlowCallRestOperation => lazy_ToolboxTileFlowCallRestOperation.Value;
    public static Image ToolboxTileFlowCallRestOperation_Unscaled => lazy_ToolboxTileFlowCallRestOperation_Unscaled.Value;
    public static Image ToolboxTileFlowCallRestOperation_Half => lazy_ToolboxTileFlowCallRestOperation_Half.Value;
    public static Image ToolboxTileFlowCallRestOperation_OneAndAHalf => lazy_ToolboxTileFlowCallRestOperation_OneAndAHalf.Value;
    public static Image ToolboxTileFlowCallRestOperation_Double => lazy_ToolboxTileFlowCallRestOperation_Double.Value;
    /// <summary>
    /// Returns the ToolboxTileFlowCallRestOperation property for iconSize. IconSize.Normal gives
    /// the unsuffixed property.
    /// </summary>
    public static Image ToolboxTileFlowCallRestOperationWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return ToolboxTileFlowCallRestOperation_Half;
            case IconSize.Normal:
                return ToolboxTileFlowCallRestOperation;
            case IconSize.Unscaled:
                return ToolboxTileFlowCallRestOperation_Unscaled;
            case IconSize.OneAndAHalf:
                return ToolboxTileFlowCallRestOperation_OneAndAHalf;
            case IconSize.Double:
                return ToolboxTileFlowCallRestOperation_Double;
            default:
                throw new System.NotSupportedException($"ToolboxTileFlowCallRestOperationWithSize does not support size {iconSize}");
        }
    }

    /// <summary>
    /// Dark-mode-aware ToolboxTileFlowCallRestOperation, reached only by name.
    /// </summary>
    public static Image ToolboxTileFlowCallRestOperation_DarkModeAware => lazy_ToolboxTileFlowCallRestOperation_DarkModeAware.Value;
    /// <summary>
    /// ToolboxTileFlowCallRestService set, starting with its _Raw variant.
    /// </summary>
    public static Image ToolboxTileFlowCallRestService_Raw => lazy_ToolboxTileFlowCallRestService_Raw.Value;
    public static Image ToolboxTileFlowCallRestService => lazy_ToolboxTileFlowCallRestService.Value;
    public static Image ToolboxTileFlowCallRestService_Unscaled => lazy_ToolboxTileFlowCallRestService_Unscaled.Value;
    public static Image ToolboxTileFlowCallRestService_Half => lazy_ToolboxTileFlowCallRestService_Half.Value;
    public static Image ToolboxTileFlowCallRestService_OneAndAHalf => lazy_ToolboxTileFlowCallRestService_OneAndAHalf.Value;
    public static Image ToolboxTileFlowCallRestService_Double => lazy_ToolboxTileFlowCallRestService_Double.Value;
    /// <summary>
    /// Size mapping for ToolboxTileFlowCallRestService. IconSize.OneAndAHalf returns
    /// ToolboxTileFlowCallRestService_OneAndAHalf, and unlisted values throw.
    /// </summary>
    public static Image ToolboxTileFlowCallRestServiceWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return ToolboxTileFlowCallRestService_Half;
            case IconSize.Normal:
                return ToolboxTileFlowCallRestService;
            case IconSize.Unscaled:
                return ToolboxTileFlowCallRestService_Unscaled;
            case IconSize.OneAndAHalf:
                return ToolboxTileFlowCallRestService_OneAndAHalf;
            case IconSize.Double:
                return ToolboxTileFlowCallRestService_Double;
            default:
                throw new System.NotSupportedException($"ToolboxTileFlowCallRestServiceWithSize does not support size {iconSize}");
        }
    }

    /// <summary>
    /// Dark-mode-aware ToolboxTileFlowCallRestService. It is not returned by the WithSize method.
    /// </summary>
    public static Image ToolboxTileFlowCallRestService_DarkModeAware => lazy_ToolboxTileFlowCallRestService_DarkModeAware.Value;
    /// <summary>
    /// ToolboxTileFlowCallWebService set. Each member is a plain forward to its lazy_ field.
    /// </summary>
    public static Image ToolboxTileFlowCallWebService_Raw => lazy_ToolboxTileFlowCallWebService_Raw.Value;
    public static Image ToolboxTileFlowCallWebService => lazy_ToolboxTileFlowCallWebService.Value;
    public static Image ToolboxTileFlowCallWebService_Unscaled => lazy_ToolboxTileFlowCallWebService_Unscaled.Value;
    public static Image ToolboxTileFlowCallWebService_Half => lazy_ToolboxTileFlowCallWebService_Half.Value;
    public static Image ToolboxTileFlowCallWebService_OneAndAHalf => lazy_ToolboxTileFlowCallWebService_OneAndAHalf.Value;
    public static Image ToolboxTileFlowCallWebService_Double => lazy_ToolboxTileFlowCallWebService_Double.Value;
    /// <summary>
    /// Maps iconSize to a ToolboxTileFlowCallWebService property. Example: IconSize.Unscaled
    /// returns ToolboxTileFlowCallWebService_Unscaled.
    /// </summary>
    public static Image ToolboxTileFlowCallWebServiceWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return ToolboxTileFlowCallWebService_Half;
            case IconSize.Normal:
                return ToolboxTileFlowCallWebService;
            case IconSize.Unscaled:
                return ToolboxTileFlowCallWebService_Unscaled;
            case IconSize.OneAndAHalf:
                return ToolboxTileFlowCallWebService_OneAndAHalf;
            case IconSize.Double:
                return ToolboxTileFlowCallWebService_Double;
            default:
                throw new System.NotSupportedException($"ToolboxTileFlowCallWebServiceWithSize does not support size {iconSize}");
        }
    }

    /// <summary>
    /// Dark-mode-aware ToolboxTileFlowCallWebService, read only by name.
    /// </summary>
    public static Image ToolboxTileFlowCallWebService_DarkModeAware => lazy_ToolboxTileFlowCallWebService_DarkModeAware.Value;
    /// <summary>
    /// ToolboxTileFlowCallWorkflow set. In this file it has the _Raw variant, the five sized
    /// variants and the WithSize method, and no _DarkModeAware property.
    /// </summary>
    public static Image ToolboxTileFlowCallWorkflow_Raw => lazy_ToolboxTileFlowCallWorkflow_Raw.Value;
    public static Image ToolboxTileFlowCallWorkflow => lazy_ToolboxTileFlowCallWorkflow.Value;
    public static Image ToolboxTileFlowCallWorkflow_Unscaled => lazy_ToolboxTileFlowCallWorkflow_Unscaled.Value;
    public static Image ToolboxTileFlowCallWorkflow_Half => lazy_ToolboxTileFlowCallWorkflow_Half.Value;
    public static Image ToolboxTileFlowCallWorkflow_OneAndAHalf => lazy_ToolboxTileFlowCallWorkflow_OneAndAHalf.Value;
    public static Image ToolboxTileFlowCallWorkflow_Double => lazy_ToolboxTileFlowCallWorkflow_Double.Value;
    /// <summary>
    /// Returns the ToolboxTileFlowCallWorkflow property for iconSize. Trace: IconSize.Double
    /// returns ToolboxTileFlowCallWorkflow_Double, which reads
    /// lazy_ToolboxTileFlowCallWorkflow_Double.Value. Any value outside the five cases throws
    /// NotSupportedException naming this method.
    /// </summary>
    public static Image ToolboxTileFlowCallWorkflowWithSize(IconSize iconSize)
    {
        switch (iconSize)
        {
            case IconSize.Half:
                return ToolboxTileFlowCallWorkflow_Half;
            case IconSize.Normal:
                return ToolboxTileFlowCallWorkflow;
            case IconSize.Unscaled:
                return ToolboxTileFlowCallWorkflow_Unscaled;
            case IconSize.OneAndAHalf:
                return ToolboxTileFlowCallWorkflow_OneAndAHalf;
            case IconSize.Double:
                return ToolboxTileFlowCallWorkflow_Double;
            // As in every WithSize method here, the switch has no fallback image, so callers
            // passing sizes from outside input should expect this exception.
            default:
                throw new System.NotSupportedException($"ToolboxTileFlowCallWorkflowWithSize does not support size {iconSize}");
        }
    }
}
