/*
 * Exposes icons as static read-only Eto.Drawing.Image properties on the static partial class
 * EtoIcons. Each property is a single expression that passes two resource-name strings to GetImage
 * and returns its result. Nothing is stored here: because every property is expression-bodied,
 * each read calls GetImage again, and any caching or choice between the two names is left to
 * GetImage. Entries are sorted alphabetically, ignoring case, from MFEntityCast to PhoneNative,
 * the two names in the file name. Each property name equals the file stem used in both of its
 * resource names.
 */
namespace Zenranix.Modeler.Theming {

    public static partial class EtoIcons {

        /// <summary>
        /// Each property below reads one icon by resource name. The first string names the light
        /// picture and the second names the dark one. The dark name is always the light name with
        /// ".Dark" inserted after ".Icons". For example,
        /// "Zenranix.Modeler.Theming.Icons.MFEntityCast.png" becomes
        /// "Zenranix.Modeler.Theming.Icons.Dark.MFEntityCast.png". Keep that order, light first and
        /// dark second, when adding an entry, because every entry here follows it.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MFEntityCast => GetImage("Zenranix.Modeler.Theming.Icons.MFEntityCast.png", "Zenranix.Modeler.Theming.Icons.Dark.MFEntityCast.png");

        /// <summary>
        /// As with MFEntityCast, the light name is ".Icons.MFEntityCreate.png" and the dark name is
        /// ".Icons.Dark.MFEntityCreate.png". Only the stem changes from one entry to the next.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MFEntityCreate => GetImage("Zenranix.Modeler.Theming.Icons.MFEntityCreate.png", "Zenranix.Modeler.Theming.Icons.Dark.MFEntityCreate.png");

        /// <summary>
        /// The stem "MFExportMapping" matches the property name exactly, including case, in both
        /// strings.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MFExportMapping => GetImage("Zenranix.Modeler.Theming.Icons.MFExportMapping.png", "Zenranix.Modeler.Theming.Icons.Dark.MFExportMapping.png");

        /// <summary>
        /// Reading MFGenerateDocument calls GetImage every time, because an expression-bodied
        /// property keeps no value between reads.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MFGenerateDocument => GetImage("Zenranix.Modeler.Theming.Icons.MFGenerateDocument.png", "Zenranix.Modeler.Theming.Icons.Dark.MFGenerateDocument.png");

        /// <summary>
        /// The compiler does not check these literals against the resources, so a misspelled stem
        /// here still builds. The mistake only reaches GetImage at run time.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MFImportMapping => GetImage("Zenranix.Modeler.Theming.Icons.MFImportMapping.png", "Zenranix.Modeler.Theming.Icons.Dark.MFImportMapping.png");

        /// <summary>
        /// Both strings share the prefix "Zenranix.Modeler.Theming.Icons."; the second adds "Dark."
        /// before the stem "MFJavaActionCall".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MFJavaActionCall => GetImage("Zenranix.Modeler.Theming.Icons.MFJavaActionCall.png", "Zenranix.Modeler.Theming.Icons.Dark.MFJavaActionCall.png");

        /// <summary>
        /// "MFListDelete" sorts after "MFJavaActionCall" and before "MFListRetrieve", which keeps
        /// the alphabetical order.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MFListDelete => GetImage("Zenranix.Modeler.Theming.Icons.MFListDelete.png", "Zenranix.Modeler.Theming.Icons.Dark.MFListDelete.png");

        /// <summary>
        /// The dark name comes from the light one: "...Icons.MFListRetrieve.png" becomes
        /// "...Icons.Dark.MFListRetrieve.png".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MFListRetrieve => GetImage("Zenranix.Modeler.Theming.Icons.MFListRetrieve.png", "Zenranix.Modeler.Theming.Icons.Dark.MFListRetrieve.png");

        /// <summary>
        /// Like every property here, this one carries CanBeNull, so callers should not assume the
        /// returned image is non-null.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MFListRollback => GetImage("Zenranix.Modeler.Theming.Icons.MFListRollback.png", "Zenranix.Modeler.Theming.Icons.Dark.MFListRollback.png");

        /// <summary>
        /// MFLogMessage uses the same two-argument call, with the light name always passed first.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MFLogMessage => GetImage("Zenranix.Modeler.Theming.Icons.MFLogMessage.png", "Zenranix.Modeler.Theming.Icons.Dark.MFLogMessage.png");

        /// <summary>
        /// "MFMeterCounter" comes before "MFMeterCounterIncrementByOne" because a prefix sorts
        /// ahead of its longer extensions.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MFMeterCounter => GetImage("Zenranix.Modeler.Theming.Icons.MFMeterCounter.png", "Zenranix.Modeler.Theming.Icons.Dark.MFMeterCounter.png");

        /// <summary>
        /// Renaming this entry means editing three places: the property name and the stem inside
        /// both literals.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MFMeterCounterIncrementByOne => GetImage("Zenranix.Modeler.Theming.Icons.MFMeterCounterIncrementByOne.png", "Zenranix.Modeler.Theming.Icons.Dark.MFMeterCounterIncrementByOne.png");

        /// <summary>
        /// "MFMeterGauge" sorts after "MFMeterCounterIncrementByOne" because 'G' follows 'C'.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MFMeterGauge => GetImage("Zenranix.Modeler.Theming.Icons.MFMeterGauge.png", "Zenranix.Modeler.Theming.Icons.Dark.MFMeterGauge.png");

        /// <summary>
        /// The light name is "...Icons.MFMicroflowCall.png" and the dark name is
        /// "...Icons.Dark.MFMicroflowCall.png".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MFMicroflowCall => GetImage("Zenranix.Modeler.Theming.Icons.MFMicroflowCall.png", "Zenranix.Modeler.Theming.Icons.Dark.MFMicroflowCall.png");

        /// <summary>
        /// MFNanoflowCall returns whatever GetImage gives for this pair, with no null check or
        /// fallback of its own.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MFNanoflowCall => GetImage("Zenranix.Modeler.Theming.Icons.MFNanoflowCall.png", "Zenranix.Modeler.Theming.Icons.Dark.MFNanoflowCall.png");

        /// <summary>
        /// The stem is "MFPushToDevice", and both names end in ".png", as in every entry.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MFPushToDevice => GetImage("Zenranix.Modeler.Theming.Icons.MFPushToDevice.png", "Zenranix.Modeler.Theming.Icons.Dark.MFPushToDevice.png");

        /// <summary>
        /// "MFSendExternalObject" comes before the MFShow entries because "Se" sorts before "Sh".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MFSendExternalObject => GetImage("Zenranix.Modeler.Theming.Icons.MFSendExternalObject.png", "Zenranix.Modeler.Theming.Icons.Dark.MFSendExternalObject.png");

        /// <summary>
        /// This is the first of six MFShow entries, in alphabetical order: ErrorMessage, HomePage,
        /// InfoMessage, Page, ValidationFeedback and WarningMessage.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MFShowErrorMessage => GetImage("Zenranix.Modeler.Theming.Icons.MFShowErrorMessage.png", "Zenranix.Modeler.Theming.Icons.Dark.MFShowErrorMessage.png");

        /// <summary>
        /// The light name is "Zenranix.Modeler.Theming.Icons." plus "MFShowHomePage" plus ".png";
        /// the second argument adds "Dark." after "Icons.".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MFShowHomePage => GetImage("Zenranix.Modeler.Theming.Icons.MFShowHomePage.png", "Zenranix.Modeler.Theming.Icons.Dark.MFShowHomePage.png");

        /// <summary>
        /// Two reads of MFShowInfoMessage make two GetImage calls, and whether they return the same
        /// object depends on GetImage.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MFShowInfoMessage => GetImage("Zenranix.Modeler.Theming.Icons.MFShowInfoMessage.png", "Zenranix.Modeler.Theming.Icons.Dark.MFShowInfoMessage.png");

        /// <summary>
        /// "MFShowPage" sorts between "MFShowInfoMessage" and "MFShowValidationFeedback", since 'P'
        /// falls between 'I' and 'V'.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MFShowPage => GetImage("Zenranix.Modeler.Theming.Icons.MFShowPage.png", "Zenranix.Modeler.Theming.Icons.Dark.MFShowPage.png");

        /// <summary>
        /// The dark resource for this entry is
        /// "Zenranix.Modeler.Theming.Icons.Dark.MFShowValidationFeedback.png".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MFShowValidationFeedback => GetImage("Zenranix.Modeler.Theming.Icons.MFShowValidationFeedback.png", "Zenranix.Modeler.Theming.Icons.Dark.MFShowValidationFeedback.png");

        /// <summary>
        /// This is the last MFShow entry, and its two names differ only by the added "Dark."
        /// segment.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MFShowWarningMessage => GetImage("Zenranix.Modeler.Theming.Icons.MFShowWarningMessage.png", "Zenranix.Modeler.Theming.Icons.Dark.MFShowWarningMessage.png");

        /// <summary>
        /// This is the last entry with the "MF" prefix. "Microflow" sorts after it because,
        /// ignoring case, 'i' follows 'f'.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MFUnifyList => GetImage("Zenranix.Modeler.Theming.Icons.MFUnifyList.png", "Zenranix.Modeler.Theming.Icons.Dark.MFUnifyList.png");

        /// <summary>
        /// The stem "Microflow" is used as written in both names.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image Microflow => GetImage("Zenranix.Modeler.Theming.Icons.Microflow.png", "Zenranix.Modeler.Theming.Icons.Dark.Microflow.png");

        /// <summary>
        /// The light name is "...Icons.MicroflowActionHasCommit.png" and the dark name is
        /// "...Icons.Dark.MicroflowActionHasCommit.png".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MicroflowActionHasCommit => GetImage("Zenranix.Modeler.Theming.Icons.MicroflowActionHasCommit.png", "Zenranix.Modeler.Theming.Icons.Dark.MicroflowActionHasCommit.png");

        /// <summary>
        /// "MicroflowSolid" sorts before "MicroflowSolidSmall" because the shorter prefix comes
        /// first.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MicroflowSolid => GetImage("Zenranix.Modeler.Theming.Icons.MicroflowSolid.png", "Zenranix.Modeler.Theming.Icons.Dark.MicroflowSolid.png");

        /// <summary>
        /// MicroflowSolidSmall reads its own resource pair; nothing in this code scales it from
        /// MicroflowSolid.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MicroflowSolidSmall => GetImage("Zenranix.Modeler.Theming.Icons.MicroflowSolidSmall.png", "Zenranix.Modeler.Theming.Icons.Dark.MicroflowSolidSmall.png");

        /// <summary>
        /// Each read of MissingInUpdate passes both names to GetImage, and nothing here decides
        /// which of the two is used.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MissingInUpdate => GetImage("Zenranix.Modeler.Theming.Icons.MissingInUpdate.png", "Zenranix.Modeler.Theming.Icons.Dark.MissingInUpdate.png");

        /// <summary>
        /// "MLMappingDocument" comes after "MissingInUpdate" only because case is ignored. A plain
        /// ordinal sort would put 'L' ahead of lowercase 'i' and move the ML entries up.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MLMappingDocument => GetImage("Zenranix.Modeler.Theming.Icons.MLMappingDocument.png", "Zenranix.Modeler.Theming.Icons.Dark.MLMappingDocument.png");

        /// <summary>
        /// The stem "MLModelCall" appears in both strings, and the dark one inserts "Dark." right
        /// after "Icons.".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MLModelCall => GetImage("Zenranix.Modeler.Theming.Icons.MLModelCall.png", "Zenranix.Modeler.Theming.Icons.Dark.MLModelCall.png");

        /// <summary>
        /// "Module" is followed by ModuleImported, ModuleNotEditable and ModuleResource, and each
        /// of those is a separate resource pair.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image Module => GetImage("Zenranix.Modeler.Theming.Icons.Module.png", "Zenranix.Modeler.Theming.Icons.Dark.Module.png");

        /// <summary>
        /// This follows the Module pattern with the stem "ModuleImported".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image ModuleImported => GetImage("Zenranix.Modeler.Theming.Icons.ModuleImported.png", "Zenranix.Modeler.Theming.Icons.Dark.ModuleImported.png");

        /// <summary>
        /// A typo in either "ModuleNotEditable" literal would still compile and would only show up
        /// when GetImage runs.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image ModuleNotEditable => GetImage("Zenranix.Modeler.Theming.Icons.ModuleNotEditable.png", "Zenranix.Modeler.Theming.Icons.Dark.ModuleNotEditable.png");

        /// <summary>
        /// This is the last Module entry; its dark name is "...Icons.Dark.ModuleResource.png".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image ModuleResource => GetImage("Zenranix.Modeler.Theming.Icons.ModuleResource.png", "Zenranix.Modeler.Theming.Icons.Dark.ModuleResource.png");

        /// <summary>
        /// This is the first of four Move entries, which are in alphabetical rather than
        /// directional order: Down, Left, Right, Up.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MoveDown => GetImage("Zenranix.Modeler.Theming.Icons.MoveDown.png", "Zenranix.Modeler.Theming.Icons.Dark.MoveDown.png");

        /// <summary>
        /// The light name is "...Icons.MoveLeft.png" and the dark name is
        /// "...Icons.Dark.MoveLeft.png".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MoveLeft => GetImage("Zenranix.Modeler.Theming.Icons.MoveLeft.png", "Zenranix.Modeler.Theming.Icons.Dark.MoveLeft.png");

        /// <summary>
        /// MoveRight uses its own resource pair, like each direction.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MoveRight => GetImage("Zenranix.Modeler.Theming.Icons.MoveRight.png", "Zenranix.Modeler.Theming.Icons.Dark.MoveRight.png");

        /// <summary>
        /// This is the last Move entry, with the stem "MoveUp".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MoveUp => GetImage("Zenranix.Modeler.Theming.Icons.MoveUp.png", "Zenranix.Modeler.Theming.Icons.Dark.MoveUp.png");

        /// <summary>
        /// "Multiple" sorts after "MoveUp" because 'u' follows 'o', and it comes before the Mx
        /// entries.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image Multiple => GetImage("Zenranix.Modeler.Theming.Icons.Multiple.png", "Zenranix.Modeler.Theming.Icons.Dark.Multiple.png");

        /// <summary>
        /// This is the first Mx entry; "MxAcademy" comes before "MxBlog", which is followed by the
        /// MxDock entries.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MxAcademy => GetImage("Zenranix.Modeler.Theming.Icons.MxAcademy.png", "Zenranix.Modeler.Theming.Icons.Dark.MxAcademy.png");

        /// <summary>
        /// The stem "MxBlog" appears unchanged in both resource names.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MxBlog => GetImage("Zenranix.Modeler.Theming.Icons.MxBlog.png", "Zenranix.Modeler.Theming.Icons.Dark.MxBlog.png");

        /// <summary>
        /// This is the first of thirteen MxDock entries, running from MxDockAppSwitcher to
        /// MxDockMxStudioPro.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MxDockAppSwitcher => GetImage("Zenranix.Modeler.Theming.Icons.MxDockAppSwitcher.png", "Zenranix.Modeler.Theming.Icons.Dark.MxDockAppSwitcher.png");

        /// <summary>
        /// "MxDockExternalLink" sorts before "MxDockMxAcademy" because 'E' comes before 'M'.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MxDockExternalLink => GetImage("Zenranix.Modeler.Theming.Icons.MxDockExternalLink.png", "Zenranix.Modeler.Theming.Icons.Dark.MxDockExternalLink.png");

        /// <summary>
        /// MxDockMxAcademy and MxAcademy read different resource names, so changing one does not
        /// affect the other.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MxDockMxAcademy => GetImage("Zenranix.Modeler.Theming.Icons.MxDockMxAcademy.png", "Zenranix.Modeler.Theming.Icons.Dark.MxDockMxAcademy.png");

        /// <summary>
        /// The light name is "...Icons.MxDockMxCatalog.png" and the dark name is
        /// "...Icons.Dark.MxDockMxCatalog.png".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MxDockMxCatalog => GetImage("Zenranix.Modeler.Theming.Icons.MxDockMxCatalog.png", "Zenranix.Modeler.Theming.Icons.Dark.MxDockMxCatalog.png");

        /// <summary>
        /// "MxDockMxCloud" sorts before "MxDockMxCommunity" because 'l' comes before 'm'.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MxDockMxCloud => GetImage("Zenranix.Modeler.Theming.Icons.MxDockMxCloud.png", "Zenranix.Modeler.Theming.Icons.Dark.MxDockMxCloud.png");

        /// <summary>
        /// "MxDockMxCommunity" sorts before "MxDockMxControlCenter" because "Com" comes before
        /// "Con".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MxDockMxCommunity => GetImage("Zenranix.Modeler.Theming.Icons.MxDockMxCommunity.png", "Zenranix.Modeler.Theming.Icons.Dark.MxDockMxCommunity.png");

        /// <summary>
        /// The dark name is "...Icons.Dark.MxDockMxControlCenter.png".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MxDockMxControlCenter => GetImage("Zenranix.Modeler.Theming.Icons.MxDockMxControlCenter.png", "Zenranix.Modeler.Theming.Icons.Dark.MxDockMxControlCenter.png");

        /// <summary>
        /// MxDockMxDocs and MxDocs name different resources.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MxDockMxDocs => GetImage("Zenranix.Modeler.Theming.Icons.MxDockMxDocs.png", "Zenranix.Modeler.Theming.Icons.Dark.MxDockMxDocs.png");

        /// <summary>
        /// The stem "MxDockMxForum" is repeated unchanged in both names.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MxDockMxForum => GetImage("Zenranix.Modeler.Theming.Icons.MxDockMxForum.png", "Zenranix.Modeler.Theming.Icons.Dark.MxDockMxForum.png");

        /// <summary>
        /// Every read of MxDockMxHome makes a new GetImage call with this pair, since nothing is
        /// cached here.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MxDockMxHome => GetImage("Zenranix.Modeler.Theming.Icons.MxDockMxHome.png", "Zenranix.Modeler.Theming.Icons.Dark.MxDockMxHome.png");

        /// <summary>
        /// "MxDockMxMarketplace" sorts before "MxDockMxPortfolio" because 'M' comes before 'P'.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MxDockMxMarketplace => GetImage("Zenranix.Modeler.Theming.Icons.MxDockMxMarketplace.png", "Zenranix.Modeler.Theming.Icons.Dark.MxDockMxMarketplace.png");

        /// <summary>
        /// The light name is "...Icons.MxDockMxPortfolio.png" and the dark name is
        /// "...Icons.Dark.MxDockMxPortfolio.png".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MxDockMxPortfolio => GetImage("Zenranix.Modeler.Theming.Icons.MxDockMxPortfolio.png", "Zenranix.Modeler.Theming.Icons.Dark.MxDockMxPortfolio.png");

        /// <summary>
        /// This is the last MxDock entry. It sorts before "MxDocs" because "Dock" and "Docs" first
        /// differ at 'k' versus 's'.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MxDockMxStudioPro => GetImage("Zenranix.Modeler.Theming.Icons.MxDockMxStudioPro.png", "Zenranix.Modeler.Theming.Icons.Dark.MxDockMxStudioPro.png");

        /// <summary>
        /// The stem is "MxDocs", which is a separate pair from MxDockMxDocs.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MxDocs => GetImage("Zenranix.Modeler.Theming.Icons.MxDocs.png", "Zenranix.Modeler.Theming.Icons.Dark.MxDocs.png");

        /// <summary>
        /// MxForum is a separate pair from MxDockMxForum.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MxForum => GetImage("Zenranix.Modeler.Theming.Icons.MxForum.png", "Zenranix.Modeler.Theming.Icons.Dark.MxForum.png");

        /// <summary>
        /// This is the last Mx entry; its dark name is "...Icons.Dark.MxMarketplace.png".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image MxMarketplace => GetImage("Zenranix.Modeler.Theming.Icons.MxMarketplace.png", "Zenranix.Modeler.Theming.Icons.Dark.MxMarketplace.png");

        /// <summary>
        /// "Nanoflow" starts the N entries; its light name is "...Icons.Nanoflow.png".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image Nanoflow => GetImage("Zenranix.Modeler.Theming.Icons.Nanoflow.png", "Zenranix.Modeler.Theming.Icons.Dark.Nanoflow.png");

        /// <summary>
        /// This is the first of five Native entries: BuildingBlock, Layout, Page, PageTemplate and
        /// Snippet.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image NativeBuildingBlock => GetImage("Zenranix.Modeler.Theming.Icons.NativeBuildingBlock.png", "Zenranix.Modeler.Theming.Icons.Dark.NativeBuildingBlock.png");

        /// <summary>
        /// The stem "NativeLayout" appears unchanged in both strings.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image NativeLayout => GetImage("Zenranix.Modeler.Theming.Icons.NativeLayout.png", "Zenranix.Modeler.Theming.Icons.Dark.NativeLayout.png");

        /// <summary>
        /// NativePage sorts before NativePageTemplate because the prefix comes first.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image NativePage => GetImage("Zenranix.Modeler.Theming.Icons.NativePage.png", "Zenranix.Modeler.Theming.Icons.Dark.NativePage.png");

        /// <summary>
        /// The dark name is "...Icons.Dark.NativePageTemplate.png".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image NativePageTemplate => GetImage("Zenranix.Modeler.Theming.Icons.NativePageTemplate.png", "Zenranix.Modeler.Theming.Icons.Dark.NativePageTemplate.png");

        /// <summary>
        /// This is the last Native entry, with the stem "NativeSnippet".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image NativeSnippet => GetImage("Zenranix.Modeler.Theming.Icons.NativeSnippet.png", "Zenranix.Modeler.Theming.Icons.Dark.NativeSnippet.png");

        /// <summary>
        /// "NavigateBackward" sorts before the Navigation entries because 'e' comes before 'i'.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image NavigateBackward => GetImage("Zenranix.Modeler.Theming.Icons.NavigateBackward.png", "Zenranix.Modeler.Theming.Icons.Dark.NavigateBackward.png");

        /// <summary>
        /// The light name is "...Icons.NavigateForward.png" and the dark name is
        /// "...Icons.Dark.NavigateForward.png".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image NavigateForward => GetImage("Zenranix.Modeler.Theming.Icons.NavigateForward.png", "Zenranix.Modeler.Theming.Icons.Dark.NavigateForward.png");

        /// <summary>
        /// "NavigationList" comes before "NavigationTree".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image NavigationList => GetImage("Zenranix.Modeler.Theming.Icons.NavigationList.png", "Zenranix.Modeler.Theming.Icons.Dark.NavigationList.png");

        /// <summary>
        /// The stem "NavigationTree" matches the property name.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image NavigationTree => GetImage("Zenranix.Modeler.Theming.Icons.NavigationTree.png", "Zenranix.Modeler.Theming.Icons.Dark.NavigationTree.png");

        /// <summary>
        /// "NewChat" sorts before "NFClearFromClient" only because case is ignored; in ordinal
        /// order, lowercase 'e' comes after 'F'.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image NewChat => GetImage("Zenranix.Modeler.Theming.Icons.NewChat.png", "Zenranix.Modeler.Theming.Icons.Dark.NewChat.png");

        /// <summary>
        /// Both strings end in "NFClearFromClient.png", and the dark one inserts "Dark." before the
        /// stem.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image NFClearFromClient => GetImage("Zenranix.Modeler.Theming.Icons.NFClearFromClient.png", "Zenranix.Modeler.Theming.Icons.Dark.NFClearFromClient.png");

        /// <summary>
        /// "NFSyncData" follows "NFClearFromClient" because 'S' comes after 'C'.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image NFSyncData => GetImage("Zenranix.Modeler.Theming.Icons.NFSyncData.png", "Zenranix.Modeler.Theming.Icons.Dark.NFSyncData.png");

        /// <summary>
        /// NotEditable and ModuleNotEditable read separate resource pairs.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image NotEditable => GetImage("Zenranix.Modeler.Theming.Icons.NotEditable.png", "Zenranix.Modeler.Theming.Icons.Dark.NotEditable.png");

        /// <summary>
        /// This is the first of three NotificationCloseButton entries: plain, Hover and MouseDown.
        /// Each is a full pair, and nothing here switches between them.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image NotificationCloseButton => GetImage("Zenranix.Modeler.Theming.Icons.NotificationCloseButton.png", "Zenranix.Modeler.Theming.Icons.Dark.NotificationCloseButton.png");

        /// <summary>
        /// The stem is "NotificationCloseButtonHover".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image NotificationCloseButtonHover => GetImage("Zenranix.Modeler.Theming.Icons.NotificationCloseButtonHover.png", "Zenranix.Modeler.Theming.Icons.Dark.NotificationCloseButtonHover.png");

        /// <summary>
        /// The dark name is "...Icons.Dark.NotificationCloseButtonMouseDown.png".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image NotificationCloseButtonMouseDown => GetImage("Zenranix.Modeler.Theming.Icons.NotificationCloseButtonMouseDown.png", "Zenranix.Modeler.Theming.Icons.Dark.NotificationCloseButtonMouseDown.png");

        /// <summary>
        /// "NotificationInfo" sorts after the CloseButton entries because 'I' comes after 'C'.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image NotificationInfo => GetImage("Zenranix.Modeler.Theming.Icons.NotificationInfo.png", "Zenranix.Modeler.Theming.Icons.Dark.NotificationInfo.png");

        /// <summary>
        /// This starts the O entries; the stem "ODataService" keeps its capitals in both names.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image ODataService => GetImage("Zenranix.Modeler.Theming.Icons.ODataService.png", "Zenranix.Modeler.Theming.Icons.Dark.ODataService.png");

        /// <summary>
        /// "One" comes before "OneWayNavigableAssociation" because the prefix sorts first.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image One => GetImage("Zenranix.Modeler.Theming.Icons.One.png", "Zenranix.Modeler.Theming.Icons.Dark.One.png");

        /// <summary>
        /// The light name is "...Icons.OneWayNavigableAssociation.png" and the dark name is
        /// "...Icons.Dark.OneWayNavigableAssociation.png".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image OneWayNavigableAssociation => GetImage("Zenranix.Modeler.Theming.Icons.OneWayNavigableAssociation.png", "Zenranix.Modeler.Theming.Icons.Dark.OneWayNavigableAssociation.png");

        /// <summary>
        /// "OpenBrowser" sorts before "OpenDocument" because 'B' comes before 'D'.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image OpenBrowser => GetImage("Zenranix.Modeler.Theming.Icons.OpenBrowser.png", "Zenranix.Modeler.Theming.Icons.Dark.OpenBrowser.png");

        /// <summary>
        /// The stem "OpenDocument" appears unchanged in both names.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image OpenDocument => GetImage("Zenranix.Modeler.Theming.Icons.OpenDocument.png", "Zenranix.Modeler.Theming.Icons.Dark.OpenDocument.png");

        /// <summary>
        /// This is the first of four Padding entries, in alphabetical order: Bottom, Left, Right,
        /// Top.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image PaddingBottom => GetImage("Zenranix.Modeler.Theming.Icons.PaddingBottom.png", "Zenranix.Modeler.Theming.Icons.Dark.PaddingBottom.png");

        /// <summary>
        /// The light name is "...Icons.PaddingLeft.png" and the dark name is
        /// "...Icons.Dark.PaddingLeft.png".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image PaddingLeft => GetImage("Zenranix.Modeler.Theming.Icons.PaddingLeft.png", "Zenranix.Modeler.Theming.Icons.Dark.PaddingLeft.png");

        /// <summary>
        /// PaddingRight has its own pair, not a mirrored form of PaddingLeft.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image PaddingRight => GetImage("Zenranix.Modeler.Theming.Icons.PaddingRight.png", "Zenranix.Modeler.Theming.Icons.Dark.PaddingRight.png");

        /// <summary>
        /// This is the last Padding entry; "PaddingTop" sorts before "Page" because "Pad" comes
        /// before "Pag".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image PaddingTop => GetImage("Zenranix.Modeler.Theming.Icons.PaddingTop.png", "Zenranix.Modeler.Theming.Icons.Dark.PaddingTop.png");

        /// <summary>
        /// "Page" is the first of twelve entries whose names start with "Page", running through
        /// "PageView".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image Page => GetImage("Zenranix.Modeler.Theming.Icons.Page.png", "Zenranix.Modeler.Theming.Icons.Dark.Page.png");

        /// <summary>
        /// The stem "PageAdd" appears in both strings.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image PageAdd => GetImage("Zenranix.Modeler.Theming.Icons.PageAdd.png", "Zenranix.Modeler.Theming.Icons.Dark.PageAdd.png");

        /// <summary>
        /// The dark name is "...Icons.Dark.PageBreak.png".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image PageBreak => GetImage("Zenranix.Modeler.Theming.Icons.PageBreak.png", "Zenranix.Modeler.Theming.Icons.Dark.PageBreak.png");

        /// <summary>
        /// "PageCheckmark" sorts after "PageBreak" because 'C' comes after 'B'.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image PageCheckmark => GetImage("Zenranix.Modeler.Theming.Icons.PageCheckmark.png", "Zenranix.Modeler.Theming.Icons.Dark.PageCheckmark.png");

        /// <summary>
        /// The light name is "...Icons.PageDownload.png" and the dark name is
        /// "...Icons.Dark.PageDownload.png".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image PageDownload => GetImage("Zenranix.Modeler.Theming.Icons.PageDownload.png", "Zenranix.Modeler.Theming.Icons.Dark.PageDownload.png");

        /// <summary>
        /// Every read of PageExcel makes a new GetImage call with this pair.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image PageExcel => GetImage("Zenranix.Modeler.Theming.Icons.PageExcel.png", "Zenranix.Modeler.Theming.Icons.Dark.PageExcel.png");

        /// <summary>
        /// "PageNumber" sorts before "PageOpen" because 'N' comes before 'O'.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image PageNumber => GetImage("Zenranix.Modeler.Theming.Icons.PageNumber.png", "Zenranix.Modeler.Theming.Icons.Dark.PageNumber.png");

        /// <summary>
        /// The stem "PageOpen" is used unchanged.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image PageOpen => GetImage("Zenranix.Modeler.Theming.Icons.PageOpen.png", "Zenranix.Modeler.Theming.Icons.Dark.PageOpen.png");

        /// <summary>
        /// The dark name is "...Icons.Dark.PageStyling.png".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image PageStyling => GetImage("Zenranix.Modeler.Theming.Icons.PageStyling.png", "Zenranix.Modeler.Theming.Icons.Dark.PageStyling.png");

        /// <summary>
        /// "PageTemplate" sorts before "PageTitle" because 'e' comes before 'i'.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image PageTemplate => GetImage("Zenranix.Modeler.Theming.Icons.PageTemplate.png", "Zenranix.Modeler.Theming.Icons.Dark.PageTemplate.png");

        /// <summary>
        /// The light name is "...Icons.PageTitle.png".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image PageTitle => GetImage("Zenranix.Modeler.Theming.Icons.PageTitle.png", "Zenranix.Modeler.Theming.Icons.Dark.PageTitle.png");

        /// <summary>
        /// This is the last Page entry; "Parameter" follows it because 'g' comes before 'r'.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image PageView => GetImage("Zenranix.Modeler.Theming.Icons.PageView.png", "Zenranix.Modeler.Theming.Icons.Dark.PageView.png");

        /// <summary>
        /// The stem "Parameter" matches the property name.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image Parameter => GetImage("Zenranix.Modeler.Theming.Icons.Parameter.png", "Zenranix.Modeler.Theming.Icons.Dark.Parameter.png");

        /// <summary>
        /// "PartialBranchLine" sorts before "Password" because "Par" comes before "Pas".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image PartialBranchLine => GetImage("Zenranix.Modeler.Theming.Icons.PartialBranchLine.png", "Zenranix.Modeler.Theming.Icons.Dark.PartialBranchLine.png");

        /// <summary>
        /// "Password" sorts before "Paste" because "Pass" comes before "Past".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image Password => GetImage("Zenranix.Modeler.Theming.Icons.Password.png", "Zenranix.Modeler.Theming.Icons.Dark.Password.png");

        /// <summary>
        /// The light name is "...Icons.Paste.png" and the dark name is "...Icons.Dark.Paste.png".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image Paste => GetImage("Zenranix.Modeler.Theming.Icons.Paste.png", "Zenranix.Modeler.Theming.Icons.Dark.Paste.png");

        /// <summary>
        /// The stem "PDF" keeps its capitals, and it sorts after "Paste" because, ignoring case,
        /// 'd' follows 'a'.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image PDF => GetImage("Zenranix.Modeler.Theming.Icons.PDF.png", "Zenranix.Modeler.Theming.Icons.Dark.PDF.png");

        /// <summary>
        /// The stem is "PerformanceBotPrepareFix"; the dark name inserts "Dark." after "Icons.".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image PerformanceBotPrepareFix => GetImage("Zenranix.Modeler.Theming.Icons.PerformanceBotPrepareFix.png", "Zenranix.Modeler.Theming.Icons.Dark.PerformanceBotPrepareFix.png");

        /// <summary>
        /// This entry has the longest stem in this file, and it is repeated unchanged in both
        /// literals.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image PerformanceBotSuppressedRecommendation => GetImage("Zenranix.Modeler.Theming.Icons.PerformanceBotSuppressedRecommendation.png", "Zenranix.Modeler.Theming.Icons.Dark.PerformanceBotSuppressedRecommendation.png");

        /// <summary>
        /// "Phone" comes before "PhoneNative" because the prefix sorts first.
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image Phone => GetImage("Zenranix.Modeler.Theming.Icons.Phone.png", "Zenranix.Modeler.Theming.Icons.Dark.Phone.png");

        /// <summary>
        /// This is the last entry in the file, and its dark name is
        /// "...Icons.Dark.PhoneNative.png".
        /// </summary>
        [Zenranix.Common.CanBeNull]
        public static Eto.Drawing.Image PhoneNative => GetImage("Zenranix.Modeler.Theming.Icons.PhoneNative.png", "Zenranix.Modeler.Theming.Icons.Dark.PhoneNative.png");
    }
}
