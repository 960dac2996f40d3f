/*
 * Exposes toolbox tile images as static read-only properties of the partial Icons class. Each tile
 * follows one pattern: a _Raw image, an unsuffixed Normal image, _Unscaled, _Half, _OneAndAHalf
 * and _Double variants, a WithSize method and a _DarkModeAware image. Every getter only reads the
 * Value of its own lazy_ field, so that field decides when and how the image is produced. The
 * WithSize methods map an IconSize to one of the five sized properties of the same tile and throw
 * NotSupportedException for any other value. Nothing here keeps state beyond those fields, and no
 * call has to come before another.
 */
namespace Zenranix.Modeler.Theming {
    
    public partial class Icons {
        
        /// <summary>
        /// Picks the sized property of the ReferenceSetSelector tile for iconSize. For example,
        /// IconSize.OneAndAHalf returns ToolboxTilePageInputReferenceSetSelector_OneAndAHalf, whose
        /// getter then reads lazy_ToolboxTilePageInputReferenceSetSelector_OneAndAHalf.Value.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageInputReferenceSetSelectorWithSize(IconSize iconSize) {
            // Only five IconSize members have cases. The _Raw and _DarkModeAware images can never
            // come out of this switch, so callers who need them must read those properties
            // directly.
            switch(iconSize)
            {
                // Half goes to the _Half property. Each case returns straight away, so no case
                // falls through into the next one.
                case IconSize.Half: return ToolboxTilePageInputReferenceSetSelector_Half;
                // Normal maps to the property with no suffix, not to one named _Normal. Renaming
                // that property means changing this case in step.
                case IconSize.Normal: return ToolboxTilePageInputReferenceSetSelector;
                // Unscaled has its own case, separate from Normal. The two sizes return different
                // properties backed by different lazy_ fields.
                case IconSize.Unscaled: return ToolboxTilePageInputReferenceSetSelector_Unscaled;
                case IconSize.OneAndAHalf: return ToolboxTilePageInputReferenceSetSelector_OneAndAHalf;
                // Double returns the _Double property. Nothing here computes a size; the name only
                // chooses which stored image comes back.
                case IconSize.Double: return ToolboxTilePageInputReferenceSetSelector_Double;
                // Any IconSize value without a case ends up here, including an integer cast such
                // as (IconSize)7. The interpolated message then shows the number, for example
                // "ToolboxTilePageInputReferenceSetSelectorWithSize does not support size 7". If a
                // member is added to IconSize without a matching case in every WithSize method,
                // those methods throw for it.
                default: throw new System.NotSupportedException($"ToolboxTilePageInputReferenceSetSelectorWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// This image sits outside the WithSize switch, so no size choice applies to it. What it
        /// holds depends entirely on lazy_ToolboxTilePageInputReferenceSetSelector_DarkModeAware.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageInputReferenceSetSelector_DarkModeAware 
        { get { return lazy_ToolboxTilePageInputReferenceSetSelector_DarkModeAware.Value; } }

        /// <summary>
        /// Opens the Label group. The getter reads lazy_ToolboxTilePageLabel_Raw.Value on every
        /// call and catches nothing, so if reading Value throws, the exception reaches the caller
        /// of this property.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageLabel_Raw 
        { get { return lazy_ToolboxTilePageLabel_Raw.Value; } }

        /// <summary>
        /// Normal-size Label image. ToolboxTilePageLabelWithSize returns it for IconSize.Normal.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageLabel 
        { get { return lazy_ToolboxTilePageLabel.Value; } }

        /// <summary>
        /// _Unscaled Label image, returned for IconSize.Unscaled. It is backed by its own field,
        /// separate from the Normal one.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageLabel_Unscaled 
        { get { return lazy_ToolboxTilePageLabel_Unscaled.Value; } }

        /// <summary>
        /// _Half Label image. Only the IconSize.Half case of ToolboxTilePageLabelWithSize reaches
        /// it.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageLabel_Half 
        { get { return lazy_ToolboxTilePageLabel_Half.Value; } }

        /// <summary>
        /// _OneAndAHalf Label image, backed by lazy_ToolboxTilePageLabel_OneAndAHalf.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageLabel_OneAndAHalf 
        { get { return lazy_ToolboxTilePageLabel_OneAndAHalf.Value; } }

        /// <summary>
        /// _Double Label image, backed by lazy_ToolboxTilePageLabel_Double.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageLabel_Double 
        { get { return lazy_ToolboxTilePageLabel_Double.Value; } }

        /// <summary>
        /// Follows the same five-way mapping as the other WithSize methods. Trace:
        /// ToolboxTilePageLabelWithSize(IconSize.Double) hits the Double case, returns
        /// ToolboxTilePageLabel_Double, and that getter yields
        /// lazy_ToolboxTilePageLabel_Double.Value.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageLabelWithSize(IconSize iconSize) {
            switch(iconSize)
            {
                case IconSize.Half: return ToolboxTilePageLabel_Half;
                case IconSize.Normal: return ToolboxTilePageLabel;
                case IconSize.Unscaled: return ToolboxTilePageLabel_Unscaled;
                case IconSize.OneAndAHalf: return ToolboxTilePageLabel_OneAndAHalf;
                case IconSize.Double: return ToolboxTilePageLabel_Double;
                // An undefined or newly added size throws instead of falling back to the Normal
                // image, so a caller never silently gets the wrong size.
                default: throw new System.NotSupportedException($"ToolboxTilePageLabelWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Label image whose content comes from lazy_ToolboxTilePageLabel_DarkModeAware. Callers
        /// reach it by name only, never through the WithSize method.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageLabel_DarkModeAware 
        { get { return lazy_ToolboxTilePageLabel_DarkModeAware.Value; } }

        /// <summary>
        /// Opens the LayoutGrid group. Like every _Raw property, it is not among the images the
        /// WithSize switch can return.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageLayoutGrid_Raw 
        { get { return lazy_ToolboxTilePageLayoutGrid_Raw.Value; } }

        /// <summary>
        /// Normal-size LayoutGrid image, selected by IconSize.Normal.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageLayoutGrid 
        { get { return lazy_ToolboxTilePageLayoutGrid.Value; } }

        /// <summary>
        /// _Unscaled LayoutGrid image, selected by IconSize.Unscaled.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageLayoutGrid_Unscaled 
        { get { return lazy_ToolboxTilePageLayoutGrid_Unscaled.Value; } }

        /// <summary>
        /// _Half LayoutGrid image. The getter adds no work of its own beyond reading the field's
        /// Value.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageLayoutGrid_Half 
        { get { return lazy_ToolboxTilePageLayoutGrid_Half.Value; } }

        public static System.Drawing.Image ToolboxTilePageLayoutGrid_OneAndAHalf 
        { get { return lazy_ToolboxTilePageLayoutGrid_OneAndAHalf.Value; } }

        /// <summary>
        /// _Double LayoutGrid image, the one returned for IconSize.Double.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageLayoutGrid_Double 
        { get { return lazy_ToolboxTilePageLayoutGrid_Double.Value; } }

        /// <summary>
        /// Example: ToolboxTilePageLayoutGridWithSize(IconSize.Half) returns
        /// ToolboxTilePageLayoutGrid_Half. Cases must name properties of the same tile; pointing a
        /// case at another tile's property would still compile, because every property here has the
        /// type System.Drawing.Image.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageLayoutGridWithSize(IconSize iconSize) {
            switch(iconSize)
            {
                case IconSize.Half: return ToolboxTilePageLayoutGrid_Half;
                case IconSize.Normal: return ToolboxTilePageLayoutGrid;
                case IconSize.Unscaled: return ToolboxTilePageLayoutGrid_Unscaled;
                case IconSize.OneAndAHalf: return ToolboxTilePageLayoutGrid_OneAndAHalf;
                case IconSize.Double: return ToolboxTilePageLayoutGrid_Double;
                // The method name inside the message is a literal string. If the method is
                // renamed, this text must change with it, or the error will name the old method.
                default: throw new System.NotSupportedException($"ToolboxTilePageLayoutGridWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware LayoutGrid image, read from
        /// lazy_ToolboxTilePageLayoutGrid_DarkModeAware.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageLayoutGrid_DarkModeAware 
        { get { return lazy_ToolboxTilePageLayoutGrid_DarkModeAware.Value; } }

        /// <summary>
        /// Opens the LineBreak group, with the same seven properties and one method as the tiles
        /// above.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageLineBreak_Raw 
        { get { return lazy_ToolboxTilePageLineBreak_Raw.Value; } }

        /// <summary>
        /// Normal LineBreak image, the IconSize.Normal result of ToolboxTilePageLineBreakWithSize.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageLineBreak 
        { get { return lazy_ToolboxTilePageLineBreak.Value; } }

        public static System.Drawing.Image ToolboxTilePageLineBreak_Unscaled 
        { get { return lazy_ToolboxTilePageLineBreak_Unscaled.Value; } }

        /// <summary>
        /// _Half LineBreak image.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageLineBreak_Half 
        { get { return lazy_ToolboxTilePageLineBreak_Half.Value; } }

        public static System.Drawing.Image ToolboxTilePageLineBreak_OneAndAHalf 
        { get { return lazy_ToolboxTilePageLineBreak_OneAndAHalf.Value; } }

        /// <summary>
        /// _Double LineBreak image.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageLineBreak_Double 
        { get { return lazy_ToolboxTilePageLineBreak_Double.Value; } }

        /// <summary>
        /// Maps IconSize to a LineBreak image. For example, IconSize.Unscaled returns
        /// ToolboxTilePageLineBreak_Unscaled.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageLineBreakWithSize(IconSize iconSize) {
            switch(iconSize)
            {
                case IconSize.Half: return ToolboxTilePageLineBreak_Half;
                case IconSize.Normal: return ToolboxTilePageLineBreak;
                case IconSize.Unscaled: return ToolboxTilePageLineBreak_Unscaled;
                case IconSize.OneAndAHalf: return ToolboxTilePageLineBreak_OneAndAHalf;
                case IconSize.Double: return ToolboxTilePageLineBreak_Double;
                // Undefined sizes throw NotSupportedException, with the same message format as the
                // other tiles.
                default: throw new System.NotSupportedException($"ToolboxTilePageLineBreakWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware LineBreak image, outside the size mapping.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageLineBreak_DarkModeAware 
        { get { return lazy_ToolboxTilePageLineBreak_DarkModeAware.Value; } }

        /// <summary>
        /// Opens the LinkButton group.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageLinkButton_Raw 
        { get { return lazy_ToolboxTilePageLinkButton_Raw.Value; } }

        /// <summary>
        /// Normal LinkButton image.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageLinkButton 
        { get { return lazy_ToolboxTilePageLinkButton.Value; } }

        public static System.Drawing.Image ToolboxTilePageLinkButton_Unscaled 
        { get { return lazy_ToolboxTilePageLinkButton_Unscaled.Value; } }

        public static System.Drawing.Image ToolboxTilePageLinkButton_Half 
        { get { return lazy_ToolboxTilePageLinkButton_Half.Value; } }

        public static System.Drawing.Image ToolboxTilePageLinkButton_OneAndAHalf 
        { get { return lazy_ToolboxTilePageLinkButton_OneAndAHalf.Value; } }

        /// <summary>
        /// _Double LinkButton image.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageLinkButton_Double 
        { get { return lazy_ToolboxTilePageLinkButton_Double.Value; } }

        /// <summary>
        /// Example: ToolboxTilePageLinkButtonWithSize(IconSize.OneAndAHalf) returns
        /// ToolboxTilePageLinkButton_OneAndAHalf, which reads
        /// lazy_ToolboxTilePageLinkButton_OneAndAHalf.Value.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageLinkButtonWithSize(IconSize iconSize) {
            switch(iconSize)
            {
                case IconSize.Half: return ToolboxTilePageLinkButton_Half;
                case IconSize.Normal: return ToolboxTilePageLinkButton;
                case IconSize.Unscaled: return ToolboxTilePageLinkButton_Unscaled;
                case IconSize.OneAndAHalf: return ToolboxTilePageLinkButton_OneAndAHalf;
                case IconSize.Double: return ToolboxTilePageLinkButton_Double;
                // Reached only for IconSize values with no case above.
                default: throw new System.NotSupportedException($"ToolboxTilePageLinkButtonWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware LinkButton image.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageLinkButton_DarkModeAware 
        { get { return lazy_ToolboxTilePageLinkButton_DarkModeAware.Value; } }

        /// <summary>
        /// Opens the ListView group.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageListView_Raw 
        { get { return lazy_ToolboxTilePageListView_Raw.Value; } }

        /// <summary>
        /// Normal ListView image.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageListView 
        { get { return lazy_ToolboxTilePageListView.Value; } }

        public static System.Drawing.Image ToolboxTilePageListView_Unscaled 
        { get { return lazy_ToolboxTilePageListView_Unscaled.Value; } }

        public static System.Drawing.Image ToolboxTilePageListView_Half 
        { get { return lazy_ToolboxTilePageListView_Half.Value; } }

        public static System.Drawing.Image ToolboxTilePageListView_OneAndAHalf 
        { get { return lazy_ToolboxTilePageListView_OneAndAHalf.Value; } }

        public static System.Drawing.Image ToolboxTilePageListView_Double 
        { get { return lazy_ToolboxTilePageListView_Double.Value; } }

        /// <summary>
        /// Five cases and one default, with the same shape as every other WithSize method in the
        /// class. Adding a sixth size means adding a case here and in each sibling method.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageListViewWithSize(IconSize iconSize) {
            switch(iconSize)
            {
                case IconSize.Half: return ToolboxTilePageListView_Half;
                case IconSize.Normal: return ToolboxTilePageListView;
                case IconSize.Unscaled: return ToolboxTilePageListView_Unscaled;
                case IconSize.OneAndAHalf: return ToolboxTilePageListView_OneAndAHalf;
                case IconSize.Double: return ToolboxTilePageListView_Double;
                // Throws for any size outside the five handled cases.
                default: throw new System.NotSupportedException($"ToolboxTilePageListViewWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware ListView image.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageListView_DarkModeAware 
        { get { return lazy_ToolboxTilePageListView_DarkModeAware.Value; } }

        /// <summary>
        /// Opens the LoginIdTextBox group.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageLoginIdTextBox_Raw 
        { get { return lazy_ToolboxTilePageLoginIdTextBox_Raw.Value; } }

        /// <summary>
        /// Normal LoginIdTextBox image.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageLoginIdTextBox 
        { get { return lazy_ToolboxTilePageLoginIdTextBox.Value; } }

        public static System.Drawing.Image ToolboxTilePageLoginIdTextBox_Unscaled 
        { get { return lazy_ToolboxTilePageLoginIdTextBox_Unscaled.Value; } }

        public static System.Drawing.Image ToolboxTilePageLoginIdTextBox_Half 
        { get { return lazy_ToolboxTilePageLoginIdTextBox_Half.Value; } }

        public static System.Drawing.Image ToolboxTilePageLoginIdTextBox_OneAndAHalf 
        { get { return lazy_ToolboxTilePageLoginIdTextBox_OneAndAHalf.Value; } }

        public static System.Drawing.Image ToolboxTilePageLoginIdTextBox_Double 
        { get { return lazy_ToolboxTilePageLoginIdTextBox_Double.Value; } }

        /// <summary>
        /// Example: ToolboxTilePageLoginIdTextBoxWithSize(IconSize.Normal) returns
        /// ToolboxTilePageLoginIdTextBox, the unsuffixed property.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageLoginIdTextBoxWithSize(IconSize iconSize) {
            switch(iconSize)
            {
                case IconSize.Half: return ToolboxTilePageLoginIdTextBox_Half;
                case IconSize.Normal: return ToolboxTilePageLoginIdTextBox;
                case IconSize.Unscaled: return ToolboxTilePageLoginIdTextBox_Unscaled;
                case IconSize.OneAndAHalf: return ToolboxTilePageLoginIdTextBox_OneAndAHalf;
                case IconSize.Double: return ToolboxTilePageLoginIdTextBox_Double;
                // Unhandled sizes raise NotSupportedException, whose message names this method.
                default: throw new System.NotSupportedException($"ToolboxTilePageLoginIdTextBoxWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware LoginIdTextBox image.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageLoginIdTextBox_DarkModeAware 
        { get { return lazy_ToolboxTilePageLoginIdTextBox_DarkModeAware.Value; } }

        /// <summary>
        /// Opens the MenuBar group.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageMenuBar_Raw 
        { get { return lazy_ToolboxTilePageMenuBar_Raw.Value; } }

        /// <summary>
        /// Normal MenuBar image.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageMenuBar 
        { get { return lazy_ToolboxTilePageMenuBar.Value; } }

        public static System.Drawing.Image ToolboxTilePageMenuBar_Unscaled 
        { get { return lazy_ToolboxTilePageMenuBar_Unscaled.Value; } }

        public static System.Drawing.Image ToolboxTilePageMenuBar_Half 
        { get { return lazy_ToolboxTilePageMenuBar_Half.Value; } }

        public static System.Drawing.Image ToolboxTilePageMenuBar_OneAndAHalf 
        { get { return lazy_ToolboxTilePageMenuBar_OneAndAHalf.Value; } }

        public static System.Drawing.Image ToolboxTilePageMenuBar_Double 
        { get { return lazy_ToolboxTilePageMenuBar_Double.Value; } }

        /// <summary>
        /// Selects a MenuBar image by size. For example, IconSize.Half returns
        /// ToolboxTilePageMenuBar_Half.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageMenuBarWithSize(IconSize iconSize) {
            switch(iconSize)
            {
                case IconSize.Half: return ToolboxTilePageMenuBar_Half;
                case IconSize.Normal: return ToolboxTilePageMenuBar;
                case IconSize.Unscaled: return ToolboxTilePageMenuBar_Unscaled;
                case IconSize.OneAndAHalf: return ToolboxTilePageMenuBar_OneAndAHalf;
                case IconSize.Double: return ToolboxTilePageMenuBar_Double;
                default: throw new System.NotSupportedException($"ToolboxTilePageMenuBarWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware MenuBar image.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageMenuBar_DarkModeAware 
        { get { return lazy_ToolboxTilePageMenuBar_DarkModeAware.Value; } }

        /// <summary>
        /// Opens the NavigationList group.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageNavigationList_Raw 
        { get { return lazy_ToolboxTilePageNavigationList_Raw.Value; } }

        /// <summary>
        /// Normal NavigationList image.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageNavigationList 
        { get { return lazy_ToolboxTilePageNavigationList.Value; } }

        public static System.Drawing.Image ToolboxTilePageNavigationList_Unscaled 
        { get { return lazy_ToolboxTilePageNavigationList_Unscaled.Value; } }

        public static System.Drawing.Image ToolboxTilePageNavigationList_Half 
        { get { return lazy_ToolboxTilePageNavigationList_Half.Value; } }

        public static System.Drawing.Image ToolboxTilePageNavigationList_OneAndAHalf 
        { get { return lazy_ToolboxTilePageNavigationList_OneAndAHalf.Value; } }

        public static System.Drawing.Image ToolboxTilePageNavigationList_Double 
        { get { return lazy_ToolboxTilePageNavigationList_Double.Value; } }

        /// <summary>
        /// Example: ToolboxTilePageNavigationListWithSize(IconSize.Double) returns
        /// ToolboxTilePageNavigationList_Double.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageNavigationListWithSize(IconSize iconSize) {
            switch(iconSize)
            {
                case IconSize.Half: return ToolboxTilePageNavigationList_Half;
                case IconSize.Normal: return ToolboxTilePageNavigationList;
                case IconSize.Unscaled: return ToolboxTilePageNavigationList_Unscaled;
                case IconSize.OneAndAHalf: return ToolboxTilePageNavigationList_OneAndAHalf;
                case IconSize.Double: return ToolboxTilePageNavigationList_Double;
                default: throw new System.NotSupportedException($"ToolboxTilePageNavigationListWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware NavigationList image.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageNavigationList_DarkModeAware 
        { get { return lazy_ToolboxTilePageNavigationList_DarkModeAware.Value; } }

        /// <summary>
        /// Opens the NavigationTree group.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageNavigationTree_Raw 
        { get { return lazy_ToolboxTilePageNavigationTree_Raw.Value; } }

        /// <summary>
        /// Normal NavigationTree image.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageNavigationTree 
        { get { return lazy_ToolboxTilePageNavigationTree.Value; } }

        public static System.Drawing.Image ToolboxTilePageNavigationTree_Unscaled 
        { get { return lazy_ToolboxTilePageNavigationTree_Unscaled.Value; } }

        public static System.Drawing.Image ToolboxTilePageNavigationTree_Half 
        { get { return lazy_ToolboxTilePageNavigationTree_Half.Value; } }

        public static System.Drawing.Image ToolboxTilePageNavigationTree_OneAndAHalf 
        { get { return lazy_ToolboxTilePageNavigationTree_OneAndAHalf.Value; } }

        public static System.Drawing.Image ToolboxTilePageNavigationTree_Double 
        { get { return lazy_ToolboxTilePageNavigationTree_Double.Value; } }

        /// <summary>
        /// Selects a NavigationTree image by size. For example, IconSize.Unscaled returns
        /// ToolboxTilePageNavigationTree_Unscaled.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageNavigationTreeWithSize(IconSize iconSize) {
            switch(iconSize)
            {
                case IconSize.Half: return ToolboxTilePageNavigationTree_Half;
                case IconSize.Normal: return ToolboxTilePageNavigationTree;
                case IconSize.Unscaled: return ToolboxTilePageNavigationTree_Unscaled;
                case IconSize.OneAndAHalf: return ToolboxTilePageNavigationTree_OneAndAHalf;
                case IconSize.Double: return ToolboxTilePageNavigationTree_Double;
                default: throw new System.NotSupportedException($"ToolboxTilePageNavigationTreeWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware NavigationTree image.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageNavigationTree_DarkModeAware 
        { get { return lazy_ToolboxTilePageNavigationTree_DarkModeAware.Value; } }

        /// <summary>
        /// Opens the OpenPageButton group.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageOpenPageButton_Raw 
        { get { return lazy_ToolboxTilePageOpenPageButton_Raw.Value; } }

        /// <summary>
        /// Normal OpenPageButton image.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageOpenPageButton 
        { get { return lazy_ToolboxTilePageOpenPageButton.Value; } }

        public static System.Drawing.Image ToolboxTilePageOpenPageButton_Unscaled 
        { get { return lazy_ToolboxTilePageOpenPageButton_Unscaled.Value; } }

        public static System.Drawing.Image ToolboxTilePageOpenPageButton_Half 
        { get { return lazy_ToolboxTilePageOpenPageButton_Half.Value; } }

        public static System.Drawing.Image ToolboxTilePageOpenPageButton_OneAndAHalf 
        { get { return lazy_ToolboxTilePageOpenPageButton_OneAndAHalf.Value; } }

        public static System.Drawing.Image ToolboxTilePageOpenPageButton_Double 
        { get { return lazy_ToolboxTilePageOpenPageButton_Double.Value; } }

        /// <summary>
        /// Example: ToolboxTilePageOpenPageButtonWithSize(IconSize.OneAndAHalf) returns
        /// ToolboxTilePageOpenPageButton_OneAndAHalf.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageOpenPageButtonWithSize(IconSize iconSize) {
            switch(iconSize)
            {
                case IconSize.Half: return ToolboxTilePageOpenPageButton_Half;
                case IconSize.Normal: return ToolboxTilePageOpenPageButton;
                case IconSize.Unscaled: return ToolboxTilePageOpenPageButton_Unscaled;
                case IconSize.OneAndAHalf: return ToolboxTilePageOpenPageButton_OneAndAHalf;
                case IconSize.Double: return ToolboxTilePageOpenPageButton_Double;
                default: throw new System.NotSupportedException($"ToolboxTilePageOpenPageButtonWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware OpenPageButton image.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageOpenPageButton_DarkModeAware 
        { get { return lazy_ToolboxTilePageOpenPageButton_DarkModeAware.Value; } }

        /// <summary>
        /// Opens the PageBreak group. The doubled "Page" in the name follows the ToolboxTilePage
        /// prefix used by every tile here.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePagePageBreak_Raw 
        { get { return lazy_ToolboxTilePagePageBreak_Raw.Value; } }

        /// <summary>
        /// Normal PageBreak image.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePagePageBreak 
        { get { return lazy_ToolboxTilePagePageBreak.Value; } }

        public static System.Drawing.Image ToolboxTilePagePageBreak_Unscaled 
        { get { return lazy_ToolboxTilePagePageBreak_Unscaled.Value; } }

        public static System.Drawing.Image ToolboxTilePagePageBreak_Half 
        { get { return lazy_ToolboxTilePagePageBreak_Half.Value; } }

        public static System.Drawing.Image ToolboxTilePagePageBreak_OneAndAHalf 
        { get { return lazy_ToolboxTilePagePageBreak_OneAndAHalf.Value; } }

        public static System.Drawing.Image ToolboxTilePagePageBreak_Double 
        { get { return lazy_ToolboxTilePagePageBreak_Double.Value; } }

        /// <summary>
        /// Selects a PageBreak image by size. For example, IconSize.Half returns
        /// ToolboxTilePagePageBreak_Half.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePagePageBreakWithSize(IconSize iconSize) {
            switch(iconSize)
            {
                case IconSize.Half: return ToolboxTilePagePageBreak_Half;
                case IconSize.Normal: return ToolboxTilePagePageBreak;
                case IconSize.Unscaled: return ToolboxTilePagePageBreak_Unscaled;
                case IconSize.OneAndAHalf: return ToolboxTilePagePageBreak_OneAndAHalf;
                case IconSize.Double: return ToolboxTilePagePageBreak_Double;
                default: throw new System.NotSupportedException($"ToolboxTilePagePageBreakWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware PageBreak image.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePagePageBreak_DarkModeAware 
        { get { return lazy_ToolboxTilePagePageBreak_DarkModeAware.Value; } }

        /// <summary>
        /// Opens the PageNumberLabel group.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePagePageNumberLabel_Raw 
        { get { return lazy_ToolboxTilePagePageNumberLabel_Raw.Value; } }

        /// <summary>
        /// Normal PageNumberLabel image.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePagePageNumberLabel 
        { get { return lazy_ToolboxTilePagePageNumberLabel.Value; } }

        public static System.Drawing.Image ToolboxTilePagePageNumberLabel_Unscaled 
        { get { return lazy_ToolboxTilePagePageNumberLabel_Unscaled.Value; } }

        public static System.Drawing.Image ToolboxTilePagePageNumberLabel_Half 
        { get { return lazy_ToolboxTilePagePageNumberLabel_Half.Value; } }

        public static System.Drawing.Image ToolboxTilePagePageNumberLabel_OneAndAHalf 
        { get { return lazy_ToolboxTilePagePageNumberLabel_OneAndAHalf.Value; } }

        public static System.Drawing.Image ToolboxTilePagePageNumberLabel_Double 
        { get { return lazy_ToolboxTilePagePageNumberLabel_Double.Value; } }

        /// <summary>
        /// Example: ToolboxTilePagePageNumberLabelWithSize(IconSize.Normal) returns
        /// ToolboxTilePagePageNumberLabel.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePagePageNumberLabelWithSize(IconSize iconSize) {
            switch(iconSize)
            {
                case IconSize.Half: return ToolboxTilePagePageNumberLabel_Half;
                case IconSize.Normal: return ToolboxTilePagePageNumberLabel;
                case IconSize.Unscaled: return ToolboxTilePagePageNumberLabel_Unscaled;
                case IconSize.OneAndAHalf: return ToolboxTilePagePageNumberLabel_OneAndAHalf;
                case IconSize.Double: return ToolboxTilePagePageNumberLabel_Double;
                default: throw new System.NotSupportedException($"ToolboxTilePagePageNumberLabelWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware PageNumberLabel image.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePagePageNumberLabel_DarkModeAware 
        { get { return lazy_ToolboxTilePagePageNumberLabel_DarkModeAware.Value; } }

        /// <summary>
        /// Opens the PageTitle group.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePagePageTitle_Raw 
        { get { return lazy_ToolboxTilePagePageTitle_Raw.Value; } }

        /// <summary>
        /// Normal PageTitle image.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePagePageTitle 
        { get { return lazy_ToolboxTilePagePageTitle.Value; } }

        public static System.Drawing.Image ToolboxTilePagePageTitle_Unscaled 
        { get { return lazy_ToolboxTilePagePageTitle_Unscaled.Value; } }

        public static System.Drawing.Image ToolboxTilePagePageTitle_Half 
        { get { return lazy_ToolboxTilePagePageTitle_Half.Value; } }

        public static System.Drawing.Image ToolboxTilePagePageTitle_OneAndAHalf 
        { get { return lazy_ToolboxTilePagePageTitle_OneAndAHalf.Value; } }

        public static System.Drawing.Image ToolboxTilePagePageTitle_Double 
        { get { return lazy_ToolboxTilePagePageTitle_Double.Value; } }

        /// <summary>
        /// Selects a PageTitle image by size. For example, IconSize.Double returns
        /// ToolboxTilePagePageTitle_Double.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePagePageTitleWithSize(IconSize iconSize) {
            switch(iconSize)
            {
                case IconSize.Half: return ToolboxTilePagePageTitle_Half;
                case IconSize.Normal: return ToolboxTilePagePageTitle;
                case IconSize.Unscaled: return ToolboxTilePagePageTitle_Unscaled;
                case IconSize.OneAndAHalf: return ToolboxTilePagePageTitle_OneAndAHalf;
                case IconSize.Double: return ToolboxTilePagePageTitle_Double;
                default: throw new System.NotSupportedException($"ToolboxTilePagePageTitleWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware PageTitle image.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePagePageTitle_DarkModeAware 
        { get { return lazy_ToolboxTilePagePageTitle_DarkModeAware.Value; } }

        /// <summary>
        /// Opens the PasswordTextBox group.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePagePasswordTextBox_Raw 
        { get { return lazy_ToolboxTilePagePasswordTextBox_Raw.Value; } }

        /// <summary>
        /// Normal PasswordTextBox image.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePagePasswordTextBox 
        { get { return lazy_ToolboxTilePagePasswordTextBox.Value; } }

        public static System.Drawing.Image ToolboxTilePagePasswordTextBox_Unscaled 
        { get { return lazy_ToolboxTilePagePasswordTextBox_Unscaled.Value; } }

        public static System.Drawing.Image ToolboxTilePagePasswordTextBox_Half 
        { get { return lazy_ToolboxTilePagePasswordTextBox_Half.Value; } }

        public static System.Drawing.Image ToolboxTilePagePasswordTextBox_OneAndAHalf 
        { get { return lazy_ToolboxTilePagePasswordTextBox_OneAndAHalf.Value; } }

        public static System.Drawing.Image ToolboxTilePagePasswordTextBox_Double 
        { get { return lazy_ToolboxTilePagePasswordTextBox_Double.Value; } }

        /// <summary>
        /// Example: ToolboxTilePagePasswordTextBoxWithSize(IconSize.Unscaled) returns
        /// ToolboxTilePagePasswordTextBox_Unscaled.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePagePasswordTextBoxWithSize(IconSize iconSize) {
            switch(iconSize)
            {
                case IconSize.Half: return ToolboxTilePagePasswordTextBox_Half;
                case IconSize.Normal: return ToolboxTilePagePasswordTextBox;
                case IconSize.Unscaled: return ToolboxTilePagePasswordTextBox_Unscaled;
                case IconSize.OneAndAHalf: return ToolboxTilePagePasswordTextBox_OneAndAHalf;
                case IconSize.Double: return ToolboxTilePagePasswordTextBox_Double;
                default: throw new System.NotSupportedException($"ToolboxTilePagePasswordTextBoxWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware PasswordTextBox image.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePagePasswordTextBox_DarkModeAware 
        { get { return lazy_ToolboxTilePagePasswordTextBox_DarkModeAware.Value; } }

        /// <summary>
        /// Opens the Placeholder group.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePagePlaceholder_Raw 
        { get { return lazy_ToolboxTilePagePlaceholder_Raw.Value; } }

        /// <summary>
        /// Normal Placeholder image.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePagePlaceholder 
        { get { return lazy_ToolboxTilePagePlaceholder.Value; } }

        public static System.Drawing.Image ToolboxTilePagePlaceholder_Unscaled 
        { get { return lazy_ToolboxTilePagePlaceholder_Unscaled.Value; } }

        public static System.Drawing.Image ToolboxTilePagePlaceholder_Half 
        { get { return lazy_ToolboxTilePagePlaceholder_Half.Value; } }

        public static System.Drawing.Image ToolboxTilePagePlaceholder_OneAndAHalf 
        { get { return lazy_ToolboxTilePagePlaceholder_OneAndAHalf.Value; } }

        public static System.Drawing.Image ToolboxTilePagePlaceholder_Double 
        { get { return lazy_ToolboxTilePagePlaceholder_Double.Value; } }

        /// <summary>
        /// Selects a Placeholder image by size. For example, IconSize.Half returns
        /// ToolboxTilePagePlaceholder_Half.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePagePlaceholderWithSize(IconSize iconSize) {
            switch(iconSize)
            {
                case IconSize.Half: return ToolboxTilePagePlaceholder_Half;
                case IconSize.Normal: return ToolboxTilePagePlaceholder;
                case IconSize.Unscaled: return ToolboxTilePagePlaceholder_Unscaled;
                case IconSize.OneAndAHalf: return ToolboxTilePagePlaceholder_OneAndAHalf;
                case IconSize.Double: return ToolboxTilePagePlaceholder_Double;
                default: throw new System.NotSupportedException($"ToolboxTilePagePlaceholderWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware Placeholder image.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePagePlaceholder_DarkModeAware 
        { get { return lazy_ToolboxTilePagePlaceholder_DarkModeAware.Value; } }

        /// <summary>
        /// Opens the RadioButton group.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageRadioButton_Raw 
        { get { return lazy_ToolboxTilePageRadioButton_Raw.Value; } }

        /// <summary>
        /// Normal RadioButton image.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageRadioButton 
        { get { return lazy_ToolboxTilePageRadioButton.Value; } }

        public static System.Drawing.Image ToolboxTilePageRadioButton_Unscaled 
        { get { return lazy_ToolboxTilePageRadioButton_Unscaled.Value; } }

        public static System.Drawing.Image ToolboxTilePageRadioButton_Half 
        { get { return lazy_ToolboxTilePageRadioButton_Half.Value; } }

        public static System.Drawing.Image ToolboxTilePageRadioButton_OneAndAHalf 
        { get { return lazy_ToolboxTilePageRadioButton_OneAndAHalf.Value; } }

        public static System.Drawing.Image ToolboxTilePageRadioButton_Double 
        { get { return lazy_ToolboxTilePageRadioButton_Double.Value; } }

        /// <summary>
        /// Example: ToolboxTilePageRadioButtonWithSize(IconSize.OneAndAHalf) returns
        /// ToolboxTilePageRadioButton_OneAndAHalf. A value such as (IconSize)9 throws with
        /// "ToolboxTilePageRadioButtonWithSize does not support size 9".
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageRadioButtonWithSize(IconSize iconSize) {
            switch(iconSize)
            {
                case IconSize.Half: return ToolboxTilePageRadioButton_Half;
                case IconSize.Normal: return ToolboxTilePageRadioButton;
                case IconSize.Unscaled: return ToolboxTilePageRadioButton_Unscaled;
                case IconSize.OneAndAHalf: return ToolboxTilePageRadioButton_OneAndAHalf;
                case IconSize.Double: return ToolboxTilePageRadioButton_Double;
                default: throw new System.NotSupportedException($"ToolboxTilePageRadioButtonWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware RadioButton image.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageRadioButton_DarkModeAware 
        { get { return lazy_ToolboxTilePageRadioButton_DarkModeAware.Value; } }

        /// <summary>
        /// _Raw image of the ReferenceSelector tile. It reads
        /// lazy_ToolboxTilePageReferenceSelector_Raw.Value in the same way as the other _Raw
        /// getters.
        /// </summary>
        public static System.Drawing.Image ToolboxTilePageReferenceSelector_Raw 
        { get { return lazy_ToolboxTilePageReferenceSelector_Raw.Value; } }
    }
}
