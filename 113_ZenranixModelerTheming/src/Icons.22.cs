/*
 * Exposes toolbox tile images for flow elements as static Image properties, grouped into one
 * family per element from DeleteObjects through MLModelCall, plus the closing DarkModeAware getter
 * of the DeleteExternalObject family. Each property is an expression-bodied getter that returns
 * the Value of the matching lazy_ field, so the properties hold no state of their own. In each
 * family, a WithSize method maps an IconSize to one of five sized getters and throws
 * NotSupportedException for any other value. The _Raw and _DarkModeAware getters sit beside that
 * switch and are reachable only by name.
 */
using System;
using System.Drawing;

namespace Zenranix.Modeler.Theming
{
    public partial class Icons
    {
        /// <summary>
        /// Returns lazy_ToolboxTileFlowDeleteExternalObject_DarkModeAware.Value. The getter runs on
        /// every read and stores nothing, so any one-time creation or reuse of the image depends
        /// entirely on that field.
        /// </summary>
        public static Image ToolboxTileFlowDeleteExternalObject_DarkModeAware => lazy_ToolboxTileFlowDeleteExternalObject_DarkModeAware.Value;
        /// <summary>
        /// Starts the DeleteObjects family. Its eight members follow a fixed order (_Raw,
        /// unsuffixed, _Unscaled, _Half, _OneAndAHalf, _Double, WithSize, _DarkModeAware) that
        /// every later family repeats. A new family should copy one whole block and rename every
        /// occurrence, including the method name inside the exception string.
        /// </summary>
        public static Image ToolboxTileFlowDeleteObjects_Raw => lazy_ToolboxTileFlowDeleteObjects_Raw.Value;
        public static Image ToolboxTileFlowDeleteObjects => lazy_ToolboxTileFlowDeleteObjects.Value;
        public static Image ToolboxTileFlowDeleteObjects_Unscaled => lazy_ToolboxTileFlowDeleteObjects_Unscaled.Value;
        public static Image ToolboxTileFlowDeleteObjects_Half => lazy_ToolboxTileFlowDeleteObjects_Half.Value;
        public static Image ToolboxTileFlowDeleteObjects_OneAndAHalf => lazy_ToolboxTileFlowDeleteObjects_OneAndAHalf.Value;
        public static Image ToolboxTileFlowDeleteObjects_Double => lazy_ToolboxTileFlowDeleteObjects_Double.Value;
        /// <summary>
        /// Picks one of the five sized getters with a switch expression. The arms are constant
        /// patterns that cannot overlap, so their order does not change the result.
        /// IconSize.Default maps to the unsuffixed property, not to _Unscaled. Any other value, for
        /// example (IconSize)42 when 42 is none of the five listed members, falls to the discard
        /// arm and throws. Enum ToString then renders the bare number, giving
        /// "ToolboxTileFlowDeleteObjectsWithSize does not support size 42".
        /// </summary>
        public static Image ToolboxTileFlowDeleteObjectsWithSize(IconSize iconSize) =>
            iconSize switch {
                IconSize.Half => ToolboxTileFlowDeleteObjects_Half,
                IconSize.Default => ToolboxTileFlowDeleteObjects,
                IconSize.Unscaled => ToolboxTileFlowDeleteObjects_Unscaled,
                IconSize.OneAndAHalf => ToolboxTileFlowDeleteObjects_OneAndAHalf,
                IconSize.Double => ToolboxTileFlowDeleteObjects_Double,
                _ => throw new NotSupportedException($"ToolboxTileFlowDeleteObjectsWithSize does not support size {iconSize}"),
            };
        /// <summary>
        /// No IconSize value leads here. A caller that wants this variant must name the property
        /// directly instead of going through ToolboxTileFlowDeleteObjectsWithSize.
        /// </summary>
        public static Image ToolboxTileFlowDeleteObjects_DarkModeAware => lazy_ToolboxTileFlowDeleteObjects_DarkModeAware.Value;
        /// <summary>
        /// Like the _DarkModeAware member, _Raw is outside the size switch below, so no argument
        /// passed to ToolboxTileFlowDownloadFileWithSize ever returns it.
        /// </summary>
        public static Image ToolboxTileFlowDownloadFile_Raw => lazy_ToolboxTileFlowDownloadFile_Raw.Value;
        public static Image ToolboxTileFlowDownloadFile => lazy_ToolboxTileFlowDownloadFile.Value;
        public static Image ToolboxTileFlowDownloadFile_Unscaled => lazy_ToolboxTileFlowDownloadFile_Unscaled.Value;
        public static Image ToolboxTileFlowDownloadFile_Half => lazy_ToolboxTileFlowDownloadFile_Half.Value;
        public static Image ToolboxTileFlowDownloadFile_OneAndAHalf => lazy_ToolboxTileFlowDownloadFile_OneAndAHalf.Value;
        public static Image ToolboxTileFlowDownloadFile_Double => lazy_ToolboxTileFlowDownloadFile_Double.Value;
        /// <summary>
        /// Worked case: ToolboxTileFlowDownloadFileWithSize(IconSize.Half) matches the first arm
        /// and returns ToolboxTileFlowDownloadFile_Half, which reads
        /// lazy_ToolboxTileFlowDownloadFile_Half.Value. The method goes through the property rather
        /// than the field, so a change to that getter is picked up here too.
        /// </summary>
        public static Image ToolboxTileFlowDownloadFileWithSize(IconSize iconSize) =>
            iconSize switch {
                IconSize.Half => ToolboxTileFlowDownloadFile_Half,
                IconSize.Default => ToolboxTileFlowDownloadFile,
                IconSize.Unscaled => ToolboxTileFlowDownloadFile_Unscaled,
                IconSize.OneAndAHalf => ToolboxTileFlowDownloadFile_OneAndAHalf,
                IconSize.Double => ToolboxTileFlowDownloadFile_Double,
                _ => throw new NotSupportedException($"ToolboxTileFlowDownloadFileWithSize does not support size {iconSize}"),
            };
        public static Image ToolboxTileFlowDownloadFile_DarkModeAware => lazy_ToolboxTileFlowDownloadFile_DarkModeAware.Value;
        /// <summary>
        /// The EndEvent family follows the same eight-member layout. Each getter below reads only
        /// its own lazy_ field, so reading one size never touches another size's field.
        /// </summary>
        public static Image ToolboxTileFlowEndEvent_Raw => lazy_ToolboxTileFlowEndEvent_Raw.Value;
        public static Image ToolboxTileFlowEndEvent => lazy_ToolboxTileFlowEndEvent.Value;
        public static Image ToolboxTileFlowEndEvent_Unscaled => lazy_ToolboxTileFlowEndEvent_Unscaled.Value;
        public static Image ToolboxTileFlowEndEvent_Half => lazy_ToolboxTileFlowEndEvent_Half.Value;
        public static Image ToolboxTileFlowEndEvent_OneAndAHalf => lazy_ToolboxTileFlowEndEvent_OneAndAHalf.Value;
        public static Image ToolboxTileFlowEndEvent_Double => lazy_ToolboxTileFlowEndEvent_Double.Value;
        /// <summary>
        /// The interpolated message spells out this method's name as literal text. If the method is
        /// renamed, the string must be edited with it, because nothing ties the literal to the
        /// actual name.
        /// </summary>
        public static Image ToolboxTileFlowEndEventWithSize(IconSize iconSize) =>
            iconSize switch {
                IconSize.Half => ToolboxTileFlowEndEvent_Half,
                IconSize.Default => ToolboxTileFlowEndEvent,
                IconSize.Unscaled => ToolboxTileFlowEndEvent_Unscaled,
                IconSize.OneAndAHalf => ToolboxTileFlowEndEvent_OneAndAHalf,
                IconSize.Double => ToolboxTileFlowEndEvent_Double,
                _ => throw new NotSupportedException($"ToolboxTileFlowEndEventWithSize does not support size {iconSize}"),
            };
        /// <summary>
        /// This getter is read independently of ToolboxTileFlowEndEventWithSize. The size switch
        /// never selects it.
        /// </summary>
        public static Image ToolboxTileFlowEndEvent_DarkModeAware => lazy_ToolboxTileFlowEndEvent_DarkModeAware.Value;
        public static Image ToolboxTileFlowErrorEvent_Raw => lazy_ToolboxTileFlowErrorEvent_Raw.Value;
        public static Image ToolboxTileFlowErrorEvent => lazy_ToolboxTileFlowErrorEvent.Value;
        public static Image ToolboxTileFlowErrorEvent_Unscaled => lazy_ToolboxTileFlowErrorEvent_Unscaled.Value;
        public static Image ToolboxTileFlowErrorEvent_Half => lazy_ToolboxTileFlowErrorEvent_Half.Value;
        public static Image ToolboxTileFlowErrorEvent_OneAndAHalf => lazy_ToolboxTileFlowErrorEvent_OneAndAHalf.Value;
        public static Image ToolboxTileFlowErrorEvent_Double => lazy_ToolboxTileFlowErrorEvent_Double.Value;
        /// <summary>
        /// Throws NotSupportedException instead of returning null, so a caller that may pass a
        /// value other than Half, Default, Unscaled, OneAndAHalf or Double should guard the call.
        /// On that path, no image getter is read before the exception is raised.
        /// </summary>
        public static Image ToolboxTileFlowErrorEventWithSize(IconSize iconSize) =>
            iconSize switch {
                IconSize.Half => ToolboxTileFlowErrorEvent_Half,
                IconSize.Default => ToolboxTileFlowErrorEvent,
                IconSize.Unscaled => ToolboxTileFlowErrorEvent_Unscaled,
                IconSize.OneAndAHalf => ToolboxTileFlowErrorEvent_OneAndAHalf,
                IconSize.Double => ToolboxTileFlowErrorEvent_Double,
                _ => throw new NotSupportedException($"ToolboxTileFlowErrorEventWithSize does not support size {iconSize}"),
            };
        public static Image ToolboxTileFlowErrorEvent_DarkModeAware => lazy_ToolboxTileFlowErrorEvent_DarkModeAware.Value;
        /// <summary>
        /// The ExportWithMapping family matches the others member for member. Only the name stem
        /// changes, in the property names, the lazy_ field names and the exception text.
        /// </summary>
        public static Image ToolboxTileFlowExportWithMapping_Raw => lazy_ToolboxTileFlowExportWithMapping_Raw.Value;
        public static Image ToolboxTileFlowExportWithMapping => lazy_ToolboxTileFlowExportWithMapping.Value;
        public static Image ToolboxTileFlowExportWithMapping_Unscaled => lazy_ToolboxTileFlowExportWithMapping_Unscaled.Value;
        public static Image ToolboxTileFlowExportWithMapping_Half => lazy_ToolboxTileFlowExportWithMapping_Half.Value;
        public static Image ToolboxTileFlowExportWithMapping_OneAndAHalf => lazy_ToolboxTileFlowExportWithMapping_OneAndAHalf.Value;
        public static Image ToolboxTileFlowExportWithMapping_Double => lazy_ToolboxTileFlowExportWithMapping_Double.Value;
        /// <summary>
        /// Trace for IconSize.OneAndAHalf: the fourth arm matches, and the result is
        /// ToolboxTileFlowExportWithMapping_OneAndAHalf, the Value of
        /// lazy_ToolboxTileFlowExportWithMapping_OneAndAHalf. Only the chosen getter runs, and the
        /// other four sized fields are not read by this call.
        /// </summary>
        public static Image ToolboxTileFlowExportWithMappingWithSize(IconSize iconSize) =>
            iconSize switch {
                IconSize.Half => ToolboxTileFlowExportWithMapping_Half,
                IconSize.Default => ToolboxTileFlowExportWithMapping,
                IconSize.Unscaled => ToolboxTileFlowExportWithMapping_Unscaled,
                IconSize.OneAndAHalf => ToolboxTileFlowExportWithMapping_OneAndAHalf,
                IconSize.Double => ToolboxTileFlowExportWithMapping_Double,
                _ => throw new NotSupportedException($"ToolboxTileFlowExportWithMappingWithSize does not support size {iconSize}"),
            };
        public static Image ToolboxTileFlowExportWithMapping_DarkModeAware => lazy_ToolboxTileFlowExportWithMapping_DarkModeAware.Value;
        /// <summary>
        /// The Gauge family starts here and keeps the same member order as every other family.
        /// </summary>
        public static Image ToolboxTileFlowGauge_Raw => lazy_ToolboxTileFlowGauge_Raw.Value;
        public static Image ToolboxTileFlowGauge => lazy_ToolboxTileFlowGauge.Value;
        public static Image ToolboxTileFlowGauge_Unscaled => lazy_ToolboxTileFlowGauge_Unscaled.Value;
        public static Image ToolboxTileFlowGauge_Half => lazy_ToolboxTileFlowGauge_Half.Value;
        public static Image ToolboxTileFlowGauge_OneAndAHalf => lazy_ToolboxTileFlowGauge_OneAndAHalf.Value;
        public static Image ToolboxTileFlowGauge_Double => lazy_ToolboxTileFlowGauge_Double.Value;
        /// <summary>
        /// The same five-way mapping is repeated here with no shared helper. Adding an IconSize
        /// member means adding an arm here and in every sibling WithSize method; otherwise the new
        /// value reaches the discard arm and throws.
        /// </summary>
        public static Image ToolboxTileFlowGaugeWithSize(IconSize iconSize) =>
            iconSize switch {
                IconSize.Half => ToolboxTileFlowGauge_Half,
                IconSize.Default => ToolboxTileFlowGauge,
                IconSize.Unscaled => ToolboxTileFlowGauge_Unscaled,
                IconSize.OneAndAHalf => ToolboxTileFlowGauge_OneAndAHalf,
                IconSize.Double => ToolboxTileFlowGauge_Double,
                _ => throw new NotSupportedException($"ToolboxTileFlowGaugeWithSize does not support size {iconSize}"),
            };
        public static Image ToolboxTileFlowGauge_DarkModeAware => lazy_ToolboxTileFlowGauge_DarkModeAware.Value;
        public static Image ToolboxTileFlowGenerateDocument_Raw => lazy_ToolboxTileFlowGenerateDocument_Raw.Value;
        public static Image ToolboxTileFlowGenerateDocument => lazy_ToolboxTileFlowGenerateDocument.Value;
        public static Image ToolboxTileFlowGenerateDocument_Unscaled => lazy_ToolboxTileFlowGenerateDocument_Unscaled.Value;
        public static Image ToolboxTileFlowGenerateDocument_Half => lazy_ToolboxTileFlowGenerateDocument_Half.Value;
        public static Image ToolboxTileFlowGenerateDocument_OneAndAHalf => lazy_ToolboxTileFlowGenerateDocument_OneAndAHalf.Value;
        public static Image ToolboxTileFlowGenerateDocument_Double => lazy_ToolboxTileFlowGenerateDocument_Double.Value;
        /// <summary>
        /// Default returns ToolboxTileFlowGenerateDocument (no suffix), while Unscaled returns the
        /// _Unscaled getter. These read separate fields, and nothing in this code makes them return
        /// the same object, so Default and Unscaled should not be treated as interchangeable.
        /// </summary>
        public static Image ToolboxTileFlowGenerateDocumentWithSize(IconSize iconSize) =>
            iconSize switch {
                IconSize.Half => ToolboxTileFlowGenerateDocument_Half,
                IconSize.Default => ToolboxTileFlowGenerateDocument,
                IconSize.Unscaled => ToolboxTileFlowGenerateDocument_Unscaled,
                IconSize.OneAndAHalf => ToolboxTileFlowGenerateDocument_OneAndAHalf,
                IconSize.Double => ToolboxTileFlowGenerateDocument_Double,
                _ => throw new NotSupportedException($"ToolboxTileFlowGenerateDocumentWithSize does not support size {iconSize}"),
            };
        /// <summary>
        /// The GenerateDocument _DarkModeAware getter is another direct read of its own field,
        /// outside the size switch.
        /// </summary>
        public static Image ToolboxTileFlowGenerateDocument_DarkModeAware => lazy_ToolboxTileFlowGenerateDocument_DarkModeAware.Value;
        /// <summary>
        /// The ImportWithMapping family mirrors ExportWithMapping member for member. Only the stem
        /// in the names and in the exception text differs.
        /// </summary>
        public static Image ToolboxTileFlowImportWithMapping_Raw => lazy_ToolboxTileFlowImportWithMapping_Raw.Value;
        public static Image ToolboxTileFlowImportWithMapping => lazy_ToolboxTileFlowImportWithMapping.Value;
        public static Image ToolboxTileFlowImportWithMapping_Unscaled => lazy_ToolboxTileFlowImportWithMapping_Unscaled.Value;
        public static Image ToolboxTileFlowImportWithMapping_Half => lazy_ToolboxTileFlowImportWithMapping_Half.Value;
        public static Image ToolboxTileFlowImportWithMapping_OneAndAHalf => lazy_ToolboxTileFlowImportWithMapping_OneAndAHalf.Value;
        public static Image ToolboxTileFlowImportWithMapping_Double => lazy_ToolboxTileFlowImportWithMapping_Double.Value;
        /// <summary>
        /// Returns whatever the selected getter returns, without checks. If the underlying field's
        /// Value is null, null is passed straight to the caller.
        /// </summary>
        public static Image ToolboxTileFlowImportWithMappingWithSize(IconSize iconSize) =>
            iconSize switch {
                IconSize.Half => ToolboxTileFlowImportWithMapping_Half,
                IconSize.Default => ToolboxTileFlowImportWithMapping,
                IconSize.Unscaled => ToolboxTileFlowImportWithMapping_Unscaled,
                IconSize.OneAndAHalf => ToolboxTileFlowImportWithMapping_OneAndAHalf,
                IconSize.Double => ToolboxTileFlowImportWithMapping_Double,
                _ => throw new NotSupportedException($"ToolboxTileFlowImportWithMappingWithSize does not support size {iconSize}"),
            };
        public static Image ToolboxTileFlowImportWithMapping_DarkModeAware => lazy_ToolboxTileFlowImportWithMapping_DarkModeAware.Value;
        /// <summary>
        /// The JavaActionCall family starts here. Each property is recomputed on every access,
        /// because an expression-bodied getter re-evaluates its body each time it is read.
        /// </summary>
        public static Image ToolboxTileFlowJavaActionCall_Raw => lazy_ToolboxTileFlowJavaActionCall_Raw.Value;
        public static Image ToolboxTileFlowJavaActionCall => lazy_ToolboxTileFlowJavaActionCall.Value;
        public static Image ToolboxTileFlowJavaActionCall_Unscaled => lazy_ToolboxTileFlowJavaActionCall_Unscaled.Value;
        public static Image ToolboxTileFlowJavaActionCall_Half => lazy_ToolboxTileFlowJavaActionCall_Half.Value;
        public static Image ToolboxTileFlowJavaActionCall_OneAndAHalf => lazy_ToolboxTileFlowJavaActionCall_OneAndAHalf.Value;
        public static Image ToolboxTileFlowJavaActionCall_Double => lazy_ToolboxTileFlowJavaActionCall_Double.Value;
        /// <summary>
        /// IconSize.Double selects ToolboxTileFlowJavaActionCall_Double, the last named arm. Any
        /// value after it in the switch can only reach the throwing discard.
        /// </summary>
        public static Image ToolboxTileFlowJavaActionCallWithSize(IconSize iconSize) =>
            iconSize switch {
                IconSize.Half => ToolboxTileFlowJavaActionCall_Half,
                IconSize.Default => ToolboxTileFlowJavaActionCall,
                IconSize.Unscaled => ToolboxTileFlowJavaActionCall_Unscaled,
                IconSize.OneAndAHalf => ToolboxTileFlowJavaActionCall_OneAndAHalf,
                IconSize.Double => ToolboxTileFlowJavaActionCall_Double,
                _ => throw new NotSupportedException($"ToolboxTileFlowJavaActionCallWithSize does not support size {iconSize}"),
            };
        public static Image ToolboxTileFlowJavaActionCall_DarkModeAware => lazy_ToolboxTileFlowJavaActionCall_DarkModeAware.Value;
        /// <summary>
        /// JavaScriptActionCall is a separate family from JavaActionCall. Its getters read fields
        /// with the JavaScript stem, so the two never share a field.
        /// </summary>
        public static Image ToolboxTileFlowJavaScriptActionCall_Raw => lazy_ToolboxTileFlowJavaScriptActionCall_Raw.Value;
        public static Image ToolboxTileFlowJavaScriptActionCall => lazy_ToolboxTileFlowJavaScriptActionCall.Value;
        public static Image ToolboxTileFlowJavaScriptActionCall_Unscaled => lazy_ToolboxTileFlowJavaScriptActionCall_Unscaled.Value;
        public static Image ToolboxTileFlowJavaScriptActionCall_Half => lazy_ToolboxTileFlowJavaScriptActionCall_Half.Value;
        public static Image ToolboxTileFlowJavaScriptActionCall_OneAndAHalf => lazy_ToolboxTileFlowJavaScriptActionCall_OneAndAHalf.Value;
        public static Image ToolboxTileFlowJavaScriptActionCall_Double => lazy_ToolboxTileFlowJavaScriptActionCall_Double.Value;
        /// <summary>
        /// The five arms here cover the same sizes as every other WithSize method. An unsupported
        /// value fails loudly instead of falling back to the unsuffixed image.
        /// </summary>
        public static Image ToolboxTileFlowJavaScriptActionCallWithSize(IconSize iconSize) =>
            iconSize switch {
                IconSize.Half => ToolboxTileFlowJavaScriptActionCall_Half,
                IconSize.Default => ToolboxTileFlowJavaScriptActionCall,
                IconSize.Unscaled => ToolboxTileFlowJavaScriptActionCall_Unscaled,
                IconSize.OneAndAHalf => ToolboxTileFlowJavaScriptActionCall_OneAndAHalf,
                IconSize.Double => ToolboxTileFlowJavaScriptActionCall_Double,
                _ => throw new NotSupportedException($"ToolboxTileFlowJavaScriptActionCallWithSize does not support size {iconSize}"),
            };
        public static Image ToolboxTileFlowJavaScriptActionCall_DarkModeAware => lazy_ToolboxTileFlowJavaScriptActionCall_DarkModeAware.Value;
        /// <summary>
        /// The ListOperation family follows, with the same layout and the same forwarding getters.
        /// </summary>
        public static Image ToolboxTileFlowListOperation_Raw => lazy_ToolboxTileFlowListOperation_Raw.Value;
        public static Image ToolboxTileFlowListOperation => lazy_ToolboxTileFlowListOperation.Value;
        public static Image ToolboxTileFlowListOperation_Unscaled => lazy_ToolboxTileFlowListOperation_Unscaled.Value;
        public static Image ToolboxTileFlowListOperation_Half => lazy_ToolboxTileFlowListOperation_Half.Value;
        public static Image ToolboxTileFlowListOperation_OneAndAHalf => lazy_ToolboxTileFlowListOperation_OneAndAHalf.Value;
        public static Image ToolboxTileFlowListOperation_Double => lazy_ToolboxTileFlowListOperation_Double.Value;
        /// <summary>
        /// Example: ToolboxTileFlowListOperationWithSize(IconSize.Unscaled) takes the third arm and
        /// yields ToolboxTileFlowListOperation_Unscaled, a different property from
        /// ToolboxTileFlowListOperation, which is what IconSize.Default returns.
        /// </summary>
        public static Image ToolboxTileFlowListOperationWithSize(IconSize iconSize) =>
            iconSize switch {
                IconSize.Half => ToolboxTileFlowListOperation_Half,
                IconSize.Default => ToolboxTileFlowListOperation,
                IconSize.Unscaled => ToolboxTileFlowListOperation_Unscaled,
                IconSize.OneAndAHalf => ToolboxTileFlowListOperation_OneAndAHalf,
                IconSize.Double => ToolboxTileFlowListOperation_Double,
                _ => throw new NotSupportedException($"ToolboxTileFlowListOperationWithSize does not support size {iconSize}"),
            };
        public static Image ToolboxTileFlowListOperation_DarkModeAware => lazy_ToolboxTileFlowListOperation_DarkModeAware.Value;
        /// <summary>
        /// The LogMessage getters forward to their lazy_ fields one-to-one. The unsuffixed name is
        /// the one that the Default size resolves to.
        /// </summary>
        public static Image ToolboxTileFlowLogMessage_Raw => lazy_ToolboxTileFlowLogMessage_Raw.Value;
        public static Image ToolboxTileFlowLogMessage => lazy_ToolboxTileFlowLogMessage.Value;
        public static Image ToolboxTileFlowLogMessage_Unscaled => lazy_ToolboxTileFlowLogMessage_Unscaled.Value;
        public static Image ToolboxTileFlowLogMessage_Half => lazy_ToolboxTileFlowLogMessage_Half.Value;
        public static Image ToolboxTileFlowLogMessage_OneAndAHalf => lazy_ToolboxTileFlowLogMessage_OneAndAHalf.Value;
        public static Image ToolboxTileFlowLogMessage_Double => lazy_ToolboxTileFlowLogMessage_Double.Value;
        /// <summary>
        /// Because this is a static method on a partial class, callers reach it as
        /// Icons.ToolboxTileFlowLogMessageWithSize(size). It needs no instance and keeps no
        /// per-call state.
        /// </summary>
        public static Image ToolboxTileFlowLogMessageWithSize(IconSize iconSize) =>
            iconSize switch {
                IconSize.Half => ToolboxTileFlowLogMessage_Half,
                IconSize.Default => ToolboxTileFlowLogMessage,
                IconSize.Unscaled => ToolboxTileFlowLogMessage_Unscaled,
                IconSize.OneAndAHalf => ToolboxTileFlowLogMessage_OneAndAHalf,
                IconSize.Double => ToolboxTileFlowLogMessage_Double,
                _ => throw new NotSupportedException($"ToolboxTileFlowLogMessageWithSize does not support size {iconSize}"),
            };
        public static Image ToolboxTileFlowLogMessage_DarkModeAware => lazy_ToolboxTileFlowLogMessage_DarkModeAware.Value;
        /// <summary>
        /// The Loop family keeps the standard order. Its _Raw getter comes first and is not part of
        /// the size mapping.
        /// </summary>
        public static Image ToolboxTileFlowLoop_Raw => lazy_ToolboxTileFlowLoop_Raw.Value;
        public static Image ToolboxTileFlowLoop => lazy_ToolboxTileFlowLoop.Value;
        public static Image ToolboxTileFlowLoop_Unscaled => lazy_ToolboxTileFlowLoop_Unscaled.Value;
        public static Image ToolboxTileFlowLoop_Half => lazy_ToolboxTileFlowLoop_Half.Value;
        public static Image ToolboxTileFlowLoop_OneAndAHalf => lazy_ToolboxTileFlowLoop_OneAndAHalf.Value;
        public static Image ToolboxTileFlowLoop_Double => lazy_ToolboxTileFlowLoop_Double.Value;
        /// <summary>
        /// The exception is created only when no arm matches. Valid sizes cost one switch and one
        /// property read.
        /// </summary>
        public static Image ToolboxTileFlowLoopWithSize(IconSize iconSize) =>
            iconSize switch {
                IconSize.Half => ToolboxTileFlowLoop_Half,
                IconSize.Default => ToolboxTileFlowLoop,
                IconSize.Unscaled => ToolboxTileFlowLoop_Unscaled,
                IconSize.OneAndAHalf => ToolboxTileFlowLoop_OneAndAHalf,
                IconSize.Double => ToolboxTileFlowLoop_Double,
                _ => throw new NotSupportedException($"ToolboxTileFlowLoopWithSize does not support size {iconSize}"),
            };
        public static Image ToolboxTileFlowLoop_DarkModeAware => lazy_ToolboxTileFlowLoop_DarkModeAware.Value;
        /// <summary>
        /// The Merge family starts here, with the same set of forwarding getters.
        /// </summary>
        public static Image ToolboxTileFlowMerge_Raw => lazy_ToolboxTileFlowMerge_Raw.Value;
        public static Image ToolboxTileFlowMerge => lazy_ToolboxTileFlowMerge.Value;
        public static Image ToolboxTileFlowMerge_Unscaled => lazy_ToolboxTileFlowMerge_Unscaled.Value;
        public static Image ToolboxTileFlowMerge_Half => lazy_ToolboxTileFlowMerge_Half.Value;
        public static Image ToolboxTileFlowMerge_OneAndAHalf => lazy_ToolboxTileFlowMerge_OneAndAHalf.Value;
        public static Image ToolboxTileFlowMerge_Double => lazy_ToolboxTileFlowMerge_Double.Value;
        /// <summary>
        /// Half, Default, Unscaled, OneAndAHalf and Double are the five accepted values. Any other
        /// value throws NotSupportedException, naming ToolboxTileFlowMergeWithSize and the rejected
        /// size.
        /// </summary>
        public static Image ToolboxTileFlowMergeWithSize(IconSize iconSize) =>
            iconSize switch {
                IconSize.Half => ToolboxTileFlowMerge_Half,
                IconSize.Default => ToolboxTileFlowMerge,
                IconSize.Unscaled => ToolboxTileFlowMerge_Unscaled,
                IconSize.OneAndAHalf => ToolboxTileFlowMerge_OneAndAHalf,
                IconSize.Double => ToolboxTileFlowMerge_Double,
                _ => throw new NotSupportedException($"ToolboxTileFlowMergeWithSize does not support size {iconSize}"),
            };
        public static Image ToolboxTileFlowMerge_DarkModeAware => lazy_ToolboxTileFlowMerge_DarkModeAware.Value;
        /// <summary>
        /// The MicroflowCall family follows. Each sized name pairs with exactly one lazy_ field of
        /// the same name plus the lazy_ prefix.
        /// </summary>
        public static Image ToolboxTileFlowMicroflowCall_Raw => lazy_ToolboxTileFlowMicroflowCall_Raw.Value;
        public static Image ToolboxTileFlowMicroflowCall => lazy_ToolboxTileFlowMicroflowCall.Value;
        public static Image ToolboxTileFlowMicroflowCall_Unscaled => lazy_ToolboxTileFlowMicroflowCall_Unscaled.Value;
        public static Image ToolboxTileFlowMicroflowCall_Half => lazy_ToolboxTileFlowMicroflowCall_Half.Value;
        public static Image ToolboxTileFlowMicroflowCall_OneAndAHalf => lazy_ToolboxTileFlowMicroflowCall_OneAndAHalf.Value;
        public static Image ToolboxTileFlowMicroflowCall_Double => lazy_ToolboxTileFlowMicroflowCall_Double.Value;
        /// <summary>
        /// Maps sizes exactly as the other WithSize methods do. Keeping all of them in step
        /// matters, because callers can switch between element families with the same IconSize
        /// value.
        /// </summary>
        public static Image ToolboxTileFlowMicroflowCallWithSize(IconSize iconSize) =>
            iconSize switch {
                IconSize.Half => ToolboxTileFlowMicroflowCall_Half,
                IconSize.Default => ToolboxTileFlowMicroflowCall,
                IconSize.Unscaled => ToolboxTileFlowMicroflowCall_Unscaled,
                IconSize.OneAndAHalf => ToolboxTileFlowMicroflowCall_OneAndAHalf,
                IconSize.Double => ToolboxTileFlowMicroflowCall_Double,
                _ => throw new NotSupportedException($"ToolboxTileFlowMicroflowCallWithSize does not support size {iconSize}"),
            };
        public static Image ToolboxTileFlowMicroflowCall_DarkModeAware => lazy_ToolboxTileFlowMicroflowCall_DarkModeAware.Value;
        /// <summary>
        /// The MLModelCall family keeps its stem's capitalization exactly in every property, field
        /// and exception string. Lookups here are by exact identifier, so the casing must match.
        /// </summary>
        public static Image ToolboxTileFlowMLModelCall_Raw => lazy_ToolboxTileFlowMLModelCall_Raw.Value;
        public static Image ToolboxTileFlowMLModelCall => lazy_ToolboxTileFlowMLModelCall.Value;
        public static Image ToolboxTileFlowMLModelCall_Unscaled => lazy_ToolboxTileFlowMLModelCall_Unscaled.Value;
        public static Image ToolboxTileFlowMLModelCall_Half => lazy_ToolboxTileFlowMLModelCall_Half.Value;
        public static Image ToolboxTileFlowMLModelCall_OneAndAHalf => lazy_ToolboxTileFlowMLModelCall_OneAndAHalf.Value;
        public static Image ToolboxTileFlowMLModelCall_Double => lazy_ToolboxTileFlowMLModelCall_Double.Value;
        /// <summary>
        /// Worked case: IconSize.Default takes the second arm and returns
        /// ToolboxTileFlowMLModelCall, the Value of lazy_ToolboxTileFlowMLModelCall. No suffixed
        /// field is involved.
        /// </summary>
        public static Image ToolboxTileFlowMLModelCallWithSize(IconSize iconSize) =>
            iconSize switch {
                IconSize.Half => ToolboxTileFlowMLModelCall_Half,
                IconSize.Default => ToolboxTileFlowMLModelCall,
                IconSize.Unscaled => ToolboxTileFlowMLModelCall_Unscaled,
                IconSize.OneAndAHalf => ToolboxTileFlowMLModelCall_OneAndAHalf,
                IconSize.Double => ToolboxTileFlowMLModelCall_Double,
                _ => throw new NotSupportedException($"ToolboxTileFlowMLModelCallWithSize does not support size {iconSize}"),
            };
        /// <summary>
        /// Last member of the MLModelCall family. Like every _DarkModeAware getter, it is read
        /// directly and is never produced by ToolboxTileFlowMLModelCallWithSize.
        /// </summary>
        public static Image ToolboxTileFlowMLModelCall_DarkModeAware => lazy_ToolboxTileFlowMLModelCall_DarkModeAware.Value;
    }
}
