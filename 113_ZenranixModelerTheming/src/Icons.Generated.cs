/*
 * Publishes icon images as static Image properties on the partial Icons class, grouped by icon
 * name with the suffixes _Raw, none, _Unscaled, _Half, _OneAndAHalf, _Double and _DarkModeAware.
 * Every property is an expression-bodied getter that returns the Value of its own matching lazy_
 * field, and those fields are the only state these members share. For most icons a WithSize method
 * turns an IconSize into one of the five sized properties, so callers can pick the size at run
 * time instead of naming a property. The _Raw and _DarkModeAware variants can only be reached by
 * name, because no WithSize arm returns them.
 */
using System;
using System.Drawing;


namespace Zenranix.Modeler.Theming;

public partial class Icons
{
    /// <summary>
    /// Reads lazy_Connect_DarkModeAware.Value on every access. The getter stores nothing itself, so
    /// callers get whatever the field yields.
    /// </summary>
    public static Image Connect_DarkModeAware => lazy_Connect_DarkModeAware.Value;
    /// <summary>
    /// The _Raw image comes from its own field, separate from the five sized fields.
    /// ConnectorWithSize never returns it, so code that wants it must name this property directly.
    /// </summary>
    public static Image Connector_Raw => lazy_Connector_Raw.Value;
    /// <summary>
    /// The unsuffixed property is what IconSize.Regular resolves to in ConnectorWithSize. It is
    /// backed by lazy_Connector, which is a different field from lazy_Connector_Unscaled.
    /// </summary>
    public static Image Connector => lazy_Connector.Value;
    /// <summary>
    /// Unscaled is a separate property from the unsuffixed one, so IconSize.Unscaled and
    /// IconSize.Regular return images from two different fields for the same icon.
    /// </summary>
    public static Image Connector_Unscaled => lazy_Connector_Unscaled.Value;
    public static Image Connector_Half => lazy_Connector_Half.Value;
    public static Image Connector_OneAndAHalf => lazy_Connector_OneAndAHalf.Value;
    public static Image Connector_Double => lazy_Connector_Double.Value;
    /// <summary>
    /// Maps the requested size to one of the five sized Connector properties by switch; for
    /// example, ConnectorWithSize(IconSize.OneAndAHalf) returns Connector_OneAndAHalf, which reads
    /// lazy_Connector_OneAndAHalf.Value. Any value not matched by the five arms, such as a cast
    /// (IconSize)99, throws NotSupportedException with the message "ConnectorWithSize does not
    /// support size 99", because an undefined enum value formats as its number.
    /// </summary>
    public static Image ConnectorWithSize(IconSize iconSize) => iconSize switch
    {
        IconSize.Half => Connector_Half,
        IconSize.Regular => Connector,
        IconSize.Unscaled => Connector_Unscaled,
        IconSize.OneAndAHalf => Connector_OneAndAHalf,
        IconSize.Double => Connector_Double,
        _ => throw new NotSupportedException($"ConnectorWithSize does not support size {iconSize}")
    };
    /// <summary>
    /// The dark-mode-aware Connector image is not among the sizes ConnectorWithSize can return, so
    /// callers that choose between it and a sized image must make that choice themselves.
    /// </summary>
    public static Image Connector_DarkModeAware => lazy_Connector_DarkModeAware.Value;
    /// <summary>
    /// ConnectorKit repeats the Connector layout: _Raw, unsuffixed, four suffixed sizes, a WithSize
    /// switch and a _DarkModeAware image, each property reading its own lazy_ConnectorKit field.
    /// </summary>
    public static Image ConnectorKit_Raw => lazy_ConnectorKit_Raw.Value;
    public static Image ConnectorKit => lazy_ConnectorKit.Value;
    public static Image ConnectorKit_Unscaled => lazy_ConnectorKit_Unscaled.Value;
    public static Image ConnectorKit_Half => lazy_ConnectorKit_Half.Value;
    public static Image ConnectorKit_OneAndAHalf => lazy_ConnectorKit_OneAndAHalf.Value;
    public static Image ConnectorKit_Double => lazy_ConnectorKit_Double.Value;
    /// <summary>
    /// Same mapping as ConnectorWithSize but over the ConnectorKit properties; IconSize.Half yields
    /// ConnectorKit_Half. Adding an IconSize member means adding an arm here and in every sibling
    /// switch, otherwise that size throws NotSupportedException.
    /// </summary>
    public static Image ConnectorKitWithSize(IconSize iconSize) => iconSize switch
    {
        IconSize.Half => ConnectorKit_Half,
        IconSize.Regular => ConnectorKit,
        IconSize.Unscaled => ConnectorKit_Unscaled,
        IconSize.OneAndAHalf => ConnectorKit_OneAndAHalf,
        IconSize.Double => ConnectorKit_Double,
        _ => throw new NotSupportedException($"ConnectorKitWithSize does not support size {iconSize}")
    };
    /// <summary>
    /// Returns lazy_ConnectorKit_DarkModeAware.Value and, like every _DarkModeAware property here,
    /// sits outside the WithSize switch.
    /// </summary>
    public static Image ConnectorKit_DarkModeAware => lazy_ConnectorKit_DarkModeAware.Value;
    /// <summary>
    /// Raw ConnectorType image, readable only by name, since no switch arm refers to it.
    /// </summary>
    public static Image ConnectorType_Raw => lazy_ConnectorType_Raw.Value;
    public static Image ConnectorType => lazy_ConnectorType.Value;
    public static Image ConnectorType_Unscaled => lazy_ConnectorType_Unscaled.Value;
    public static Image ConnectorType_Half => lazy_ConnectorType_Half.Value;
    public static Image ConnectorType_OneAndAHalf => lazy_ConnectorType_OneAndAHalf.Value;
    public static Image ConnectorType_Double => lazy_ConnectorType_Double.Value;
    /// <summary>
    /// Trace: ConnectorTypeWithSize(IconSize.Regular) takes the second arm and returns
    /// ConnectorType, the unsuffixed property, not ConnectorType_Unscaled. The switch reads the
    /// property again on each call, so it adds no caching beyond what the field gives.
    /// </summary>
    public static Image ConnectorTypeWithSize(IconSize iconSize) => iconSize switch
    {
        IconSize.Half => ConnectorType_Half,
        IconSize.Regular => ConnectorType,
        IconSize.Unscaled => ConnectorType_Unscaled,
        IconSize.OneAndAHalf => ConnectorType_OneAndAHalf,
        IconSize.Double => ConnectorType_Double,
        _ => throw new NotSupportedException($"ConnectorTypeWithSize does not support size {iconSize}")
    };
    /// <summary>
    /// Dark-mode-aware ConnectorType image, fetched through its own field on each read.
    /// </summary>
    public static Image ConnectorType_DarkModeAware => lazy_ConnectorType_DarkModeAware.Value;
    public static Image Constant_Raw => lazy_Constant_Raw.Value;
    public static Image Constant => lazy_Constant.Value;
    public static Image Constant_Unscaled => lazy_Constant_Unscaled.Value;
    public static Image Constant_Half => lazy_Constant_Half.Value;
    public static Image Constant_OneAndAHalf => lazy_Constant_OneAndAHalf.Value;
    public static Image Constant_Double => lazy_Constant_Double.Value;
    /// <summary>
    /// Selects among the Constant sizes; ConstantWithSize(IconSize.Double) returns Constant_Double.
    /// The thrown message embeds this method's name, so a failure log shows which icon group was
    /// asked for an unsupported size.
    /// </summary>
    public static Image ConstantWithSize(IconSize iconSize) => iconSize switch
    {
        IconSize.Half => Constant_Half,
        IconSize.Regular => Constant,
        IconSize.Unscaled => Constant_Unscaled,
        IconSize.OneAndAHalf => Constant_OneAndAHalf,
        IconSize.Double => Constant_Double,
        _ => throw new NotSupportedException($"ConstantWithSize does not support size {iconSize}")
    };
    /// <summary>
    /// Dark-mode-aware Constant image; no size variants of it exist among these properties, so it
    /// is returned at whatever size the field holds.
    /// </summary>
    public static Image Constant_DarkModeAware => lazy_Constant_DarkModeAware.Value;
    public static Image ConsumedExternalDatabase_Raw => lazy_ConsumedExternalDatabase_Raw.Value;
    public static Image ConsumedExternalDatabase => lazy_ConsumedExternalDatabase.Value;
    public static Image ConsumedExternalDatabase_Unscaled => lazy_ConsumedExternalDatabase_Unscaled.Value;
    public static Image ConsumedExternalDatabase_Half => lazy_ConsumedExternalDatabase_Half.Value;
    public static Image ConsumedExternalDatabase_OneAndAHalf => lazy_ConsumedExternalDatabase_OneAndAHalf.Value;
    public static Image ConsumedExternalDatabase_Double => lazy_ConsumedExternalDatabase_Double.Value;
    /// <summary>
    /// The switch tests the arms in a fixed order (Half, Regular, Unscaled, OneAndAHalf, Double),
    /// but that order does not change the result, because each arm matches one distinct constant
    /// and the discard comes last.
    /// </summary>
    public static Image ConsumedExternalDatabaseWithSize(IconSize iconSize) => iconSize switch
    {
        IconSize.Half => ConsumedExternalDatabase_Half,
        IconSize.Regular => ConsumedExternalDatabase,
        IconSize.Unscaled => ConsumedExternalDatabase_Unscaled,
        IconSize.OneAndAHalf => ConsumedExternalDatabase_OneAndAHalf,
        IconSize.Double => ConsumedExternalDatabase_Double,
        _ => throw new NotSupportedException($"ConsumedExternalDatabaseWithSize does not support size {iconSize}")
    };
    /// <summary>
    /// ConsumedExternalDatabase dark-mode-aware image, read through
    /// lazy_ConsumedExternalDatabase_DarkModeAware.Value.
    /// </summary>
    public static Image ConsumedExternalDatabase_DarkModeAware => lazy_ConsumedExternalDatabase_DarkModeAware.Value;
    public static Image ConsumedODataService_Raw => lazy_ConsumedODataService_Raw.Value;
    public static Image ConsumedODataService => lazy_ConsumedODataService.Value;
    public static Image ConsumedODataService_Unscaled => lazy_ConsumedODataService_Unscaled.Value;
    public static Image ConsumedODataService_Half => lazy_ConsumedODataService_Half.Value;
    public static Image ConsumedODataService_OneAndAHalf => lazy_ConsumedODataService_OneAndAHalf.Value;
    public static Image ConsumedODataService_Double => lazy_ConsumedODataService_Double.Value;
    /// <summary>
    /// ConsumedODataServiceWithSize(IconSize.Unscaled) returns ConsumedODataService_Unscaled. Sizes
    /// outside the five arms throw rather than falling back to the Regular image.
    /// </summary>
    public static Image ConsumedODataServiceWithSize(IconSize iconSize) => iconSize switch
    {
        IconSize.Half => ConsumedODataService_Half,
        IconSize.Regular => ConsumedODataService,
        IconSize.Unscaled => ConsumedODataService_Unscaled,
        IconSize.OneAndAHalf => ConsumedODataService_OneAndAHalf,
        IconSize.Double => ConsumedODataService_Double,
        _ => throw new NotSupportedException($"ConsumedODataServiceWithSize does not support size {iconSize}")
    };
    /// <summary>
    /// Kept apart from the sized ConsumedODataService properties, so no IconSize value reaches it.
    /// </summary>
    public static Image ConsumedODataService_DarkModeAware => lazy_ConsumedODataService_DarkModeAware.Value;
    public static Image ConsumedRestService_Raw => lazy_ConsumedRestService_Raw.Value;
    public static Image ConsumedRestService => lazy_ConsumedRestService.Value;
    public static Image ConsumedRestService_Unscaled => lazy_ConsumedRestService_Unscaled.Value;
    public static Image ConsumedRestService_Half => lazy_ConsumedRestService_Half.Value;
    public static Image ConsumedRestService_OneAndAHalf => lazy_ConsumedRestService_OneAndAHalf.Value;
    public static Image ConsumedRestService_Double => lazy_ConsumedRestService_Double.Value;
    /// <summary>
    /// For ConsumedRestService, IconSize.Half returns ConsumedRestService_Half. Nothing is resized
    /// here: each size names a separately stored image.
    /// </summary>
    public static Image ConsumedRestServiceWithSize(IconSize iconSize) => iconSize switch
    {
        IconSize.Half => ConsumedRestService_Half,
        IconSize.Regular => ConsumedRestService,
        IconSize.Unscaled => ConsumedRestService_Unscaled,
        IconSize.OneAndAHalf => ConsumedRestService_OneAndAHalf,
        IconSize.Double => ConsumedRestService_Double,
        _ => throw new NotSupportedException($"ConsumedRestServiceWithSize does not support size {iconSize}")
    };
    public static Image ConsumedRestService_DarkModeAware => lazy_ConsumedRestService_DarkModeAware.Value;
    public static Image ConsumedWebService_Raw => lazy_ConsumedWebService_Raw.Value;
    public static Image ConsumedWebService => lazy_ConsumedWebService.Value;
    public static Image ConsumedWebService_Unscaled => lazy_ConsumedWebService_Unscaled.Value;
    public static Image ConsumedWebService_Half => lazy_ConsumedWebService_Half.Value;
    public static Image ConsumedWebService_OneAndAHalf => lazy_ConsumedWebService_OneAndAHalf.Value;
    public static Image ConsumedWebService_Double => lazy_ConsumedWebService_Double.Value;
    /// <summary>
    /// An unsupported size surfaces as NotSupportedException, not ArgumentOutOfRangeException, so
    /// callers that catch only the latter will not handle it.
    /// </summary>
    public static Image ConsumedWebServiceWithSize(IconSize iconSize) => iconSize switch
    {
        IconSize.Half => ConsumedWebService_Half,
        IconSize.Regular => ConsumedWebService,
        IconSize.Unscaled => ConsumedWebService_Unscaled,
        IconSize.OneAndAHalf => ConsumedWebService_OneAndAHalf,
        IconSize.Double => ConsumedWebService_Double,
        _ => throw new NotSupportedException($"ConsumedWebServiceWithSize does not support size {iconSize}")
    };
    public static Image ConsumedWebService_DarkModeAware => lazy_ConsumedWebService_DarkModeAware.Value;
    public static Image Copy_Raw => lazy_Copy_Raw.Value;
    public static Image Copy => lazy_Copy.Value;
    public static Image Copy_Unscaled => lazy_Copy_Unscaled.Value;
    public static Image Copy_Half => lazy_Copy_Half.Value;
    public static Image Copy_OneAndAHalf => lazy_Copy_OneAndAHalf.Value;
    public static Image Copy_Double => lazy_Copy_Double.Value;
    /// <summary>
    /// CopyWithSize(IconSize.OneAndAHalf) resolves to Copy_OneAndAHalf, which returns
    /// lazy_Copy_OneAndAHalf.Value.
    /// </summary>
    public static Image CopyWithSize(IconSize iconSize) => iconSize switch
    {
        IconSize.Half => Copy_Half,
        IconSize.Regular => Copy,
        IconSize.Unscaled => Copy_Unscaled,
        IconSize.OneAndAHalf => Copy_OneAndAHalf,
        IconSize.Double => Copy_Double,
        _ => throw new NotSupportedException($"CopyWithSize does not support size {iconSize}")
    };
    public static Image Copy_DarkModeAware => lazy_Copy_DarkModeAware.Value;
    public static Image CopyStyling_Raw => lazy_CopyStyling_Raw.Value;
    public static Image CopyStyling => lazy_CopyStyling.Value;
    public static Image CopyStyling_Unscaled => lazy_CopyStyling_Unscaled.Value;
    public static Image CopyStyling_Half => lazy_CopyStyling_Half.Value;
    public static Image CopyStyling_OneAndAHalf => lazy_CopyStyling_OneAndAHalf.Value;
    public static Image CopyStyling_Double => lazy_CopyStyling_Double.Value;
    /// <summary>
    /// The discard arm catches every IconSize value not listed, so no unmatched value can fall
    /// through to some default CopyStyling image.
    /// </summary>
    public static Image CopyStylingWithSize(IconSize iconSize) => iconSize switch
    {
        IconSize.Half => CopyStyling_Half,
        IconSize.Regular => CopyStyling,
        IconSize.Unscaled => CopyStyling_Unscaled,
        IconSize.OneAndAHalf => CopyStyling_OneAndAHalf,
        IconSize.Double => CopyStyling_Double,
        _ => throw new NotSupportedException($"CopyStylingWithSize does not support size {iconSize}")
    };
    public static Image CopyStyling_DarkModeAware => lazy_CopyStyling_DarkModeAware.Value;
    public static Image CreateRight_Raw => lazy_CreateRight_Raw.Value;
    public static Image CreateRight => lazy_CreateRight.Value;
    public static Image CreateRight_Unscaled => lazy_CreateRight_Unscaled.Value;
    public static Image CreateRight_Half => lazy_CreateRight_Half.Value;
    public static Image CreateRight_OneAndAHalf => lazy_CreateRight_OneAndAHalf.Value;
    public static Image CreateRight_Double => lazy_CreateRight_Double.Value;
    /// <summary>
    /// CreateRightWithSize(IconSize.Double) returns CreateRight_Double. The other four arms follow
    /// the same suffix-to-size pairing as every switch in this class.
    /// </summary>
    public static Image CreateRightWithSize(IconSize iconSize) => iconSize switch
    {
        IconSize.Half => CreateRight_Half,
        IconSize.Regular => CreateRight,
        IconSize.Unscaled => CreateRight_Unscaled,
        IconSize.OneAndAHalf => CreateRight_OneAndAHalf,
        IconSize.Double => CreateRight_Double,
        _ => throw new NotSupportedException($"CreateRightWithSize does not support size {iconSize}")
    };
    public static Image CreateRight_DarkModeAware => lazy_CreateRight_DarkModeAware.Value;
    public static Image Critical_Raw => lazy_Critical_Raw.Value;
    public static Image Critical => lazy_Critical.Value;
    public static Image Critical_Unscaled => lazy_Critical_Unscaled.Value;
    public static Image Critical_Half => lazy_Critical_Half.Value;
    public static Image Critical_OneAndAHalf => lazy_Critical_OneAndAHalf.Value;
    public static Image Critical_Double => lazy_Critical_Double.Value;
    /// <summary>
    /// Critical switch: IconSize.Regular gives Critical and IconSize.Unscaled gives
    /// Critical_Unscaled, two distinct fields.
    /// </summary>
    public static Image CriticalWithSize(IconSize iconSize) => iconSize switch
    {
        IconSize.Half => Critical_Half,
        IconSize.Regular => Critical,
        IconSize.Unscaled => Critical_Unscaled,
        IconSize.OneAndAHalf => Critical_OneAndAHalf,
        IconSize.Double => Critical_Double,
        _ => throw new NotSupportedException($"CriticalWithSize does not support size {iconSize}")
    };
    public static Image Critical_DarkModeAware => lazy_Critical_DarkModeAware.Value;
    public static Image CriticalOrange_Raw => lazy_CriticalOrange_Raw.Value;
    public static Image CriticalOrange => lazy_CriticalOrange.Value;
    public static Image CriticalOrange_Unscaled => lazy_CriticalOrange_Unscaled.Value;
    public static Image CriticalOrange_Half => lazy_CriticalOrange_Half.Value;
    public static Image CriticalOrange_OneAndAHalf => lazy_CriticalOrange_OneAndAHalf.Value;
    public static Image CriticalOrange_Double => lazy_CriticalOrange_Double.Value;
    /// <summary>
    /// CriticalOrange has its own fields and switch, so its images do not depend on the Critical
    /// ones even though the names share a prefix.
    /// </summary>
    public static Image CriticalOrangeWithSize(IconSize iconSize) => iconSize switch
    {
        IconSize.Half => CriticalOrange_Half,
        IconSize.Regular => CriticalOrange,
        IconSize.Unscaled => CriticalOrange_Unscaled,
        IconSize.OneAndAHalf => CriticalOrange_OneAndAHalf,
        IconSize.Double => CriticalOrange_Double,
        _ => throw new NotSupportedException($"CriticalOrangeWithSize does not support size {iconSize}")
    };
    public static Image CriticalOrange_DarkModeAware => lazy_CriticalOrange_DarkModeAware.Value;
    public static Image CrossAssociations_Raw => lazy_CrossAssociations_Raw.Value;
    public static Image CrossAssociations => lazy_CrossAssociations.Value;
    public static Image CrossAssociations_Unscaled => lazy_CrossAssociations_Unscaled.Value;
    public static Image CrossAssociations_Half => lazy_CrossAssociations_Half.Value;
    public static Image CrossAssociations_OneAndAHalf => lazy_CrossAssociations_OneAndAHalf.Value;
    public static Image CrossAssociations_Double => lazy_CrossAssociations_Double.Value;
    /// <summary>
    /// CrossAssociationsWithSize(IconSize.Half) returns CrossAssociations_Half; an out-of-range
    /// size throws with "CrossAssociationsWithSize" in the message.
    /// </summary>
    public static Image CrossAssociationsWithSize(IconSize iconSize) => iconSize switch
    {
        IconSize.Half => CrossAssociations_Half,
        IconSize.Regular => CrossAssociations,
        IconSize.Unscaled => CrossAssociations_Unscaled,
        IconSize.OneAndAHalf => CrossAssociations_OneAndAHalf,
        IconSize.Double => CrossAssociations_Double,
        _ => throw new NotSupportedException($"CrossAssociationsWithSize does not support size {iconSize}")
    };
    public static Image CrossAssociations_DarkModeAware => lazy_CrossAssociations_DarkModeAware.Value;
    public static Image Cursor_Raw => lazy_Cursor_Raw.Value;
    public static Image Cursor => lazy_Cursor.Value;
    public static Image Cursor_Unscaled => lazy_Cursor_Unscaled.Value;
    public static Image Cursor_Half => lazy_Cursor_Half.Value;
    public static Image Cursor_OneAndAHalf => lazy_Cursor_OneAndAHalf.Value;
    public static Image Cursor_Double => lazy_Cursor_Double.Value;
    /// <summary>
    /// Cursor sizes map the same way; Cursor_DarkModeAware and Cursor_Raw stay reachable only by
    /// name.
    /// </summary>
    public static Image CursorWithSize(IconSize iconSize) => iconSize switch
    {
        IconSize.Half => Cursor_Half,
        IconSize.Regular => Cursor,
        IconSize.Unscaled => Cursor_Unscaled,
        IconSize.OneAndAHalf => Cursor_OneAndAHalf,
        IconSize.Double => Cursor_Double,
        _ => throw new NotSupportedException($"CursorWithSize does not support size {iconSize}")
    };
    public static Image Cursor_DarkModeAware => lazy_Cursor_DarkModeAware.Value;
    public static Image CustomerKnowledgeBase_Raw => lazy_CustomerKnowledgeBase_Raw.Value;
    public static Image CustomerKnowledgeBase => lazy_CustomerKnowledgeBase.Value;
    public static Image CustomerKnowledgeBase_Unscaled => lazy_CustomerKnowledgeBase_Unscaled.Value;
    public static Image CustomerKnowledgeBase_Half => lazy_CustomerKnowledgeBase_Half.Value;
    public static Image CustomerKnowledgeBase_OneAndAHalf => lazy_CustomerKnowledgeBase_OneAndAHalf.Value;
    public static Image CustomerKnowledgeBase_Double => lazy_CustomerKnowledgeBase_Double.Value;
    /// <summary>
    /// CustomerKnowledgeBaseWithSize(IconSize.OneAndAHalf) returns
    /// CustomerKnowledgeBase_OneAndAHalf, which reads its own lazy_ field.
    /// </summary>
    public static Image CustomerKnowledgeBaseWithSize(IconSize iconSize) => iconSize switch
    {
        IconSize.Half => CustomerKnowledgeBase_Half,
        IconSize.Regular => CustomerKnowledgeBase,
        IconSize.Unscaled => CustomerKnowledgeBase_Unscaled,
        IconSize.OneAndAHalf => CustomerKnowledgeBase_OneAndAHalf,
        IconSize.Double => CustomerKnowledgeBase_Double,
        _ => throw new NotSupportedException($"CustomerKnowledgeBaseWithSize does not support size {iconSize}")
    };
    public static Image CustomerKnowledgeBase_DarkModeAware => lazy_CustomerKnowledgeBase_DarkModeAware.Value;
    public static Image CustomWidgetContainer_Raw => lazy_CustomWidgetContainer_Raw.Value;
    public static Image CustomWidgetContainer => lazy_CustomWidgetContainer.Value;
    public static Image CustomWidgetContainer_Unscaled => lazy_CustomWidgetContainer_Unscaled.Value;
    public static Image CustomWidgetContainer_Half => lazy_CustomWidgetContainer_Half.Value;
    public static Image CustomWidgetContainer_OneAndAHalf => lazy_CustomWidgetContainer_OneAndAHalf.Value;
    public static Image CustomWidgetContainer_Double => lazy_CustomWidgetContainer_Double.Value;
    /// <summary>
    /// CustomWidgetContainer switch; renaming a property here means updating the matching arm,
    /// because the arms refer to the properties by name.
    /// </summary>
    public static Image CustomWidgetContainerWithSize(IconSize iconSize) => iconSize switch
    {
        IconSize.Half => CustomWidgetContainer_Half,
        IconSize.Regular => CustomWidgetContainer,
        IconSize.Unscaled => CustomWidgetContainer_Unscaled,
        IconSize.OneAndAHalf => CustomWidgetContainer_OneAndAHalf,
        IconSize.Double => CustomWidgetContainer_Double,
        _ => throw new NotSupportedException($"CustomWidgetContainerWithSize does not support size {iconSize}")
    };
    public static Image CustomWidgetContainer_DarkModeAware => lazy_CustomWidgetContainer_DarkModeAware.Value;
    public static Image CustomWidgetObject_Raw => lazy_CustomWidgetObject_Raw.Value;
    public static Image CustomWidgetObject => lazy_CustomWidgetObject.Value;
    public static Image CustomWidgetObject_Unscaled => lazy_CustomWidgetObject_Unscaled.Value;
    public static Image CustomWidgetObject_Half => lazy_CustomWidgetObject_Half.Value;
    public static Image CustomWidgetObject_OneAndAHalf => lazy_CustomWidgetObject_OneAndAHalf.Value;
    public static Image CustomWidgetObject_Double => lazy_CustomWidgetObject_Double.Value;
    /// <summary>
    /// CustomWidgetObjectWithSize(IconSize.Regular) returns the unsuffixed CustomWidgetObject.
    /// </summary>
    public static Image CustomWidgetObjectWithSize(IconSize iconSize) => iconSize switch
    {
        IconSize.Half => CustomWidgetObject_Half,
        IconSize.Regular => CustomWidgetObject,
        IconSize.Unscaled => CustomWidgetObject_Unscaled,
        IconSize.OneAndAHalf => CustomWidgetObject_OneAndAHalf,
        IconSize.Double => CustomWidgetObject_Double,
        _ => throw new NotSupportedException($"CustomWidgetObjectWithSize does not support size {iconSize}")
    };
    public static Image CustomWidgetObject_DarkModeAware => lazy_CustomWidgetObject_DarkModeAware.Value;
    public static Image Cut_Raw => lazy_Cut_Raw.Value;
    public static Image Cut => lazy_Cut.Value;
    public static Image Cut_Unscaled => lazy_Cut_Unscaled.Value;
    public static Image Cut_Half => lazy_Cut_Half.Value;
    public static Image Cut_OneAndAHalf => lazy_Cut_OneAndAHalf.Value;
    public static Image Cut_Double => lazy_Cut_Double.Value;
    /// <summary>
    /// Cut sizes: Half, Regular, Unscaled, OneAndAHalf and Double each return their own Cut
    /// property; any other value throws.
    /// </summary>
    public static Image CutWithSize(IconSize iconSize) => iconSize switch
    {
        IconSize.Half => Cut_Half,
        IconSize.Regular => Cut,
        IconSize.Unscaled => Cut_Unscaled,
        IconSize.OneAndAHalf => Cut_OneAndAHalf,
        IconSize.Double => Cut_Double,
        _ => throw new NotSupportedException($"CutWithSize does not support size {iconSize}")
    };
    public static Image Cut_DarkModeAware => lazy_Cut_DarkModeAware.Value;
    public static Image Database_Raw => lazy_Database_Raw.Value;
    public static Image Database => lazy_Database.Value;
    public static Image Database_Unscaled => lazy_Database_Unscaled.Value;
    public static Image Database_Half => lazy_Database_Half.Value;
    public static Image Database_OneAndAHalf => lazy_Database_OneAndAHalf.Value;
    public static Image Database_Double => lazy_Database_Double.Value;
    /// <summary>
    /// DatabaseWithSize(IconSize.Double) returns Database_Double; the DatabaseCheck group below
    /// uses separate fields, not these.
    /// </summary>
    public static Image DatabaseWithSize(IconSize iconSize) => iconSize switch
    {
        IconSize.Half => Database_Half,
        IconSize.Regular => Database,
        IconSize.Unscaled => Database_Unscaled,
        IconSize.OneAndAHalf => Database_OneAndAHalf,
        IconSize.Double => Database_Double,
        _ => throw new NotSupportedException($"DatabaseWithSize does not support size {iconSize}")
    };
    public static Image Database_DarkModeAware => lazy_Database_DarkModeAware.Value;
    public static Image DatabaseCheck_Raw => lazy_DatabaseCheck_Raw.Value;
    public static Image DatabaseCheck => lazy_DatabaseCheck.Value;
    public static Image DatabaseCheck_Unscaled => lazy_DatabaseCheck_Unscaled.Value;
    public static Image DatabaseCheck_Half => lazy_DatabaseCheck_Half.Value;
    public static Image DatabaseCheck_OneAndAHalf => lazy_DatabaseCheck_OneAndAHalf.Value;
    public static Image DatabaseCheck_Double => lazy_DatabaseCheck_Double.Value;
    /// <summary>
    /// DatabaseCheckWithSize(IconSize.Unscaled) returns DatabaseCheck_Unscaled, and any value
    /// outside the five arms throws NotSupportedException.
    /// </summary>
    public static Image DatabaseCheckWithSize(IconSize iconSize) => iconSize switch
    {
        IconSize.Half => DatabaseCheck_Half,
        IconSize.Regular => DatabaseCheck,
        IconSize.Unscaled => DatabaseCheck_Unscaled,
        IconSize.OneAndAHalf => DatabaseCheck_OneAndAHalf,
        IconSize.Double => DatabaseCheck_Double,
        _ => throw new NotSupportedException($"DatabaseCheckWithSize does not support size {iconSize}")
    };
    /// <summary>
    /// Dark-mode-aware DatabaseCheck image, read by name only.
    /// </summary>
    public static Image DatabaseCheck_DarkModeAware => lazy_DatabaseCheck_DarkModeAware.Value;
    /// <summary>
    /// Raw DatabaseQuery image, returned from lazy_DatabaseQuery_Raw.Value like the other _Raw
    /// properties.
    /// </summary>
    public static Image DatabaseQuery_Raw => lazy_DatabaseQuery_Raw.Value;
}
