/*
 * Exposes icon images as static System.Drawing.Image properties, one group per icon name, and each
 * group follows the same pattern. A _Raw variant, a default, an _Unscaled variant and three scaled
 * variants each return the Value of the lazy_ field with the same name. A WithSize method then
 * picks one of five of these from an IconSize value. A separate _DarkModeAware property per icon
 * forwards to its own lazy_ field as well, so when and how each image is built depends only on
 * those fields.
 */
using System;
using System.Runtime.Versioning;
using System.Diagnostics.CodeAnalysis;

using SD = System.Drawing;
using Eto.Forms;
using Eto.Drawing;


using Zenranix.Modeler.Utility.Log;
using Zenranix.Modeler.Utility.Io;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming.Icons;
using Zenranix.Modeler.Theming.Resources;

using NI = Zenranix.Modeler.Theming.Resources.IconNIAssets;

namespace Zenranix.Modeler.Theming
{
    public partial class Icons
    {
        /// <summary>
        /// Maps each handled IconSize to one of the group's properties; note that Plain returns the
        /// _Unscaled image, not a property named Plain. Any other value throws
        /// NotSupportedException whose message names this method and the size. An undefined cast
        /// such as (IconSize)99 appears as its number, giving "MFEntitiesDeleteWithSize does not
        /// support size 99".
        /// </summary>
        public static SD.Image MFEntitiesDeleteWithSize(IconSize iconSize) => iconSize switch
        {
            IconSize.Half          => MFEntitiesDelete_Half,
            IconSize.Default       => MFEntitiesDelete,
            IconSize.Plain         => MFEntitiesDelete_Unscaled,
            IconSize.OneAndAHalf   => MFEntitiesDelete_OneAndAHalf,
            IconSize.Double        => MFEntitiesDelete_Double,
            _                      => throw new NotSupportedException($"MFEntitiesDeleteWithSize does not support size {iconSize}"),
        };

        /// <summary>
        /// Not reachable through MFEntitiesDeleteWithSize; callers that want the dark-mode image
        /// must read this property directly, since the switch never returns it.
        /// </summary>
        public static SD.Image MFEntitiesDelete_DarkModeAware => lazy_MFEntitiesDelete_DarkModeAware.Value;


        /// <summary>
        /// Like every _Raw property in this class, this one has no IconSize case, so only direct
        /// callers get it.
        /// </summary>
        public static SD.Image MFEntitiesEdit_Raw => lazy_MFEntitiesEdit_Raw.Value;
        /// <summary>
        /// The unsuffixed property is what IconSize.Default resolves to in MFEntitiesEditWithSize
        /// below, so a change to lazy_MFEntitiesEdit changes both paths at once.
        /// </summary>
        public static SD.Image MFEntitiesEdit => lazy_MFEntitiesEdit.Value;
        /// <summary>
        /// Returned for IconSize.Plain by the size switch below, which is the only way a size value
        /// reaches this image.
        /// </summary>
        public static SD.Image MFEntitiesEdit_Unscaled => lazy_MFEntitiesEdit_Unscaled.Value;
        public static SD.Image MFEntitiesEdit_Half => lazy_MFEntitiesEdit_Half.Value;
        public static SD.Image MFEntitiesEdit_OneAndAHalf => lazy_MFEntitiesEdit_OneAndAHalf.Value;
        public static SD.Image MFEntitiesEdit_Double => lazy_MFEntitiesEdit_Double.Value;

        /// <summary>
        /// Same five-way mapping as the other WithSize methods.
        /// MFEntitiesEditWithSize(IconSize.Double) returns MFEntitiesEdit_Double, which reads
        /// lazy_MFEntitiesEdit_Double.Value, so repeated calls see whatever that field yields each
        /// time.
        /// </summary>
        public static SD.Image MFEntitiesEditWithSize(IconSize iconSize) => iconSize switch
        {
            IconSize.Half          => MFEntitiesEdit_Half,
            IconSize.Default       => MFEntitiesEdit,
            IconSize.Plain         => MFEntitiesEdit_Unscaled,
            IconSize.OneAndAHalf   => MFEntitiesEdit_OneAndAHalf,
            IconSize.Double        => MFEntitiesEdit_Double,
            _                      => throw new NotSupportedException($"MFEntitiesEditWithSize does not support size {iconSize}"),
        };

        /// <summary>
        /// Forwards to its own lazy_ field and is independent of the five sized variants above it.
        /// </summary>
        public static SD.Image MFEntitiesEdit_DarkModeAware => lazy_MFEntitiesEdit_DarkModeAware.Value;


        /// <summary>
        /// Each property here is a one-line forward; adding a new size means adding a property, a
        /// lazy_ field and a case in MFEntitiesRetrieveWithSize together, or the switch falls to
        /// its throwing default.
        /// </summary>
        public static SD.Image MFEntitiesRetrieve_Raw => lazy_MFEntitiesRetrieve_Raw.Value;
        public static SD.Image MFEntitiesRetrieve => lazy_MFEntitiesRetrieve.Value;
        public static SD.Image MFEntitiesRetrieve_Unscaled => lazy_MFEntitiesRetrieve_Unscaled.Value;
        public static SD.Image MFEntitiesRetrieve_Half => lazy_MFEntitiesRetrieve_Half.Value;
        public static SD.Image MFEntitiesRetrieve_OneAndAHalf => lazy_MFEntitiesRetrieve_OneAndAHalf.Value;
        public static SD.Image MFEntitiesRetrieve_Double => lazy_MFEntitiesRetrieve_Double.Value;

        /// <summary>
        /// Half goes to _Half, Default to the unsuffixed property, Plain to _Unscaled, OneAndAHalf
        /// to _OneAndAHalf and Double to _Double. For example, IconSize.OneAndAHalf yields
        /// MFEntitiesRetrieve_OneAndAHalf.
        /// </summary>
        public static SD.Image MFEntitiesRetrieveWithSize(IconSize iconSize) => iconSize switch
        {
            IconSize.Half          => MFEntitiesRetrieve_Half,
            IconSize.Default       => MFEntitiesRetrieve,
            IconSize.Plain         => MFEntitiesRetrieve_Unscaled,
            IconSize.OneAndAHalf   => MFEntitiesRetrieve_OneAndAHalf,
            IconSize.Double        => MFEntitiesRetrieve_Double,
            _                      => throw new NotSupportedException($"MFEntitiesRetrieveWithSize does not support size {iconSize}"),
        };

        /// <summary>
        /// Read directly; no IconSize value selects it.
        /// </summary>
        public static SD.Image MFEntitiesRetrieve_DarkModeAware => lazy_MFEntitiesRetrieve_DarkModeAware.Value;


        /// <summary>
        /// Rollback group, shaped like the groups above: six variants plus a dark-mode property,
        /// each a forward to the matching lazy_ field.
        /// </summary>
        public static SD.Image MFEntitiesRollback_Raw => lazy_MFEntitiesRollback_Raw.Value;
        public static SD.Image MFEntitiesRollback => lazy_MFEntitiesRollback.Value;
        public static SD.Image MFEntitiesRollback_Unscaled => lazy_MFEntitiesRollback_Unscaled.Value;
        public static SD.Image MFEntitiesRollback_Half => lazy_MFEntitiesRollback_Half.Value;
        public static SD.Image MFEntitiesRollback_OneAndAHalf => lazy_MFEntitiesRollback_OneAndAHalf.Value;
        public static SD.Image MFEntitiesRollback_Double => lazy_MFEntitiesRollback_Double.Value;

        /// <summary>
        /// A size not in the five cases throws rather than falling back to the default image, so a
        /// caller that passes an unexpected IconSize gets an exception instead of a picture.
        /// </summary>
        public static SD.Image MFEntitiesRollbackWithSize(IconSize iconSize) => iconSize switch
        {
            IconSize.Half          => MFEntitiesRollback_Half,
            IconSize.Default       => MFEntitiesRollback,
            IconSize.Plain         => MFEntitiesRollback_Unscaled,
            IconSize.OneAndAHalf   => MFEntitiesRollback_OneAndAHalf,
            IconSize.Double        => MFEntitiesRollback_Double,
            _                      => throw new NotSupportedException($"MFEntitiesRollbackWithSize does not support size {iconSize}"),
        };

        public static SD.Image MFEntitiesRollback_DarkModeAware => lazy_MFEntitiesRollback_DarkModeAware.Value;


        /// <summary>
        /// Start of the MFEntityCast group; the _Raw image is outside the size switch like the
        /// other _Raw properties.
        /// </summary>
        public static SD.Image MFEntityCast_Raw => lazy_MFEntityCast_Raw.Value;
        public static SD.Image MFEntityCast => lazy_MFEntityCast.Value;
        public static SD.Image MFEntityCast_Unscaled => lazy_MFEntityCast_Unscaled.Value;
        public static SD.Image MFEntityCast_Half => lazy_MFEntityCast_Half.Value;
        public static SD.Image MFEntityCast_OneAndAHalf => lazy_MFEntityCast_OneAndAHalf.Value;
        public static SD.Image MFEntityCast_Double => lazy_MFEntityCast_Double.Value;

        /// <summary>
        /// MFEntityCastWithSize(IconSize.Half) returns MFEntityCast_Half. The exception text embeds
        /// the method name as a literal, so renaming the method without updating the string leaves
        /// an outdated message.
        /// </summary>
        public static SD.Image MFEntityCastWithSize(IconSize iconSize) => iconSize switch
        {
            IconSize.Half          => MFEntityCast_Half,
            IconSize.Default       => MFEntityCast,
            IconSize.Plain         => MFEntityCast_Unscaled,
            IconSize.OneAndAHalf   => MFEntityCast_OneAndAHalf,
            IconSize.Double        => MFEntityCast_Double,
            _                      => throw new NotSupportedException($"MFEntityCastWithSize does not support size {iconSize}"),
        };

        /// <summary>
        /// Dark-mode variant for MFEntityCast, served from its own field and not through the
        /// switch.
        /// </summary>
        public static SD.Image MFEntityCast_DarkModeAware => lazy_MFEntityCast_DarkModeAware.Value;


        /// <summary>
        /// MFEntityCreate group; each getter evaluates its lazy_ field's Value on every access and
        /// keeps no state of its own.
        /// </summary>
        public static SD.Image MFEntityCreate_Raw => lazy_MFEntityCreate_Raw.Value;
        public static SD.Image MFEntityCreate => lazy_MFEntityCreate.Value;
        public static SD.Image MFEntityCreate_Unscaled => lazy_MFEntityCreate_Unscaled.Value;
        public static SD.Image MFEntityCreate_Half => lazy_MFEntityCreate_Half.Value;
        public static SD.Image MFEntityCreate_OneAndAHalf => lazy_MFEntityCreate_OneAndAHalf.Value;
        public static SD.Image MFEntityCreate_Double => lazy_MFEntityCreate_Double.Value;

        /// <summary>
        /// IconSize.Plain gives MFEntityCreate_Unscaled. This is the one case where the enum name
        /// and the property suffix differ, so it is easy to mismatch when editing.
        /// </summary>
        public static SD.Image MFEntityCreateWithSize(IconSize iconSize) => iconSize switch
        {
            IconSize.Half          => MFEntityCreate_Half,
            IconSize.Default       => MFEntityCreate,
            IconSize.Plain         => MFEntityCreate_Unscaled,
            IconSize.OneAndAHalf   => MFEntityCreate_OneAndAHalf,
            IconSize.Double        => MFEntityCreate_Double,
            _                      => throw new NotSupportedException($"MFEntityCreateWithSize does not support size {iconSize}"),
        };

        /// <summary>
        /// Reached only by direct reference.
        /// </summary>
        public static SD.Image MFEntityCreate_DarkModeAware => lazy_MFEntityCreate_DarkModeAware.Value;


        /// <summary>
        /// MFExportMapping variants, all forwarding one-to-one to lazy_ fields of the same suffix.
        /// </summary>
        public static SD.Image MFExportMapping_Raw => lazy_MFExportMapping_Raw.Value;
        public static SD.Image MFExportMapping => lazy_MFExportMapping.Value;
        public static SD.Image MFExportMapping_Unscaled => lazy_MFExportMapping_Unscaled.Value;
        public static SD.Image MFExportMapping_Half => lazy_MFExportMapping_Half.Value;
        public static SD.Image MFExportMapping_OneAndAHalf => lazy_MFExportMapping_OneAndAHalf.Value;
        public static SD.Image MFExportMapping_Double => lazy_MFExportMapping_Double.Value;

        /// <summary>
        /// Five-case switch for MFExportMapping. IconSize.Default yields MFExportMapping, the
        /// property without a suffix, not a member named Default.
        /// </summary>
        public static SD.Image MFExportMappingWithSize(IconSize iconSize) => iconSize switch
        {
            IconSize.Half          => MFExportMapping_Half,
            IconSize.Default       => MFExportMapping,
            IconSize.Plain         => MFExportMapping_Unscaled,
            IconSize.OneAndAHalf   => MFExportMapping_OneAndAHalf,
            IconSize.Double        => MFExportMapping_Double,
            _                      => throw new NotSupportedException($"MFExportMappingWithSize does not support size {iconSize}"),
        };

        /// <summary>
        /// Dark-mode image for MFExportMapping; it has no sized counterparts, so no IconSize
        /// applies to it.
        /// </summary>
        public static SD.Image MFExportMapping_DarkModeAware => lazy_MFExportMapping_DarkModeAware.Value;


        /// <summary>
        /// MFGenerateDocument group, which has the same layout and the same forwarding rule as the
        /// groups above.
        /// </summary>
        public static SD.Image MFGenerateDocument_Raw => lazy_MFGenerateDocument_Raw.Value;
        public static SD.Image MFGenerateDocument => lazy_MFGenerateDocument.Value;
        public static SD.Image MFGenerateDocument_Unscaled => lazy_MFGenerateDocument_Unscaled.Value;
        public static SD.Image MFGenerateDocument_Half => lazy_MFGenerateDocument_Half.Value;
        public static SD.Image MFGenerateDocument_OneAndAHalf => lazy_MFGenerateDocument_OneAndAHalf.Value;
        public static SD.Image MFGenerateDocument_Double => lazy_MFGenerateDocument_Double.Value;

        /// <summary>
        /// For IconSize.Double this returns MFGenerateDocument_Double. Any other enum member not
        /// listed here, or an undefined value, ends in NotSupportedException.
        /// </summary>
        public static SD.Image MFGenerateDocumentWithSize(IconSize iconSize) => iconSize switch
        {
            IconSize.Half          => MFGenerateDocument_Half,
            IconSize.Default       => MFGenerateDocument,
            IconSize.Plain         => MFGenerateDocument_Unscaled,
            IconSize.OneAndAHalf   => MFGenerateDocument_OneAndAHalf,
            IconSize.Double        => MFGenerateDocument_Double,
            _                      => throw new NotSupportedException($"MFGenerateDocumentWithSize does not support size {iconSize}"),
        };

        /// <summary>
        /// Separate from the sized variants; reading it does not touch the other lazy_ fields of
        /// this group.
        /// </summary>
        public static SD.Image MFGenerateDocument_DarkModeAware => lazy_MFGenerateDocument_DarkModeAware.Value;


        /// <summary>
        /// MFImportMapping variants. Each property reads only its own field, so accessing one size
        /// does not evaluate the others.
        /// </summary>
        public static SD.Image MFImportMapping_Raw => lazy_MFImportMapping_Raw.Value;
        public static SD.Image MFImportMapping => lazy_MFImportMapping.Value;
        public static SD.Image MFImportMapping_Unscaled => lazy_MFImportMapping_Unscaled.Value;
        public static SD.Image MFImportMapping_Half => lazy_MFImportMapping_Half.Value;
        public static SD.Image MFImportMapping_OneAndAHalf => lazy_MFImportMapping_OneAndAHalf.Value;
        public static SD.Image MFImportMapping_Double => lazy_MFImportMapping_Double.Value;

        /// <summary>
        /// Maps IconSize to MFImportMapping's sized properties. An unsupported value such as
        /// (IconSize)99 produces "MFImportMappingWithSize does not support size 99".
        /// </summary>
        public static SD.Image MFImportMappingWithSize(IconSize iconSize) => iconSize switch
        {
            IconSize.Half          => MFImportMapping_Half,
            IconSize.Default       => MFImportMapping,
            IconSize.Plain         => MFImportMapping_Unscaled,
            IconSize.OneAndAHalf   => MFImportMapping_OneAndAHalf,
            IconSize.Double        => MFImportMapping_Double,
            _                      => throw new NotSupportedException($"MFImportMappingWithSize does not support size {iconSize}"),
        };

        /// <summary>
        /// Dark-mode variant, outside the size switch.
        /// </summary>
        public static SD.Image MFImportMapping_DarkModeAware => lazy_MFImportMapping_DarkModeAware.Value;


        /// <summary>
        /// MFJavaActionCall group; _Raw is only available by name, never through
        /// MFJavaActionCallWithSize.
        /// </summary>
        public static SD.Image MFJavaActionCall_Raw => lazy_MFJavaActionCall_Raw.Value;
        public static SD.Image MFJavaActionCall => lazy_MFJavaActionCall.Value;
        public static SD.Image MFJavaActionCall_Unscaled => lazy_MFJavaActionCall_Unscaled.Value;
        public static SD.Image MFJavaActionCall_Half => lazy_MFJavaActionCall_Half.Value;
        public static SD.Image MFJavaActionCall_OneAndAHalf => lazy_MFJavaActionCall_OneAndAHalf.Value;
        public static SD.Image MFJavaActionCall_Double => lazy_MFJavaActionCall_Double.Value;

        /// <summary>
        /// IconSize.Half gives MFJavaActionCall_Half and IconSize.Plain gives
        /// MFJavaActionCall_Unscaled; every other branch follows the same suffix pattern.
        /// </summary>
        public static SD.Image MFJavaActionCallWithSize(IconSize iconSize) => iconSize switch
        {
            IconSize.Half          => MFJavaActionCall_Half,
            IconSize.Default       => MFJavaActionCall,
            IconSize.Plain         => MFJavaActionCall_Unscaled,
            IconSize.OneAndAHalf   => MFJavaActionCall_OneAndAHalf,
            IconSize.Double        => MFJavaActionCall_Double,
            _                      => throw new NotSupportedException($"MFJavaActionCallWithSize does not support size {iconSize}"),
        };

        /// <summary>
        /// Returned only when referenced directly.
        /// </summary>
        public static SD.Image MFJavaActionCall_DarkModeAware => lazy_MFJavaActionCall_DarkModeAware.Value;


        /// <summary>
        /// MFListDelete variants, each tied one-to-one to a lazy_ field whose name is the property
        /// name with a lazy_ prefix.
        /// </summary>
        public static SD.Image MFListDelete_Raw => lazy_MFListDelete_Raw.Value;
        public static SD.Image MFListDelete => lazy_MFListDelete.Value;
        public static SD.Image MFListDelete_Unscaled => lazy_MFListDelete_Unscaled.Value;
        public static SD.Image MFListDelete_Half => lazy_MFListDelete_Half.Value;
        public static SD.Image MFListDelete_OneAndAHalf => lazy_MFListDelete_OneAndAHalf.Value;
        public static SD.Image MFListDelete_Double => lazy_MFListDelete_Double.Value;

        /// <summary>
        /// Same five cases as the entity methods above. Keeping the case order and targets
        /// identical across groups lets callers swap icon names without changing size handling.
        /// </summary>
        public static SD.Image MFListDeleteWithSize(IconSize iconSize) => iconSize switch
        {
            IconSize.Half          => MFListDelete_Half,
            IconSize.Default       => MFListDelete,
            IconSize.Plain         => MFListDelete_Unscaled,
            IconSize.OneAndAHalf   => MFListDelete_OneAndAHalf,
            IconSize.Double        => MFListDelete_Double,
            _                      => throw new NotSupportedException($"MFListDeleteWithSize does not support size {iconSize}"),
        };

        /// <summary>
        /// Dark-mode image for MFListDelete, not selectable by size.
        /// </summary>
        public static SD.Image MFListDelete_DarkModeAware => lazy_MFListDelete_DarkModeAware.Value;


        /// <summary>
        /// MFListRetrieve group with the standard six sized or raw variants.
        /// </summary>
        public static SD.Image MFListRetrieve_Raw => lazy_MFListRetrieve_Raw.Value;
        public static SD.Image MFListRetrieve => lazy_MFListRetrieve.Value;
        public static SD.Image MFListRetrieve_Unscaled => lazy_MFListRetrieve_Unscaled.Value;
        public static SD.Image MFListRetrieve_Half => lazy_MFListRetrieve_Half.Value;
        public static SD.Image MFListRetrieve_OneAndAHalf => lazy_MFListRetrieve_OneAndAHalf.Value;
        public static SD.Image MFListRetrieve_Double => lazy_MFListRetrieve_Double.Value;

        /// <summary>
        /// IconSize.OneAndAHalf maps to MFListRetrieve_OneAndAHalf; an unlisted size throws instead
        /// of returning null or a default.
        /// </summary>
        public static SD.Image MFListRetrieveWithSize(IconSize iconSize) => iconSize switch
        {
            IconSize.Half          => MFListRetrieve_Half,
            IconSize.Default       => MFListRetrieve,
            IconSize.Plain         => MFListRetrieve_Unscaled,
            IconSize.OneAndAHalf   => MFListRetrieve_OneAndAHalf,
            IconSize.Double        => MFListRetrieve_Double,
            _                      => throw new NotSupportedException($"MFListRetrieveWithSize does not support size {iconSize}"),
        };

        /// <summary>
        /// Independent of the size switch above.
        /// </summary>
        public static SD.Image MFListRetrieve_DarkModeAware => lazy_MFListRetrieve_DarkModeAware.Value;


        /// <summary>
        /// MFListRollback variants, forwarding to matching lazy_ fields.
        /// </summary>
        public static SD.Image MFListRollback_Raw => lazy_MFListRollback_Raw.Value;
        public static SD.Image MFListRollback => lazy_MFListRollback.Value;
        public static SD.Image MFListRollback_Unscaled => lazy_MFListRollback_Unscaled.Value;
        public static SD.Image MFListRollback_Half => lazy_MFListRollback_Half.Value;
        public static SD.Image MFListRollback_OneAndAHalf => lazy_MFListRollback_OneAndAHalf.Value;
        public static SD.Image MFListRollback_Double => lazy_MFListRollback_Double.Value;

        /// <summary>
        /// The switch expression has a single throwing default arm, so it never returns null for an
        /// unhandled size; it returns whatever the chosen property yields.
        /// </summary>
        public static SD.Image MFListRollbackWithSize(IconSize iconSize) => iconSize switch
        {
            IconSize.Half          => MFListRollback_Half,
            IconSize.Default       => MFListRollback,
            IconSize.Plain         => MFListRollback_Unscaled,
            IconSize.OneAndAHalf   => MFListRollback_OneAndAHalf,
            IconSize.Double        => MFListRollback_Double,
            _                      => throw new NotSupportedException($"MFListRollbackWithSize does not support size {iconSize}"),
        };

        /// <summary>
        /// Dark-mode variant for MFListRollback.
        /// </summary>
        public static SD.Image MFListRollback_DarkModeAware => lazy_MFListRollback_DarkModeAware.Value;


        /// <summary>
        /// MFLogMessage group; like the others, all access goes through the Value of per-variant
        /// fields.
        /// </summary>
        public static SD.Image MFLogMessage_Raw => lazy_MFLogMessage_Raw.Value;
        public static SD.Image MFLogMessage => lazy_MFLogMessage.Value;
        public static SD.Image MFLogMessage_Unscaled => lazy_MFLogMessage_Unscaled.Value;
        public static SD.Image MFLogMessage_Half => lazy_MFLogMessage_Half.Value;
        public static SD.Image MFLogMessage_OneAndAHalf => lazy_MFLogMessage_OneAndAHalf.Value;
        public static SD.Image MFLogMessage_Double => lazy_MFLogMessage_Double.Value;

        /// <summary>
        /// MFLogMessageWithSize(IconSize.Default) returns MFLogMessage, which reads
        /// lazy_MFLogMessage.Value.
        /// </summary>
        public static SD.Image MFLogMessageWithSize(IconSize iconSize) => iconSize switch
        {
            IconSize.Half          => MFLogMessage_Half,
            IconSize.Default       => MFLogMessage,
            IconSize.Plain         => MFLogMessage_Unscaled,
            IconSize.OneAndAHalf   => MFLogMessage_OneAndAHalf,
            IconSize.Double        => MFLogMessage_Double,
            _                      => throw new NotSupportedException($"MFLogMessageWithSize does not support size {iconSize}"),
        };

        /// <summary>
        /// Not returned by MFLogMessageWithSize for any IconSize.
        /// </summary>
        public static SD.Image MFLogMessage_DarkModeAware => lazy_MFLogMessage_DarkModeAware.Value;


        /// <summary>
        /// MFMeterCounter variants, one property per lazy_ field.
        /// </summary>
        public static SD.Image MFMeterCounter_Raw => lazy_MFMeterCounter_Raw.Value;
        public static SD.Image MFMeterCounter => lazy_MFMeterCounter.Value;
        public static SD.Image MFMeterCounter_Unscaled => lazy_MFMeterCounter_Unscaled.Value;
        public static SD.Image MFMeterCounter_Half => lazy_MFMeterCounter_Half.Value;
        public static SD.Image MFMeterCounter_OneAndAHalf => lazy_MFMeterCounter_OneAndAHalf.Value;
        public static SD.Image MFMeterCounter_Double => lazy_MFMeterCounter_Double.Value;

        /// <summary>
        /// Standard mapping for MFMeterCounter. Plain resolves to _Unscaled, and values outside the
        /// five cases raise NotSupportedException naming MFMeterCounterWithSize.
        /// </summary>
        public static SD.Image MFMeterCounterWithSize(IconSize iconSize) => iconSize switch
        {
            IconSize.Half          => MFMeterCounter_Half,
            IconSize.Default       => MFMeterCounter,
            IconSize.Plain         => MFMeterCounter_Unscaled,
            IconSize.OneAndAHalf   => MFMeterCounter_OneAndAHalf,
            IconSize.Double        => MFMeterCounter_Double,
            _                      => throw new NotSupportedException($"MFMeterCounterWithSize does not support size {iconSize}"),
        };

        /// <summary>
        /// Dark-mode image read directly from its field.
        /// </summary>
        public static SD.Image MFMeterCounter_DarkModeAware => lazy_MFMeterCounter_DarkModeAware.Value;


        /// <summary>
        /// MFMeterCounterIncrementByOne group; the long base name is repeated verbatim in every
        /// property, field and the switch's message.
        /// </summary>
        public static SD.Image MFMeterCounterIncrementByOne_Raw => lazy_MFMeterCounterIncrementByOne_Raw.Value;
        public static SD.Image MFMeterCounterIncrementByOne => lazy_MFMeterCounterIncrementByOne.Value;
        public static SD.Image MFMeterCounterIncrementByOne_Unscaled => lazy_MFMeterCounterIncrementByOne_Unscaled.Value;
        public static SD.Image MFMeterCounterIncrementByOne_Half => lazy_MFMeterCounterIncrementByOne_Half.Value;
        public static SD.Image MFMeterCounterIncrementByOne_OneAndAHalf => lazy_MFMeterCounterIncrementByOne_OneAndAHalf.Value;
        public static SD.Image MFMeterCounterIncrementByOne_Double => lazy_MFMeterCounterIncrementByOne_Double.Value;

        /// <summary>
        /// IconSize.Double gives MFMeterCounterIncrementByOne_Double; an unsupported size yields a
        /// message starting "MFMeterCounterIncrementByOneWithSize does not support size".
        /// </summary>
        public static SD.Image MFMeterCounterIncrementByOneWithSize(IconSize iconSize) => iconSize switch
        {
            IconSize.Half          => MFMeterCounterIncrementByOne_Half,
            IconSize.Default       => MFMeterCounterIncrementByOne,
            IconSize.Plain         => MFMeterCounterIncrementByOne_Unscaled,
            IconSize.OneAndAHalf   => MFMeterCounterIncrementByOne_OneAndAHalf,
            IconSize.Double        => MFMeterCounterIncrementByOne_Double,
            _                      => throw new NotSupportedException($"MFMeterCounterIncrementByOneWithSize does not support size {iconSize}"),
        };

        /// <summary>
        /// Reached only by name, like every other _DarkModeAware property.
        /// </summary>
        public static SD.Image MFMeterCounterIncrementByOne_DarkModeAware => lazy_MFMeterCounterIncrementByOne_DarkModeAware.Value;


        /// <summary>
        /// MFMeterGauge variants with the same forwarding rule.
        /// </summary>
        public static SD.Image MFMeterGauge_Raw => lazy_MFMeterGauge_Raw.Value;
        public static SD.Image MFMeterGauge => lazy_MFMeterGauge.Value;
        public static SD.Image MFMeterGauge_Unscaled => lazy_MFMeterGauge_Unscaled.Value;
        public static SD.Image MFMeterGauge_Half => lazy_MFMeterGauge_Half.Value;
        public static SD.Image MFMeterGauge_OneAndAHalf => lazy_MFMeterGauge_OneAndAHalf.Value;
        public static SD.Image MFMeterGauge_Double => lazy_MFMeterGauge_Double.Value;

        /// <summary>
        /// Five-case selection for MFMeterGauge; for example, IconSize.Half returns
        /// MFMeterGauge_Half.
        /// </summary>
        public static SD.Image MFMeterGaugeWithSize(IconSize iconSize) => iconSize switch
        {
            IconSize.Half          => MFMeterGauge_Half,
            IconSize.Default       => MFMeterGauge,
            IconSize.Plain         => MFMeterGauge_Unscaled,
            IconSize.OneAndAHalf   => MFMeterGauge_OneAndAHalf,
            IconSize.Double        => MFMeterGauge_Double,
            _                      => throw new NotSupportedException($"MFMeterGaugeWithSize does not support size {iconSize}"),
        };

        /// <summary>
        /// Dark-mode variant, outside the size mapping.
        /// </summary>
        public static SD.Image MFMeterGauge_DarkModeAware => lazy_MFMeterGauge_DarkModeAware.Value;


        /// <summary>
        /// MFMicroflowCall group, one getter per lazy_ field.
        /// </summary>
        public static SD.Image MFMicroflowCall_Raw => lazy_MFMicroflowCall_Raw.Value;
        public static SD.Image MFMicroflowCall => lazy_MFMicroflowCall.Value;
        public static SD.Image MFMicroflowCall_Unscaled => lazy_MFMicroflowCall_Unscaled.Value;
        public static SD.Image MFMicroflowCall_Half => lazy_MFMicroflowCall_Half.Value;
        public static SD.Image MFMicroflowCall_OneAndAHalf => lazy_MFMicroflowCall_OneAndAHalf.Value;
        public static SD.Image MFMicroflowCall_Double => lazy_MFMicroflowCall_Double.Value;

        /// <summary>
        /// IconSize.Plain returns MFMicroflowCall_Unscaled; other listed sizes match their suffix,
        /// and the rest throw.
        /// </summary>
        public static SD.Image MFMicroflowCallWithSize(IconSize iconSize) => iconSize switch
        {
            IconSize.Half          => MFMicroflowCall_Half,
            IconSize.Default       => MFMicroflowCall,
            IconSize.Plain         => MFMicroflowCall_Unscaled,
            IconSize.OneAndAHalf   => MFMicroflowCall_OneAndAHalf,
            IconSize.Double        => MFMicroflowCall_Double,
            _                      => throw new NotSupportedException($"MFMicroflowCallWithSize does not support size {iconSize}"),
        };

        /// <summary>
        /// Dark-mode image for MFMicroflowCall.
        /// </summary>
        public static SD.Image MFMicroflowCall_DarkModeAware => lazy_MFMicroflowCall_DarkModeAware.Value;


        /// <summary>
        /// MFNanoflowCall variants, forwarding exactly like the MFMicroflowCall group above.
        /// </summary>
        public static SD.Image MFNanoflowCall_Raw => lazy_MFNanoflowCall_Raw.Value;
        public static SD.Image MFNanoflowCall => lazy_MFNanoflowCall.Value;
        public static SD.Image MFNanoflowCall_Unscaled => lazy_MFNanoflowCall_Unscaled.Value;
        public static SD.Image MFNanoflowCall_Half => lazy_MFNanoflowCall_Half.Value;
        public static SD.Image MFNanoflowCall_OneAndAHalf => lazy_MFNanoflowCall_OneAndAHalf.Value;
        public static SD.Image MFNanoflowCall_Double => lazy_MFNanoflowCall_Double.Value;

        /// <summary>
        /// IconSize.OneAndAHalf yields MFNanoflowCall_OneAndAHalf; an undefined size throws
        /// NotSupportedException naming MFNanoflowCallWithSize.
        /// </summary>
        public static SD.Image MFNanoflowCallWithSize(IconSize iconSize) => iconSize switch
        {
            IconSize.Half          => MFNanoflowCall_Half,
            IconSize.Default       => MFNanoflowCall,
            IconSize.Plain         => MFNanoflowCall_Unscaled,
            IconSize.OneAndAHalf   => MFNanoflowCall_OneAndAHalf,
            IconSize.Double        => MFNanoflowCall_Double,
            _                      => throw new NotSupportedException($"MFNanoflowCallWithSize does not support size {iconSize}"),
        };

        /// <summary>
        /// Selected only by direct reference, never by size.
        /// </summary>
        public static SD.Image MFNanoflowCall_DarkModeAware => lazy_MFNanoflowCall_DarkModeAware.Value;


        /// <summary>
        /// MFPushToDevice group in the standard layout.
        /// </summary>
        public static SD.Image MFPushToDevice_Raw => lazy_MFPushToDevice_Raw.Value;
        public static SD.Image MFPushToDevice => lazy_MFPushToDevice.Value;
        public static SD.Image MFPushToDevice_Unscaled => lazy_MFPushToDevice_Unscaled.Value;
        public static SD.Image MFPushToDevice_Half => lazy_MFPushToDevice_Half.Value;
        public static SD.Image MFPushToDevice_OneAndAHalf => lazy_MFPushToDevice_OneAndAHalf.Value;
        public static SD.Image MFPushToDevice_Double => lazy_MFPushToDevice_Double.Value;

        /// <summary>
        /// IconSize.Default returns MFPushToDevice, while an unhandled size throws instead of
        /// falling back to that default image.
        /// </summary>
        public static SD.Image MFPushToDeviceWithSize(IconSize iconSize) => iconSize switch
        {
            IconSize.Half          => MFPushToDevice_Half,
            IconSize.Default       => MFPushToDevice,
            IconSize.Plain         => MFPushToDevice_Unscaled,
            IconSize.OneAndAHalf   => MFPushToDevice_OneAndAHalf,
            IconSize.Double        => MFPushToDevice_Double,
            _                      => throw new NotSupportedException($"MFPushToDeviceWithSize does not support size {iconSize}"),
        };

        /// <summary>
        /// Dark-mode variant for MFPushToDevice.
        /// </summary>
        public static SD.Image MFPushToDevice_DarkModeAware => lazy_MFPushToDevice_DarkModeAware.Value;


        /// <summary>
        /// MFSendExternalObject _Raw, default and _Unscaled variants follow the same one-to-one
        /// forwarding to lazy_ fields.
        /// </summary>
        public static SD.Image MFSendExternalObject_Raw => lazy_MFSendExternalObject_Raw.Value;
        public static SD.Image MFSendExternalObject => lazy_MFSendExternalObject.Value;
        /// <summary>
        /// Like the other _Unscaled properties, this is the image an IconSize.Plain case returns in
        /// the group's size switch.
        /// </summary>
        public static SD.Image MFSendExternalObject_Unscaled => lazy_MFSendExternalObject_Unscaled.Value;
    }
}
