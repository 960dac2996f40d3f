/*
 * Exposes a catalogue of icons as static read-only properties on the partial EtoIcons class, and
 * each getter does nothing but hand two dotted image paths to GetImage. The two paths share the
 * same icon name and .png ending. The first sits under Zenranix.Modeler.Theming.Icons and the
 * second inserts a Dark segment right after Icons. No field or shared state lives here, so every
 * read of a property makes a new GetImage call, and whether loaded images are reused rests
 * entirely with GetImage. The properties do not call one another, so their order in the class
 * changes nothing and each can be edited or added on its own.
 */
using System.Drawing;
using System.Threading;
using System.Collections.Concurrent;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Eto.Drawing;
using Svg;

namespace Zenranix.Modeler.Theming
{
    public static partial class EtoIcons
    {
        /// <summary>
        /// Both arguments repeat the same icon name, GenerateToken. When adding or renaming an
        /// entry, the name must be changed in both strings. If only one is changed, the two paths
        /// point at different pictures and the mistake is seen in only one of them.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image GenerateToken { get { return GetImage("Zenranix.Modeler.Theming.Icons.GenerateToken.png", "Zenranix.Modeler.Theming.Icons.Dark.GenerateToken.png"); } }

        /// <summary>
        /// GenericFallback is fetched like every other entry, through GetImage with a plain and a
        /// Dark path, and it carries the same CanBeNull mark. A caller that uses it as a substitute
        /// for another icon still has to handle a null result from it.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image GenericFallback { get { return GetImage("Zenranix.Modeler.Theming.Icons.GenericFallback.png", "Zenranix.Modeler.Theming.Icons.Dark.GenericFallback.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image GenericObject { get { return GetImage("Zenranix.Modeler.Theming.Icons.GenericObject.png", "Zenranix.Modeler.Theming.Icons.Dark.GenericObject.png"); } }

        /// <summary>
        /// GenericObjectList is a separate image pair from GenericObject, not a variant built from
        /// it. Changing one pair of pictures leaves the other unchanged.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image GenericObjectList { get { return GetImage("Zenranix.Modeler.Theming.Icons.GenericObjectList.png", "Zenranix.Modeler.Theming.Icons.Dark.GenericObjectList.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image GreenLight { get { return GetImage("Zenranix.Modeler.Theming.Icons.GreenLight.png", "Zenranix.Modeler.Theming.Icons.Dark.GreenLight.png"); } }

        /// <summary>
        /// The CanBeNull attribute on each property tells callers and analysers that the returned
        /// Eto image may be null. Code that assigns these values straight to a control should check
        /// for that before use.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image GroupBox { get { return GetImage("Zenranix.Modeler.Theming.Icons.GroupBox.png", "Zenranix.Modeler.Theming.Icons.Dark.GroupBox.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image Hammer { get { return GetImage("Zenranix.Modeler.Theming.Icons.Hammer.png", "Zenranix.Modeler.Theming.Icons.Dark.Hammer.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image Header { get { return GetImage("Zenranix.Modeler.Theming.Icons.Header.png", "Zenranix.Modeler.Theming.Icons.Dark.Header.png"); } }

        /// <summary>
        /// The _32 suffix is carried unchanged into the property name and into both paths. Help_32
        /// and Help below are two independent pairs, and nothing in this class chooses between
        /// them; the caller decides which property to read.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Help_32 { get { return GetImage("Zenranix.Modeler.Theming.Icons.Help_32.png", "Zenranix.Modeler.Theming.Icons.Dark.Help_32.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image Help { get { return GetImage("Zenranix.Modeler.Theming.Icons.Help.png", "Zenranix.Modeler.Theming.Icons.Dark.Help.png"); } }

        /// <summary>
        /// Like every getter here, History has no backing field. Reading the property twice calls
        /// GetImage twice with the same two strings.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image History { get { return GetImage("Zenranix.Modeler.Theming.Icons.History.png", "Zenranix.Modeler.Theming.Icons.Dark.History.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image HybridMobile { get { return GetImage("Zenranix.Modeler.Theming.Icons.HybridMobile.png", "Zenranix.Modeler.Theming.Icons.Dark.HybridMobile.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image HybridPhone { get { return GetImage("Zenranix.Modeler.Theming.Icons.HybridPhone.png", "Zenranix.Modeler.Theming.Icons.Dark.HybridPhone.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image IconCollection { get { return GetImage("Zenranix.Modeler.Theming.Icons.IconCollection.png", "Zenranix.Modeler.Theming.Icons.Dark.IconCollection.png"); } }

        /// <summary>
        /// The return type is written as Eto.Drawing.Image because both System.Drawing and
        /// Eto.Drawing are imported and each declares an Image type. An unqualified Image would be
        /// ambiguous, and here it would also clash with this property, which is itself named Image.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Image { get { return GetImage("Zenranix.Modeler.Theming.Icons.Image.png", "Zenranix.Modeler.Theming.Icons.Dark.Image.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image ImageAdd { get { return GetImage("Zenranix.Modeler.Theming.Icons.ImageAdd.png", "Zenranix.Modeler.Theming.Icons.Dark.ImageAdd.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image ImageCollection { get { return GetImage("Zenranix.Modeler.Theming.Icons.ImageCollection.png", "Zenranix.Modeler.Theming.Icons.Dark.ImageCollection.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image ImageDelete { get { return GetImage("Zenranix.Modeler.Theming.Icons.ImageDelete.png", "Zenranix.Modeler.Theming.Icons.Dark.ImageDelete.png"); } }

        /// <summary>
        /// Images differs from Image above by one letter, and each has its own pair of paths. A
        /// typo between the two names compiles without error but loads the other picture.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Images { get { return GetImage("Zenranix.Modeler.Theming.Icons.Images.png", "Zenranix.Modeler.Theming.Icons.Dark.Images.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image ImageUploader { get { return GetImage("Zenranix.Modeler.Theming.Icons.ImageUploader.png", "Zenranix.Modeler.Theming.Icons.Dark.ImageUploader.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image Import { get { return GetImage("Zenranix.Modeler.Theming.Icons.Import.png", "Zenranix.Modeler.Theming.Icons.Dark.Import.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image ImportMapping { get { return GetImage("Zenranix.Modeler.Theming.Icons.ImportMapping.png", "Zenranix.Modeler.Theming.Icons.Dark.ImportMapping.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image InfobarEye { get { return GetImage("Zenranix.Modeler.Theming.Icons.InfobarEye.png", "Zenranix.Modeler.Theming.Icons.Dark.InfobarEye.png"); } }

        /// <summary>
        /// Information_32 follows the same rule as Help_32: the suffix is part of the name in the
        /// property and in both paths. It is a separate pair from Information and InformationGray
        /// below.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Information_32 { get { return GetImage("Zenranix.Modeler.Theming.Icons.Information_32.png", "Zenranix.Modeler.Theming.Icons.Dark.Information_32.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image Information { get { return GetImage("Zenranix.Modeler.Theming.Icons.Information.png", "Zenranix.Modeler.Theming.Icons.Dark.Information.png"); } }

        /// <summary>
        /// InformationGray names its colour in the icon name, yet it still has a Dark path like the
        /// others. A grey picture therefore needs a file in both folders, as any other entry does.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image InformationGray { get { return GetImage("Zenranix.Modeler.Theming.Icons.InformationGray.png", "Zenranix.Modeler.Theming.Icons.Dark.InformationGray.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image InputObject { get { return GetImage("Zenranix.Modeler.Theming.Icons.InputObject.png", "Zenranix.Modeler.Theming.Icons.Dark.InputObject.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image InputReferenceSetSelector { get { return GetImage("Zenranix.Modeler.Theming.Icons.InputReferenceSetSelector.png", "Zenranix.Modeler.Theming.Icons.Dark.InputReferenceSetSelector.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image Java { get { return GetImage("Zenranix.Modeler.Theming.Icons.Java.png", "Zenranix.Modeler.Theming.Icons.Dark.Java.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image Javascript { get { return GetImage("Zenranix.Modeler.Theming.Icons.Javascript.png", "Zenranix.Modeler.Theming.Icons.Dark.Javascript.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image Json { get { return GetImage("Zenranix.Modeler.Theming.Icons.Json.png", "Zenranix.Modeler.Theming.Icons.Dark.Json.png"); } }

        /// <summary>
        /// Each entry maps one property to exactly one pair of paths, with no shared helper per
        /// group. Jump, for example, passes Icons.Jump.png and Icons.Dark.Jump.png and nothing
        /// else.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Jump { get { return GetImage("Zenranix.Modeler.Theming.Icons.Jump.png", "Zenranix.Modeler.Theming.Icons.Dark.Jump.png"); } }

        /// <summary>
        /// KebabActive, KebabDefault and KebabHover are three independent image pairs. Any switch
        /// between them on hover or activation has to be done by the caller reading a different
        /// property.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image KebabActive { get { return GetImage("Zenranix.Modeler.Theming.Icons.KebabActive.png", "Zenranix.Modeler.Theming.Icons.Dark.KebabActive.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image KebabDefault { get { return GetImage("Zenranix.Modeler.Theming.Icons.KebabDefault.png", "Zenranix.Modeler.Theming.Icons.Dark.KebabDefault.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image KebabHover { get { return GetImage("Zenranix.Modeler.Theming.Icons.KebabHover.png", "Zenranix.Modeler.Theming.Icons.Dark.KebabHover.png"); } }

        /// <summary>
        /// Key, KeyAttribute and KeySolid share a prefix but not images. Each path is spelled out
        /// in full, so renaming the Key icon does not carry over to the other two.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Key { get { return GetImage("Zenranix.Modeler.Theming.Icons.Key.png", "Zenranix.Modeler.Theming.Icons.Dark.Key.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image KeyAttribute { get { return GetImage("Zenranix.Modeler.Theming.Icons.KeyAttribute.png", "Zenranix.Modeler.Theming.Icons.Dark.KeyAttribute.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image KeySolid { get { return GetImage("Zenranix.Modeler.Theming.Icons.KeySolid.png", "Zenranix.Modeler.Theming.Icons.Dark.KeySolid.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image Label { get { return GetImage("Zenranix.Modeler.Theming.Icons.Label.png", "Zenranix.Modeler.Theming.Icons.Dark.Label.png"); } }

        /// <summary>
        /// Each LayoutAdd property has a matching LayoutRemove property further down for the same
        /// region. Every one of these eight is its own pair of files, so a new region needs two new
        /// properties and four images.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image LayoutAddFooter { get { return GetImage("Zenranix.Modeler.Theming.Icons.LayoutAddFooter.png", "Zenranix.Modeler.Theming.Icons.Dark.LayoutAddFooter.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image LayoutAddHeader { get { return GetImage("Zenranix.Modeler.Theming.Icons.LayoutAddHeader.png", "Zenranix.Modeler.Theming.Icons.Dark.LayoutAddHeader.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image LayoutAddLeftSidebar { get { return GetImage("Zenranix.Modeler.Theming.Icons.LayoutAddLeftSidebar.png", "Zenranix.Modeler.Theming.Icons.Dark.LayoutAddLeftSidebar.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image LayoutAddRightSidebar { get { return GetImage("Zenranix.Modeler.Theming.Icons.LayoutAddRightSidebar.png", "Zenranix.Modeler.Theming.Icons.Dark.LayoutAddRightSidebar.png"); } }

        /// <summary>
        /// LayoutGrid, LayoutGridColumn and LayoutGridRow are three separate entries with no
        /// built-in relation between them beyond their shared prefix.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image LayoutGrid { get { return GetImage("Zenranix.Modeler.Theming.Icons.LayoutGrid.png", "Zenranix.Modeler.Theming.Icons.Dark.LayoutGrid.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image LayoutGridColumn { get { return GetImage("Zenranix.Modeler.Theming.Icons.LayoutGridColumn.png", "Zenranix.Modeler.Theming.Icons.Dark.LayoutGridColumn.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image LayoutGridRow { get { return GetImage("Zenranix.Modeler.Theming.Icons.LayoutGridRow.png", "Zenranix.Modeler.Theming.Icons.Dark.LayoutGridRow.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image LayoutRemoveFooter { get { return GetImage("Zenranix.Modeler.Theming.Icons.LayoutRemoveFooter.png", "Zenranix.Modeler.Theming.Icons.Dark.LayoutRemoveFooter.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image LayoutRemoveHeader { get { return GetImage("Zenranix.Modeler.Theming.Icons.LayoutRemoveHeader.png", "Zenranix.Modeler.Theming.Icons.Dark.LayoutRemoveHeader.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image LayoutRemoveLeftSidebar { get { return GetImage("Zenranix.Modeler.Theming.Icons.LayoutRemoveLeftSidebar.png", "Zenranix.Modeler.Theming.Icons.Dark.LayoutRemoveLeftSidebar.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image LayoutRemoveRightSidebar { get { return GetImage("Zenranix.Modeler.Theming.Icons.LayoutRemoveRightSidebar.png", "Zenranix.Modeler.Theming.Icons.Dark.LayoutRemoveRightSidebar.png"); } }

        /// <summary>
        /// LayoutSwitchMode is read like the others. Any state it reflects, such as which mode is
        /// on, lives with the caller and not in this class.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image LayoutSwitchMode { get { return GetImage("Zenranix.Modeler.Theming.Icons.LayoutSwitchMode.png", "Zenranix.Modeler.Theming.Icons.Dark.LayoutSwitchMode.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image Left { get { return GetImage("Zenranix.Modeler.Theming.Icons.Left.png", "Zenranix.Modeler.Theming.Icons.Dark.Left.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image LineBreak { get { return GetImage("Zenranix.Modeler.Theming.Icons.LineBreak.png", "Zenranix.Modeler.Theming.Icons.Dark.LineBreak.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image Link { get { return GetImage("Zenranix.Modeler.Theming.Icons.Link.png", "Zenranix.Modeler.Theming.Icons.Dark.Link.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image ListView { get { return GetImage("Zenranix.Modeler.Theming.Icons.ListView.png", "Zenranix.Modeler.Theming.Icons.Dark.ListView.png"); } }

        /// <summary>
        /// Lock returns whatever GetImage gives for its pair of paths. This class holds no lock or
        /// thread state of its own despite the imports at the top.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Lock { get { return GetImage("Zenranix.Modeler.Theming.Icons.Lock.png", "Zenranix.Modeler.Theming.Icons.Dark.Lock.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image LogAction { get { return GetImage("Zenranix.Modeler.Theming.Icons.LogAction.png", "Zenranix.Modeler.Theming.Icons.Dark.LogAction.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image LoginID { get { return GetImage("Zenranix.Modeler.Theming.Icons.LoginID.png", "Zenranix.Modeler.Theming.Icons.Dark.LoginID.png"); } }

        /// <summary>
        /// LoopBlue and LoopGrey below carry their colours in their names. Each still has a Dark
        /// path, so both colour variants must exist in both folders.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image LoopBlue { get { return GetImage("Zenranix.Modeler.Theming.Icons.LoopBlue.png", "Zenranix.Modeler.Theming.Icons.Dark.LoopBlue.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image LoopedActivity { get { return GetImage("Zenranix.Modeler.Theming.Icons.LoopedActivity.png", "Zenranix.Modeler.Theming.Icons.Dark.LoopedActivity.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image LoopGrey { get { return GetImage("Zenranix.Modeler.Theming.Icons.LoopGrey.png", "Zenranix.Modeler.Theming.Icons.Dark.LoopGrey.png"); } }

        /// <summary>
        /// Maia and the Maia entries after it use the icon name as written in both paths.
        /// MaiaDomainModel, MaiaLogoCombinationMark, MaiaThemeModifier and MaiaTranslate each stand
        /// for a different pair of pictures.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Maia { get { return GetImage("Zenranix.Modeler.Theming.Icons.Maia.png", "Zenranix.Modeler.Theming.Icons.Dark.Maia.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image MaiaDomainModel { get { return GetImage("Zenranix.Modeler.Theming.Icons.MaiaDomainModel.png", "Zenranix.Modeler.Theming.Icons.Dark.MaiaDomainModel.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image MaiaLogoCombinationMark { get { return GetImage("Zenranix.Modeler.Theming.Icons.MaiaLogoCombinationMark.png", "Zenranix.Modeler.Theming.Icons.Dark.MaiaLogoCombinationMark.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image MaiaThemeModifier { get { return GetImage("Zenranix.Modeler.Theming.Icons.MaiaThemeModifier.png", "Zenranix.Modeler.Theming.Icons.Dark.MaiaThemeModifier.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image MaiaTranslate { get { return GetImage("Zenranix.Modeler.Theming.Icons.MaiaTranslate.png", "Zenranix.Modeler.Theming.Icons.Dark.MaiaTranslate.png"); } }

        /// <summary>
        /// MaiaWhite names a colour, yet, as with the other coloured entries, its second argument
        /// points into the Dark folder.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image MaiaWhite { get { return GetImage("Zenranix.Modeler.Theming.Icons.MaiaWhite.png", "Zenranix.Modeler.Theming.Icons.Dark.MaiaWhite.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image MainLine { get { return GetImage("Zenranix.Modeler.Theming.Icons.MainLine.png", "Zenranix.Modeler.Theming.Icons.Dark.MainLine.png"); } }

        /// <summary>
        /// The four Margin properties differ only in the side named after Margin. Each passes its
        /// own pair, for example Icons.MarginTop.png and Icons.Dark.MarginTop.png for MarginTop.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image MarginBottom { get { return GetImage("Zenranix.Modeler.Theming.Icons.MarginBottom.png", "Zenranix.Modeler.Theming.Icons.Dark.MarginBottom.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image MarginLeft { get { return GetImage("Zenranix.Modeler.Theming.Icons.MarginLeft.png", "Zenranix.Modeler.Theming.Icons.Dark.MarginLeft.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image MarginRight { get { return GetImage("Zenranix.Modeler.Theming.Icons.MarginRight.png", "Zenranix.Modeler.Theming.Icons.Dark.MarginRight.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image MarginTop { get { return GetImage("Zenranix.Modeler.Theming.Icons.MarginTop.png", "Zenranix.Modeler.Theming.Icons.Dark.MarginTop.png"); } }

        /// <summary>
        /// Marketplace_white keeps its underscore and lowercase spelling in the property name and
        /// in both paths. When adding a sibling with a different spelling, the strings must follow
        /// the new spelling exactly as well.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image Marketplace_white { get { return GetImage("Zenranix.Modeler.Theming.Icons.Marketplace_white.png", "Zenranix.Modeler.Theming.Icons.Dark.Marketplace_white.png"); } }

        /// <summary>
        /// These file names themselves begin with Zenranix. A path such as
        /// Icons.ZenranixAssistAutofixable therefore repeats the word after the Icons folder, and a
        /// search on the namespace prefix will find these entries too.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image ZenranixAssistAutofixable { get { return GetImage("Zenranix.Modeler.Theming.Icons.ZenranixAssistAutofixable.png", "Zenranix.Modeler.Theming.Icons.Dark.ZenranixAssistAutofixable.png"); } }

        /// <summary>
        /// ZenranixAssistBadge and the ZenranixAssist entries around it sit between
        /// Marketplace_white and MenuBar rather than in alphabetical order. Since no property
        /// depends on another, moving them would not change behaviour.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image ZenranixAssistBadge { get { return GetImage("Zenranix.Modeler.Theming.Icons.ZenranixAssistBadge.png", "Zenranix.Modeler.Theming.Icons.Dark.ZenranixAssistBadge.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image ZenranixAssistManualfixable { get { return GetImage("Zenranix.Modeler.Theming.Icons.ZenranixAssistManualfixable.png", "Zenranix.Modeler.Theming.Icons.Dark.ZenranixAssistManualfixable.png"); } }

        /// <summary>
        /// ZenranixAssistPopover is one more independent pair. The ZenranixAssist group shares
        /// naming only, not code or images.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image ZenranixAssistPopover { get { return GetImage("Zenranix.Modeler.Theming.Icons.ZenranixAssistPopover.png", "Zenranix.Modeler.Theming.Icons.Dark.ZenranixAssistPopover.png"); } }

        /// <summary>
        /// ZenranixAssistRerun and ZenranixAssistRunSolid are separate pictures. A caller that
        /// shows one in place of the other must read the other property.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image ZenranixAssistRerun { get { return GetImage("Zenranix.Modeler.Theming.Icons.ZenranixAssistRerun.png", "Zenranix.Modeler.Theming.Icons.Dark.ZenranixAssistRerun.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image ZenranixAssistRunSolid { get { return GetImage("Zenranix.Modeler.Theming.Icons.ZenranixAssistRunSolid.png", "Zenranix.Modeler.Theming.Icons.Dark.ZenranixAssistRunSolid.png"); } }

        /// <summary>
        /// ZenranixAssistRunSolidDisable is its own picture and is not derived from
        /// ZenranixAssistRunSolid. The disabled look comes entirely from this pair of files.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image ZenranixAssistRunSolidDisable { get { return GetImage("Zenranix.Modeler.Theming.Icons.ZenranixAssistRunSolidDisable.png", "Zenranix.Modeler.Theming.Icons.Dark.ZenranixAssistRunSolidDisable.png"); } }

        /// <summary>
        /// ZenranixAssistToRead is the last of the ZenranixAssist group.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image ZenranixAssistToRead { get { return GetImage("Zenranix.Modeler.Theming.Icons.ZenranixAssistToRead.png", "Zenranix.Modeler.Theming.Icons.Dark.ZenranixAssistToRead.png"); } }

        /// <summary>
        /// ZenranixBlog follows the same two-path pattern. After it the entries resume with
        /// MenuBar.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image ZenranixBlog { get { return GetImage("Zenranix.Modeler.Theming.Icons.ZenranixBlog.png", "Zenranix.Modeler.Theming.Icons.Dark.ZenranixBlog.png"); } }

        /// <summary>
        /// From MenuBar on, the entries run in name order again, ending with the MF group at the
        /// bottom of the class.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image MenuBar { get { return GetImage("Zenranix.Modeler.Theming.Icons.MenuBar.png", "Zenranix.Modeler.Theming.Icons.Dark.MenuBar.png"); } }

        /// <summary>
        /// MergeCommits is unrelated in its images to the four MergeWith entries that follow, even
        /// though they share the Merge prefix.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image MergeCommits { get { return GetImage("Zenranix.Modeler.Theming.Icons.MergeCommits.png", "Zenranix.Modeler.Theming.Icons.Dark.MergeCommits.png"); } }

        /// <summary>
        /// MergeWithAbove, MergeWithBelow, MergeWithLeft and MergeWithRight each name one
        /// direction. All four are separate pairs, and a caller picks the direction by choosing the
        /// property.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image MergeWithAbove { get { return GetImage("Zenranix.Modeler.Theming.Icons.MergeWithAbove.png", "Zenranix.Modeler.Theming.Icons.Dark.MergeWithAbove.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image MergeWithBelow { get { return GetImage("Zenranix.Modeler.Theming.Icons.MergeWithBelow.png", "Zenranix.Modeler.Theming.Icons.Dark.MergeWithBelow.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image MergeWithLeft { get { return GetImage("Zenranix.Modeler.Theming.Icons.MergeWithLeft.png", "Zenranix.Modeler.Theming.Icons.Dark.MergeWithLeft.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image MergeWithRight { get { return GetImage("Zenranix.Modeler.Theming.Icons.MergeWithRight.png", "Zenranix.Modeler.Theming.Icons.Dark.MergeWithRight.png"); } }

        /// <summary>
        /// MessageDefinition and MessageDefinitionCollection are two pairs, one single and one
        /// Collection. The same single-and-Collection split appears with IconCollection and
        /// ImageCollection earlier.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image MessageDefinition { get { return GetImage("Zenranix.Modeler.Theming.Icons.MessageDefinition.png", "Zenranix.Modeler.Theming.Icons.Dark.MessageDefinition.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image MessageDefinitionCollection { get { return GetImage("Zenranix.Modeler.Theming.Icons.MessageDefinitionCollection.png", "Zenranix.Modeler.Theming.Icons.Dark.MessageDefinitionCollection.png"); } }

        /// <summary>
        /// The MF entries from here to the end form the largest group. Each passes Icons.MF
        /// followed by its suffix, and Icons.Dark.MF with the same suffix, with the prefix written
        /// out in full in both strings.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image MFAggregateList { get { return GetImage("Zenranix.Modeler.Theming.Icons.MFAggregateList.png", "Zenranix.Modeler.Theming.Icons.Dark.MFAggregateList.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image MFCallExternalAction { get { return GetImage("Zenranix.Modeler.Theming.Icons.MFCallExternalAction.png", "Zenranix.Modeler.Theming.Icons.Dark.MFCallExternalAction.png"); } }

        /// <summary>
        /// MFCallRestOperation, MFCallRestService and MFCallWebService differ only after MFCall.
        /// Because all three look alike, a new entry copied from one of them needs the suffix
        /// changed in both paths.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image MFCallRestOperation { get { return GetImage("Zenranix.Modeler.Theming.Icons.MFCallRestOperation.png", "Zenranix.Modeler.Theming.Icons.Dark.MFCallRestOperation.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image MFCallRestService { get { return GetImage("Zenranix.Modeler.Theming.Icons.MFCallRestService.png", "Zenranix.Modeler.Theming.Icons.Dark.MFCallRestService.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image MFCallWebService { get { return GetImage("Zenranix.Modeler.Theming.Icons.MFCallWebService.png", "Zenranix.Modeler.Theming.Icons.Dark.MFCallWebService.png"); } }

        /// <summary>
        /// MFChangeList and MFChangeVariable are separate pairs, as are MFCreateList and
        /// MFCreateVariable below. The List and Variable variants share no images.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image MFChangeList { get { return GetImage("Zenranix.Modeler.Theming.Icons.MFChangeList.png", "Zenranix.Modeler.Theming.Icons.Dark.MFChangeList.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image MFChangeVariable { get { return GetImage("Zenranix.Modeler.Theming.Icons.MFChangeVariable.png", "Zenranix.Modeler.Theming.Icons.Dark.MFChangeVariable.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image MFClosePage { get { return GetImage("Zenranix.Modeler.Theming.Icons.MFClosePage.png", "Zenranix.Modeler.Theming.Icons.Dark.MFClosePage.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image MFCreateList { get { return GetImage("Zenranix.Modeler.Theming.Icons.MFCreateList.png", "Zenranix.Modeler.Theming.Icons.Dark.MFCreateList.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image MFCreateVariable { get { return GetImage("Zenranix.Modeler.Theming.Icons.MFCreateVariable.png", "Zenranix.Modeler.Theming.Icons.Dark.MFCreateVariable.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image MFDeleteExternalObject { get { return GetImage("Zenranix.Modeler.Theming.Icons.MFDeleteExternalObject.png", "Zenranix.Modeler.Theming.Icons.Dark.MFDeleteExternalObject.png"); } }

        /// <summary>
        /// MFDownloadFile works like every other entry: a getter with no state that passes two
        /// fixed strings to GetImage and returns its result as is.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image MFDownloadFile { get { return GetImage("Zenranix.Modeler.Theming.Icons.MFDownloadFile.png", "Zenranix.Modeler.Theming.Icons.Dark.MFDownloadFile.png"); } }

        /// <summary>
        /// The MFEntities entries for Commit, Delete, Edit, Retrieve and Rollback differ only after
        /// MFEntities. Each has its own plain and Dark image.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image MFEntitiesCommit { get { return GetImage("Zenranix.Modeler.Theming.Icons.MFEntitiesCommit.png", "Zenranix.Modeler.Theming.Icons.Dark.MFEntitiesCommit.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image MFEntitiesDelete { get { return GetImage("Zenranix.Modeler.Theming.Icons.MFEntitiesDelete.png", "Zenranix.Modeler.Theming.Icons.Dark.MFEntitiesDelete.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image MFEntitiesEdit { get { return GetImage("Zenranix.Modeler.Theming.Icons.MFEntitiesEdit.png", "Zenranix.Modeler.Theming.Icons.Dark.MFEntitiesEdit.png"); } }

        [CanBeNull]
        public static Eto.Drawing.Image MFEntitiesRetrieve { get { return GetImage("Zenranix.Modeler.Theming.Icons.MFEntitiesRetrieve.png", "Zenranix.Modeler.Theming.Icons.Dark.MFEntitiesRetrieve.png"); } }

        /// <summary>
        /// MFEntitiesRollback is the last property in this part of the class. Entries after it, in
        /// name order, would be added in the same two-path form.
        /// </summary>
        [CanBeNull]
        public static Eto.Drawing.Image MFEntitiesRollback { get { return GetImage("Zenranix.Modeler.Theming.Icons.MFEntitiesRollback.png", "Zenranix.Modeler.Theming.Icons.Dark.MFEntitiesRollback.png"); } }
    }
}
