/*
 * Serves toolbox tile images as static Image properties on Icons. Every getter here returns the
 * Value of a lazy_ field with the matching name, so that field, not the property, decides when an
 * image is produced. Each tile comes in named variants (_Raw, unsuffixed, _Unscaled, _Half,
 * _OneAndAHalf, _Double, _DarkModeAware). Each WithSize method turns an IconSize value into one of
 * five of those variants through a switch, and throws NotSupportedException for anything else.
 * Control runs from caller to WithSize method to property to field, and nothing else holds state.
 */
using System.Drawing;

namespace Zenranix.Modeler.Theming
{
    public partial class Icons
    {
        /// <summary>
        /// Unsuffixed variant of the tab-container tile, which ToolboxTilePageTabContainerWithSize
        /// returns for IconSize.Regular. The getter only reads
        /// lazy_ToolboxTilePageTabContainer.Value, so when and how the image is produced is settled
        /// by that field, not here.
        /// </summary>
        public static Image ToolboxTilePageTabContainer
        {
            get
            {
                // There is no null check, caching or scaling between the caller and the field's
                // Value. Whatever Value yields reaches the caller unchanged, and so does an
                // exception thrown while reading it, since nothing here catches it.
                return lazy_ToolboxTilePageTabContainer.Value;
            }
        }

        /// <summary>
        /// Returned for IconSize.Unscaled. It reads its own field instead of deriving anything from
        /// the unsuffixed variant, so changing the source of one variant leaves the others as they
        /// are.
        /// </summary>
        public static Image ToolboxTilePageTabContainer_Unscaled
        {
            get
            {
                return lazy_ToolboxTilePageTabContainer_Unscaled.Value;
            }
        }

        /// <summary>
        /// Returned for IconSize.Half by the switch below.
        /// </summary>
        public static Image ToolboxTilePageTabContainer_Half
        {
            get
            {
                return lazy_ToolboxTilePageTabContainer_Half.Value;
            }
        }

        /// <summary>
        /// Returned for IconSize.OneAndAHalf. The sized properties differ only in which lazy_ field
        /// they read.
        /// </summary>
        public static Image ToolboxTilePageTabContainer_OneAndAHalf
        {
            get
            {
                return lazy_ToolboxTilePageTabContainer_OneAndAHalf.Value;
            }
        }

        /// <summary>
        /// Returned for IconSize.Double.
        /// </summary>
        public static Image ToolboxTilePageTabContainer_Double
        {
            get
            {
                return lazy_ToolboxTilePageTabContainer_Double.Value;
            }
        }

        /// <summary>
        /// Picks one of the five sized tab-container properties from iconSize and returns what that
        /// property returns. For example, IconSize.Double goes to
        /// ToolboxTilePageTabContainer_Double, which yields
        /// lazy_ToolboxTilePageTabContainer_Double.Value. No scaling is computed here, and the
        /// DarkModeAware variant is never chosen.
        /// </summary>
        public static Image ToolboxTilePageTabContainerWithSize(IconSize iconSize)
        {
            // The cases are distinct constants, so their order does not affect which branch runs.
            // Half being listed before Regular carries no meaning.
            switch(iconSize)
            {
                case IconSize.Half:
                    return Icons.ToolboxTilePageTabContainer_Half;
                case IconSize.Regular:
                    return Icons.ToolboxTilePageTabContainer;
                case IconSize.Unscaled:
                    return Icons.ToolboxTilePageTabContainer_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.ToolboxTilePageTabContainer_OneAndAHalf;
                case IconSize.Double:
                    return Icons.ToolboxTilePageTabContainer_Double;
                // Reached by any IconSize value outside the five cases, such as another member of
                // the enum or an integer cast to IconSize. A new size needs a case here, or
                // callers passing it get this exception.
                default:
                    // An interpolated enum prints its member name when it has one and its number
                    // otherwise. So (IconSize)42 produces a message ending in "size 42".
                    throw new System.NotSupportedException($"ToolboxTilePageTabContainerWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Only reachable by name, because the switch above has no case that returns it.
        /// </summary>
        public static Image ToolboxTilePageTabContainer_DarkModeAware
        {
            get
            {
                return lazy_ToolboxTilePageTabContainer_DarkModeAware.Value;
            }
        }

        /// <summary>
        /// Raw variant of the table tile, read from lazy_ToolboxTilePageTable_Raw. Like the
        /// DarkModeAware variant, it is outside ToolboxTilePageTableWithSize, so reading this
        /// property is the only way to get it.
        /// </summary>
        public static Image ToolboxTilePageTable_Raw
        {
            get
            {
                return lazy_ToolboxTilePageTable_Raw.Value;
            }
        }

        /// <summary>
        /// Regular-size table tile, the IconSize.Regular result of ToolboxTilePageTableWithSize. It
        /// reads a different field from the _Raw property, so the two variants are reached through
        /// separate fields.
        /// </summary>
        public static Image ToolboxTilePageTable
        {
            get
            {
                return lazy_ToolboxTilePageTable.Value;
            }
        }

        public static Image ToolboxTilePageTable_Unscaled
        {
            get
            {
                return lazy_ToolboxTilePageTable_Unscaled.Value;
            }
        }

        public static Image ToolboxTilePageTable_Half
        {
            get
            {
                return lazy_ToolboxTilePageTable_Half.Value;
            }
        }

        public static Image ToolboxTilePageTable_OneAndAHalf
        {
            get
            {
                return lazy_ToolboxTilePageTable_OneAndAHalf.Value;
            }
        }

        public static Image ToolboxTilePageTable_Double
        {
            get
            {
                return lazy_ToolboxTilePageTable_Double.Value;
            }
        }

        /// <summary>
        /// Same mapping as the tab-container method, applied to the table properties. Half,
        /// Regular, Unscaled, OneAndAHalf and Double each return their named property, and Regular
        /// maps to the unsuffixed ToolboxTilePageTable because no _Regular name exists.
        /// </summary>
        public static Image ToolboxTilePageTableWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half:
                    return Icons.ToolboxTilePageTable_Half;
                case IconSize.Regular:
                    return Icons.ToolboxTilePageTable;
                case IconSize.Unscaled:
                    return Icons.ToolboxTilePageTable_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.ToolboxTilePageTable_OneAndAHalf;
                case IconSize.Double:
                    return Icons.ToolboxTilePageTable_Double;
                default:
                    // Throws instead of falling back to the Regular image, so an unsupported size
                    // surfaces at the call site as NotSupportedException rather than as an icon of
                    // another size.
                    throw new System.NotSupportedException($"ToolboxTilePageTableWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Not chosen by any IconSize, so callers that want it must name it directly.
        /// </summary>
        public static Image ToolboxTilePageTable_DarkModeAware
        {
            get
            {
                return lazy_ToolboxTilePageTable_DarkModeAware.Value;
            }
        }

        /// <summary>
        /// Raw template-grid tile read from lazy_ToolboxTilePageTemplateGrid_Raw. No IconSize value
        /// maps to it.
        /// </summary>
        public static Image ToolboxTilePageTemplateGrid_Raw
        {
            get
            {
                return lazy_ToolboxTilePageTemplateGrid_Raw.Value;
            }
        }

        /// <summary>
        /// Unsuffixed template-grid tile, the IconSize.Regular result.
        /// </summary>
        public static Image ToolboxTilePageTemplateGrid
        {
            get
            {
                return lazy_ToolboxTilePageTemplateGrid.Value;
            }
        }

        /// <summary>
        /// Unscaled template-grid tile. It is a separate field from the unsuffixed one even though
        /// both sit beside Regular in the switch.
        /// </summary>
        public static Image ToolboxTilePageTemplateGrid_Unscaled
        {
            get
            {
                return lazy_ToolboxTilePageTemplateGrid_Unscaled.Value;
            }
        }

        public static Image ToolboxTilePageTemplateGrid_Half
        {
            get
            {
                return lazy_ToolboxTilePageTemplateGrid_Half.Value;
            }
        }

        public static Image ToolboxTilePageTemplateGrid_OneAndAHalf
        {
            get
            {
                return lazy_ToolboxTilePageTemplateGrid_OneAndAHalf.Value;
            }
        }

        public static Image ToolboxTilePageTemplateGrid_Double
        {
            get
            {
                return lazy_ToolboxTilePageTemplateGrid_Double.Value;
            }
        }

        /// <summary>
        /// Worked case: IconSize.Half matches the Half label and reads
        /// Icons.ToolboxTilePageTemplateGrid_Half, whose getter returns
        /// lazy_ToolboxTilePageTemplateGrid_Half.Value. Only the chosen branch is evaluated, so a
        /// call never touches the fields of the other four variants.
        /// </summary>
        public static Image ToolboxTilePageTemplateGridWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half:
                    return Icons.ToolboxTilePageTemplateGrid_Half;
                case IconSize.Regular:
                    return Icons.ToolboxTilePageTemplateGrid;
                case IconSize.Unscaled:
                    return Icons.ToolboxTilePageTemplateGrid_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.ToolboxTilePageTemplateGrid_OneAndAHalf;
                case IconSize.Double:
                    return Icons.ToolboxTilePageTemplateGrid_Double;
                default:
                    // The message names this method, which shows which icon's lookup rejected the
                    // size.
                    throw new System.NotSupportedException($"ToolboxTilePageTemplateGridWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Outside the switch, like every _DarkModeAware and _Raw property in this class.
        /// </summary>
        public static Image ToolboxTilePageTemplateGrid_DarkModeAware
        {
            get
            {
                return lazy_ToolboxTilePageTemplateGrid_DarkModeAware.Value;
            }
        }

        /// <summary>
        /// Raw text tile, read from lazy_ToolboxTilePageText_Raw.
        /// </summary>
        public static Image ToolboxTilePageText_Raw
        {
            get
            {
                return lazy_ToolboxTilePageText_Raw.Value;
            }
        }

        /// <summary>
        /// Unsuffixed text tile, returned for IconSize.Regular.
        /// </summary>
        public static Image ToolboxTilePageText
        {
            get
            {
                return lazy_ToolboxTilePageText.Value;
            }
        }

        public static Image ToolboxTilePageText_Unscaled
        {
            get
            {
                return lazy_ToolboxTilePageText_Unscaled.Value;
            }
        }

        public static Image ToolboxTilePageText_Half
        {
            get
            {
                return lazy_ToolboxTilePageText_Half.Value;
            }
        }

        public static Image ToolboxTilePageText_OneAndAHalf
        {
            get
            {
                return lazy_ToolboxTilePageText_OneAndAHalf.Value;
            }
        }

        public static Image ToolboxTilePageText_Double
        {
            get
            {
                return lazy_ToolboxTilePageText_Double.Value;
            }
        }

        /// <summary>
        /// Each case returns at once, so there is no fall-through. C# rejects a case section that
        /// runs into the next, so a new case needs its own return or throw.
        /// </summary>
        public static Image ToolboxTilePageTextWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half:
                    return Icons.ToolboxTilePageText_Half;
                case IconSize.Regular:
                    return Icons.ToolboxTilePageText;
                case IconSize.Unscaled:
                    return Icons.ToolboxTilePageText_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.ToolboxTilePageText_OneAndAHalf;
                case IconSize.Double:
                    return Icons.ToolboxTilePageText_Double;
                default:
                    // Reached for any value not matched above. The switch has no default image.
                    throw new System.NotSupportedException($"ToolboxTilePageTextWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Dark-mode-aware text tile, returned only to callers that name this property.
        /// </summary>
        public static Image ToolboxTilePageText_DarkModeAware
        {
            get
            {
                return lazy_ToolboxTilePageText_DarkModeAware.Value;
            }
        }

        /// <summary>
        /// Raw text-area tile. It has no IconSize mapping.
        /// </summary>
        public static Image ToolboxTilePageTextArea_Raw
        {
            get
            {
                return lazy_ToolboxTilePageTextArea_Raw.Value;
            }
        }

        /// <summary>
        /// Regular text-area tile, the target of IconSize.Regular in
        /// ToolboxTilePageTextAreaWithSize.
        /// </summary>
        public static Image ToolboxTilePageTextArea
        {
            get
            {
                return lazy_ToolboxTilePageTextArea.Value;
            }
        }

        public static Image ToolboxTilePageTextArea_Unscaled
        {
            get
            {
                return lazy_ToolboxTilePageTextArea_Unscaled.Value;
            }
        }

        public static Image ToolboxTilePageTextArea_Half
        {
            get
            {
                return lazy_ToolboxTilePageTextArea_Half.Value;
            }
        }

        public static Image ToolboxTilePageTextArea_OneAndAHalf
        {
            get
            {
                return lazy_ToolboxTilePageTextArea_OneAndAHalf.Value;
            }
        }

        public static Image ToolboxTilePageTextArea_Double
        {
            get
            {
                return lazy_ToolboxTilePageTextArea_Double.Value;
            }
        }

        /// <summary>
        /// Returns one of five text-area properties. For example, IconSize.Unscaled returns
        /// ToolboxTilePageTextArea_Unscaled, which reads
        /// lazy_ToolboxTilePageTextArea_Unscaled.Value. Renaming a property means updating its case
        /// here as well.
        /// </summary>
        public static Image ToolboxTilePageTextAreaWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half:
                    return Icons.ToolboxTilePageTextArea_Half;
                case IconSize.Regular:
                    return Icons.ToolboxTilePageTextArea;
                case IconSize.Unscaled:
                    return Icons.ToolboxTilePageTextArea_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.ToolboxTilePageTextArea_OneAndAHalf;
                case IconSize.Double:
                    return Icons.ToolboxTilePageTextArea_Double;
                default:
                    // Every size the switch does not list ends here with NotSupportedException.
                    throw new System.NotSupportedException($"ToolboxTilePageTextAreaWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Reachable only by name.
        /// </summary>
        public static Image ToolboxTilePageTextArea_DarkModeAware
        {
            get
            {
                return lazy_ToolboxTilePageTextArea_DarkModeAware.Value;
            }
        }

        /// <summary>
        /// Raw text-box tile from lazy_ToolboxTilePageTextBox_Raw.
        /// </summary>
        public static Image ToolboxTilePageTextBox_Raw
        {
            get
            {
                return lazy_ToolboxTilePageTextBox_Raw.Value;
            }
        }

        /// <summary>
        /// Unsuffixed text-box tile, used for IconSize.Regular.
        /// </summary>
        public static Image ToolboxTilePageTextBox
        {
            get
            {
                return lazy_ToolboxTilePageTextBox.Value;
            }
        }

        public static Image ToolboxTilePageTextBox_Unscaled
        {
            get
            {
                return lazy_ToolboxTilePageTextBox_Unscaled.Value;
            }
        }

        public static Image ToolboxTilePageTextBox_Half
        {
            get
            {
                return lazy_ToolboxTilePageTextBox_Half.Value;
            }
        }

        public static Image ToolboxTilePageTextBox_OneAndAHalf
        {
            get
            {
                return lazy_ToolboxTilePageTextBox_OneAndAHalf.Value;
            }
        }

        public static Image ToolboxTilePageTextBox_Double
        {
            get
            {
                return lazy_ToolboxTilePageTextBox_Double.Value;
            }
        }

        /// <summary>
        /// Same five-way dispatch for the text-box tile. IconSize.OneAndAHalf returns
        /// ToolboxTilePageTextBox_OneAndAHalf, and the method does no work beyond the switch and
        /// the property read.
        /// </summary>
        public static Image ToolboxTilePageTextBoxWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half:
                    return Icons.ToolboxTilePageTextBox_Half;
                case IconSize.Regular:
                    return Icons.ToolboxTilePageTextBox;
                case IconSize.Unscaled:
                    return Icons.ToolboxTilePageTextBox_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.ToolboxTilePageTextBox_OneAndAHalf;
                case IconSize.Double:
                    return Icons.ToolboxTilePageTextBox_Double;
                default:
                    // Unlisted sizes throw here, and the message carries this method's name and
                    // the rejected value.
                    throw new System.NotSupportedException($"ToolboxTilePageTextBoxWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Text-box variant that the switch never returns.
        /// </summary>
        public static Image ToolboxTilePageTextBox_DarkModeAware
        {
            get
            {
                return lazy_ToolboxTilePageTextBox_DarkModeAware.Value;
            }
        }

        /// <summary>
        /// Raw validation-message tile.
        /// </summary>
        public static Image ToolboxTilePageValidationMessage_Raw
        {
            get
            {
                return lazy_ToolboxTilePageValidationMessage_Raw.Value;
            }
        }

        /// <summary>
        /// Regular validation-message tile, returned for IconSize.Regular.
        /// </summary>
        public static Image ToolboxTilePageValidationMessage
        {
            get
            {
                return lazy_ToolboxTilePageValidationMessage.Value;
            }
        }

        public static Image ToolboxTilePageValidationMessage_Unscaled
        {
            get
            {
                return lazy_ToolboxTilePageValidationMessage_Unscaled.Value;
            }
        }

        public static Image ToolboxTilePageValidationMessage_Half
        {
            get
            {
                return lazy_ToolboxTilePageValidationMessage_Half.Value;
            }
        }

        public static Image ToolboxTilePageValidationMessage_OneAndAHalf
        {
            get
            {
                return lazy_ToolboxTilePageValidationMessage_OneAndAHalf.Value;
            }
        }

        public static Image ToolboxTilePageValidationMessage_Double
        {
            get
            {
                return lazy_ToolboxTilePageValidationMessage_Double.Value;
            }
        }

        /// <summary>
        /// Maps IconSize to the sized validation-message properties. IconSize.Double yields
        /// ToolboxTilePageValidationMessage_Double, and therefore
        /// lazy_ToolboxTilePageValidationMessage_Double.Value.
        /// </summary>
        public static Image ToolboxTilePageValidationMessageWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half:
                    return Icons.ToolboxTilePageValidationMessage_Half;
                case IconSize.Regular:
                    return Icons.ToolboxTilePageValidationMessage;
                case IconSize.Unscaled:
                    return Icons.ToolboxTilePageValidationMessage_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.ToolboxTilePageValidationMessage_OneAndAHalf;
                case IconSize.Double:
                    return Icons.ToolboxTilePageValidationMessage_Double;
                default:
                    // Throws for any size outside the five cases.
                    throw new System.NotSupportedException($"ToolboxTilePageValidationMessageWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Validation-message variant that is only reachable by name.
        /// </summary>
        public static Image ToolboxTilePageValidationMessage_DarkModeAware
        {
            get
            {
                return lazy_ToolboxTilePageValidationMessage_DarkModeAware.Value;
            }
        }

        /// <summary>
        /// Raw view tile, read from lazy_ToolboxTileView_Raw.
        /// </summary>
        public static Image ToolboxTileView_Raw
        {
            get
            {
                return lazy_ToolboxTileView_Raw.Value;
            }
        }

        /// <summary>
        /// Unsuffixed view tile, the IconSize.Regular choice in ToolboxTileViewWithSize.
        /// </summary>
        public static Image ToolboxTileView
        {
            get
            {
                return lazy_ToolboxTileView.Value;
            }
        }

        public static Image ToolboxTileView_Unscaled
        {
            get
            {
                return lazy_ToolboxTileView_Unscaled.Value;
            }
        }

        public static Image ToolboxTileView_Half
        {
            get
            {
                return lazy_ToolboxTileView_Half.Value;
            }
        }

        public static Image ToolboxTileView_OneAndAHalf
        {
            get
            {
                return lazy_ToolboxTileView_OneAndAHalf.Value;
            }
        }

        public static Image ToolboxTileView_Double
        {
            get
            {
                return lazy_ToolboxTileView_Double.Value;
            }
        }

        /// <summary>
        /// Worked case: IconSize.Regular selects Icons.ToolboxTileView, which returns
        /// lazy_ToolboxTileView.Value. The Icons. prefix reaches the same static property as an
        /// unqualified name would, since this method is inside Icons.
        /// </summary>
        public static Image ToolboxTileViewWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half:
                    return Icons.ToolboxTileView_Half;
                case IconSize.Regular:
                    return Icons.ToolboxTileView;
                case IconSize.Unscaled:
                    return Icons.ToolboxTileView_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.ToolboxTileView_OneAndAHalf;
                case IconSize.Double:
                    return Icons.ToolboxTileView_Double;
                default:
                    // Throws for sizes the switch does not list, instead of returning null.
                    throw new System.NotSupportedException($"ToolboxTileViewWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// View-tile variant that the switch never returns.
        /// </summary>
        public static Image ToolboxTileView_DarkModeAware
        {
            get
            {
                return lazy_ToolboxTileView_DarkModeAware.Value;
            }
        }

        /// <summary>
        /// Raw variant of the active view tile. It is separate from ToolboxTileView_Raw and has its
        /// own field.
        /// </summary>
        public static Image ToolboxTileViewActive_Raw
        {
            get
            {
                return lazy_ToolboxTileViewActive_Raw.Value;
            }
        }

        /// <summary>
        /// Regular active view tile, returned for IconSize.Regular by
        /// ToolboxTileViewActiveWithSize.
        /// </summary>
        public static Image ToolboxTileViewActive
        {
            get
            {
                return lazy_ToolboxTileViewActive.Value;
            }
        }

        public static Image ToolboxTileViewActive_Unscaled
        {
            get
            {
                return lazy_ToolboxTileViewActive_Unscaled.Value;
            }
        }

        public static Image ToolboxTileViewActive_Half
        {
            get
            {
                return lazy_ToolboxTileViewActive_Half.Value;
            }
        }

        public static Image ToolboxTileViewActive_OneAndAHalf
        {
            get
            {
                return lazy_ToolboxTileViewActive_OneAndAHalf.Value;
            }
        }

        public static Image ToolboxTileViewActive_Double
        {
            get
            {
                return lazy_ToolboxTileViewActive_Double.Value;
            }
        }

        /// <summary>
        /// Same dispatch as ToolboxTileViewWithSize, but every branch returns a
        /// ToolboxTileViewActive property. Choosing between the view and active view tiles
        /// therefore happens in the caller, not in either method.
        /// </summary>
        public static Image ToolboxTileViewActiveWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half:
                    return Icons.ToolboxTileViewActive_Half;
                case IconSize.Regular:
                    return Icons.ToolboxTileViewActive;
                case IconSize.Unscaled:
                    return Icons.ToolboxTileViewActive_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.ToolboxTileViewActive_OneAndAHalf;
                case IconSize.Double:
                    return Icons.ToolboxTileViewActive_Double;
                default:
                    // Unlisted sizes throw with this method's name in the message.
                    throw new System.NotSupportedException($"ToolboxTileViewActiveWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Active view variant that is only reachable by name.
        /// </summary>
        public static Image ToolboxTileViewActive_DarkModeAware
        {
            get
            {
                return lazy_ToolboxTileViewActive_DarkModeAware.Value;
            }
        }

        /// <summary>
        /// Raw workflow-annotation tile.
        /// </summary>
        public static Image ToolboxTileWorkflowAnnotation_Raw
        {
            get
            {
                return lazy_ToolboxTileWorkflowAnnotation_Raw.Value;
            }
        }

        /// <summary>
        /// Unsuffixed workflow-annotation tile, returned for IconSize.Regular.
        /// </summary>
        public static Image ToolboxTileWorkflowAnnotation
        {
            get
            {
                return lazy_ToolboxTileWorkflowAnnotation.Value;
            }
        }

        public static Image ToolboxTileWorkflowAnnotation_Unscaled
        {
            get
            {
                return lazy_ToolboxTileWorkflowAnnotation_Unscaled.Value;
            }
        }

        public static Image ToolboxTileWorkflowAnnotation_Half
        {
            get
            {
                return lazy_ToolboxTileWorkflowAnnotation_Half.Value;
            }
        }

        public static Image ToolboxTileWorkflowAnnotation_OneAndAHalf
        {
            get
            {
                return lazy_ToolboxTileWorkflowAnnotation_OneAndAHalf.Value;
            }
        }

        public static Image ToolboxTileWorkflowAnnotation_Double
        {
            get
            {
                return lazy_ToolboxTileWorkflowAnnotation_Double.Value;
            }
        }

        /// <summary>
        /// Five-way switch over the workflow-annotation properties. IconSize.Half returns
        /// ToolboxTileWorkflowAnnotation_Half, which reads
        /// lazy_ToolboxTileWorkflowAnnotation_Half.Value.
        /// </summary>
        public static Image ToolboxTileWorkflowAnnotationWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half:
                    return Icons.ToolboxTileWorkflowAnnotation_Half;
                case IconSize.Regular:
                    return Icons.ToolboxTileWorkflowAnnotation;
                case IconSize.Unscaled:
                    return Icons.ToolboxTileWorkflowAnnotation_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.ToolboxTileWorkflowAnnotation_OneAndAHalf;
                case IconSize.Double:
                    return Icons.ToolboxTileWorkflowAnnotation_Double;
                default:
                    // Any other size throws here.
                    throw new System.NotSupportedException($"ToolboxTileWorkflowAnnotationWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Only reachable by name.
        /// </summary>
        public static Image ToolboxTileWorkflowAnnotation_DarkModeAware
        {
            get
            {
                return lazy_ToolboxTileWorkflowAnnotation_DarkModeAware.Value;
            }
        }

        /// <summary>
        /// Raw call-microflow workflow tile from lazy_ToolboxTileWorkflowCallMicroflow_Raw.
        /// </summary>
        public static Image ToolboxTileWorkflowCallMicroflow_Raw
        {
            get
            {
                return lazy_ToolboxTileWorkflowCallMicroflow_Raw.Value;
            }
        }

        /// <summary>
        /// Regular call-microflow tile, the IconSize.Regular result.
        /// </summary>
        public static Image ToolboxTileWorkflowCallMicroflow
        {
            get
            {
                return lazy_ToolboxTileWorkflowCallMicroflow.Value;
            }
        }

        public static Image ToolboxTileWorkflowCallMicroflow_Unscaled
        {
            get
            {
                return lazy_ToolboxTileWorkflowCallMicroflow_Unscaled.Value;
            }
        }

        public static Image ToolboxTileWorkflowCallMicroflow_Half
        {
            get
            {
                return lazy_ToolboxTileWorkflowCallMicroflow_Half.Value;
            }
        }

        public static Image ToolboxTileWorkflowCallMicroflow_OneAndAHalf
        {
            get
            {
                return lazy_ToolboxTileWorkflowCallMicroflow_OneAndAHalf.Value;
            }
        }

        public static Image ToolboxTileWorkflowCallMicroflow_Double
        {
            get
            {
                return lazy_ToolboxTileWorkflowCallMicroflow_Double.Value;
            }
        }

        /// <summary>
        /// Maps IconSize to the call-microflow properties in the same pattern as the other WithSize
        /// methods. IconSize.OneAndAHalf returns ToolboxTileWorkflowCallMicroflow_OneAndAHalf.
        /// </summary>
        public static Image ToolboxTileWorkflowCallMicroflowWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half:
                    return Icons.ToolboxTileWorkflowCallMicroflow_Half;
                case IconSize.Regular:
                    return Icons.ToolboxTileWorkflowCallMicroflow;
                case IconSize.Unscaled:
                    return Icons.ToolboxTileWorkflowCallMicroflow_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.ToolboxTileWorkflowCallMicroflow_OneAndAHalf;
                case IconSize.Double:
                    return Icons.ToolboxTileWorkflowCallMicroflow_Double;
                default:
                    // Throws NotSupportedException for unlisted sizes.
                    throw new System.NotSupportedException($"ToolboxTileWorkflowCallMicroflowWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Not returned by the switch above.
        /// </summary>
        public static Image ToolboxTileWorkflowCallMicroflow_DarkModeAware
        {
            get
            {
                return lazy_ToolboxTileWorkflowCallMicroflow_DarkModeAware.Value;
            }
        }

        /// <summary>
        /// Raw call-workflow tile.
        /// </summary>
        public static Image ToolboxTileWorkflowCallWorkflow_Raw
        {
            get
            {
                return lazy_ToolboxTileWorkflowCallWorkflow_Raw.Value;
            }
        }

        /// <summary>
        /// Unsuffixed call-workflow tile, returned for IconSize.Regular.
        /// </summary>
        public static Image ToolboxTileWorkflowCallWorkflow
        {
            get
            {
                return lazy_ToolboxTileWorkflowCallWorkflow.Value;
            }
        }

        public static Image ToolboxTileWorkflowCallWorkflow_Unscaled
        {
            get
            {
                return lazy_ToolboxTileWorkflowCallWorkflow_Unscaled.Value;
            }
        }

        public static Image ToolboxTileWorkflowCallWorkflow_Half
        {
            get
            {
                return lazy_ToolboxTileWorkflowCallWorkflow_Half.Value;
            }
        }

        public static Image ToolboxTileWorkflowCallWorkflow_OneAndAHalf
        {
            get
            {
                return lazy_ToolboxTileWorkflowCallWorkflow_OneAndAHalf.Value;
            }
        }

        public static Image ToolboxTileWorkflowCallWorkflow_Double
        {
            get
            {
                return lazy_ToolboxTileWorkflowCallWorkflow_Double.Value;
            }
        }

        /// <summary>
        /// IconSize.Double gives ToolboxTileWorkflowCallWorkflow_Double, and every other listed
        /// size gives its like-named property. Each call reads exactly one lazy_ field.
        /// </summary>
        public static Image ToolboxTileWorkflowCallWorkflowWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half:
                    return Icons.ToolboxTileWorkflowCallWorkflow_Half;
                case IconSize.Regular:
                    return Icons.ToolboxTileWorkflowCallWorkflow;
                case IconSize.Unscaled:
                    return Icons.ToolboxTileWorkflowCallWorkflow_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.ToolboxTileWorkflowCallWorkflow_OneAndAHalf;
                case IconSize.Double:
                    return Icons.ToolboxTileWorkflowCallWorkflow_Double;
                default:
                    // Rejects any size the switch does not list.
                    throw new System.NotSupportedException($"ToolboxTileWorkflowCallWorkflowWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Only reachable by name.
        /// </summary>
        public static Image ToolboxTileWorkflowCallWorkflow_DarkModeAware
        {
            get
            {
                return lazy_ToolboxTileWorkflowCallWorkflow_DarkModeAware.Value;
            }
        }

        /// <summary>
        /// Raw decision tile from lazy_ToolboxTileWorkflowDecision_Raw.
        /// </summary>
        public static Image ToolboxTileWorkflowDecision_Raw
        {
            get
            {
                return lazy_ToolboxTileWorkflowDecision_Raw.Value;
            }
        }

        /// <summary>
        /// Regular decision tile, the IconSize.Regular result.
        /// </summary>
        public static Image ToolboxTileWorkflowDecision
        {
            get
            {
                return lazy_ToolboxTileWorkflowDecision.Value;
            }
        }

        public static Image ToolboxTileWorkflowDecision_Unscaled
        {
            get
            {
                return lazy_ToolboxTileWorkflowDecision_Unscaled.Value;
            }
        }

        public static Image ToolboxTileWorkflowDecision_Half
        {
            get
            {
                return lazy_ToolboxTileWorkflowDecision_Half.Value;
            }
        }

        public static Image ToolboxTileWorkflowDecision_OneAndAHalf
        {
            get
            {
                return lazy_ToolboxTileWorkflowDecision_OneAndAHalf.Value;
            }
        }

        public static Image ToolboxTileWorkflowDecision_Double
        {
            get
            {
                return lazy_ToolboxTileWorkflowDecision_Double.Value;
            }
        }

        /// <summary>
        /// Dispatches IconSize to the decision-tile properties. IconSize.Unscaled returns
        /// ToolboxTileWorkflowDecision_Unscaled, and nothing else is read.
        /// </summary>
        public static Image ToolboxTileWorkflowDecisionWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half:
                    return Icons.ToolboxTileWorkflowDecision_Half;
                case IconSize.Regular:
                    return Icons.ToolboxTileWorkflowDecision;
                case IconSize.Unscaled:
                    return Icons.ToolboxTileWorkflowDecision_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.ToolboxTileWorkflowDecision_OneAndAHalf;
                case IconSize.Double:
                    return Icons.ToolboxTileWorkflowDecision_Double;
                default:
                    // Any other IconSize value throws here.
                    throw new System.NotSupportedException($"ToolboxTileWorkflowDecisionWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Decision-tile variant that is outside the switch.
        /// </summary>
        public static Image ToolboxTileWorkflowDecision_DarkModeAware
        {
            get
            {
                return lazy_ToolboxTileWorkflowDecision_DarkModeAware.Value;
            }
        }

        /// <summary>
        /// Raw end-event tile.
        /// </summary>
        public static Image ToolboxTileWorkflowEndEvent_Raw
        {
            get
            {
                return lazy_ToolboxTileWorkflowEndEvent_Raw.Value;
            }
        }

        /// <summary>
        /// Unsuffixed end-event tile, returned for IconSize.Regular.
        /// </summary>
        public static Image ToolboxTileWorkflowEndEvent
        {
            get
            {
                return lazy_ToolboxTileWorkflowEndEvent.Value;
            }
        }

        public static Image ToolboxTileWorkflowEndEvent_Unscaled
        {
            get
            {
                return lazy_ToolboxTileWorkflowEndEvent_Unscaled.Value;
            }
        }

        public static Image ToolboxTileWorkflowEndEvent_Half
        {
            get
            {
                return lazy_ToolboxTileWorkflowEndEvent_Half.Value;
            }
        }

        public static Image ToolboxTileWorkflowEndEvent_OneAndAHalf
        {
            get
            {
                return lazy_ToolboxTileWorkflowEndEvent_OneAndAHalf.Value;
            }
        }

        public static Image ToolboxTileWorkflowEndEvent_Double
        {
            get
            {
                return lazy_ToolboxTileWorkflowEndEvent_Double.Value;
            }
        }

        /// <summary>
        /// The same five cases over the end-event properties. IconSize.Half returns
        /// ToolboxTileWorkflowEndEvent_Half.
        /// </summary>
        public static Image ToolboxTileWorkflowEndEventWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half:
                    return Icons.ToolboxTileWorkflowEndEvent_Half;
                case IconSize.Regular:
                    return Icons.ToolboxTileWorkflowEndEvent;
                case IconSize.Unscaled:
                    return Icons.ToolboxTileWorkflowEndEvent_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.ToolboxTileWorkflowEndEvent_OneAndAHalf;
                case IconSize.Double:
                    return Icons.ToolboxTileWorkflowEndEvent_Double;
                default:
                    // Unlisted sizes end in NotSupportedException.
                    throw new System.NotSupportedException($"ToolboxTileWorkflowEndEventWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Only reachable by name.
        /// </summary>
        public static Image ToolboxTileWorkflowEndEvent_DarkModeAware
        {
            get
            {
                return lazy_ToolboxTileWorkflowEndEvent_DarkModeAware.Value;
            }
        }

        /// <summary>
        /// Raw jump tile from lazy_ToolboxTileWorkflowJump_Raw.
        /// </summary>
        public static Image ToolboxTileWorkflowJump_Raw
        {
            get
            {
                return lazy_ToolboxTileWorkflowJump_Raw.Value;
            }
        }

        /// <summary>
        /// Regular jump tile, returned for IconSize.Regular.
        /// </summary>
        public static Image ToolboxTileWorkflowJump
        {
            get
            {
                return lazy_ToolboxTileWorkflowJump.Value;
            }
        }

        public static Image ToolboxTileWorkflowJump_Unscaled
        {
            get
            {
                return lazy_ToolboxTileWorkflowJump_Unscaled.Value;
            }
        }

        public static Image ToolboxTileWorkflowJump_Half
        {
            get
            {
                return lazy_ToolboxTileWorkflowJump_Half.Value;
            }
        }

        public static Image ToolboxTileWorkflowJump_OneAndAHalf
        {
            get
            {
                return lazy_ToolboxTileWorkflowJump_OneAndAHalf.Value;
            }
        }

        public static Image ToolboxTileWorkflowJump_Double
        {
            get
            {
                return lazy_ToolboxTileWorkflowJump_Double.Value;
            }
        }

        /// <summary>
        /// Maps IconSize to the jump-tile properties. IconSize.Double reads
        /// lazy_ToolboxTileWorkflowJump_Double.Value through ToolboxTileWorkflowJump_Double.
        /// </summary>
        public static Image ToolboxTileWorkflowJumpWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half:
                    return Icons.ToolboxTileWorkflowJump_Half;
                case IconSize.Regular:
                    return Icons.ToolboxTileWorkflowJump;
                case IconSize.Unscaled:
                    return Icons.ToolboxTileWorkflowJump_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.ToolboxTileWorkflowJump_OneAndAHalf;
                case IconSize.Double:
                    return Icons.ToolboxTileWorkflowJump_Double;
                default:
                    // Throws for any size outside the listed five.
                    throw new System.NotSupportedException($"ToolboxTileWorkflowJumpWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Jump-tile variant that the switch never returns.
        /// </summary>
        public static Image ToolboxTileWorkflowJump_DarkModeAware
        {
            get
            {
                return lazy_ToolboxTileWorkflowJump_DarkModeAware.Value;
            }
        }

        /// <summary>
        /// Raw microflow-lock tile.
        /// </summary>
        public static Image ToolboxTileWorkflowMicroflowLock_Raw
        {
            get
            {
                return lazy_ToolboxTileWorkflowMicroflowLock_Raw.Value;
            }
        }

        /// <summary>
        /// Unsuffixed microflow-lock tile, used for IconSize.Regular.
        /// </summary>
        public static Image ToolboxTileWorkflowMicroflowLock
        {
            get
            {
                return lazy_ToolboxTileWorkflowMicroflowLock.Value;
            }
        }

        public static Image ToolboxTileWorkflowMicroflowLock_Unscaled
        {
            get
            {
                return lazy_ToolboxTileWorkflowMicroflowLock_Unscaled.Value;
            }
        }

        public static Image ToolboxTileWorkflowMicroflowLock_Half
        {
            get
            {
                return lazy_ToolboxTileWorkflowMicroflowLock_Half.Value;
            }
        }

        public static Image ToolboxTileWorkflowMicroflowLock_OneAndAHalf
        {
            get
            {
                return lazy_ToolboxTileWorkflowMicroflowLock_OneAndAHalf.Value;
            }
        }

        public static Image ToolboxTileWorkflowMicroflowLock_Double
        {
            get
            {
                return lazy_ToolboxTileWorkflowMicroflowLock_Double.Value;
            }
        }

        /// <summary>
        /// Five-way dispatch over the microflow-lock properties. IconSize.OneAndAHalf returns
        /// ToolboxTileWorkflowMicroflowLock_OneAndAHalf.
        /// </summary>
        public static Image ToolboxTileWorkflowMicroflowLockWithSize(IconSize iconSize)
        {
            switch(iconSize)
            {
                case IconSize.Half:
                    return Icons.ToolboxTileWorkflowMicroflowLock_Half;
                case IconSize.Regular:
                    return Icons.ToolboxTileWorkflowMicroflowLock;
                case IconSize.Unscaled:
                    return Icons.ToolboxTileWorkflowMicroflowLock_Unscaled;
                case IconSize.OneAndAHalf:
                    return Icons.ToolboxTileWorkflowMicroflowLock_OneAndAHalf;
                case IconSize.Double:
                    return Icons.ToolboxTileWorkflowMicroflowLock_Double;
                default:
                    // Unsupported sizes throw here, with this method's name in the message.
                    throw new System.NotSupportedException($"ToolboxTileWorkflowMicroflowLockWithSize does not support size {iconSize}");
            }
        }

        /// <summary>
        /// Only reachable by name.
        /// </summary>
        public static Image ToolboxTileWorkflowMicroflowLock_DarkModeAware
        {
            get
            {
                return lazy_ToolboxTileWorkflowMicroflowLock_DarkModeAware.Value;
            }
        }

        /// <summary>
        /// Raw notify-workflow tile, read from lazy_ToolboxTileWorkflowMicroflowNotifyWorkflow_Raw.
        /// </summary>
        public static Image ToolboxTileWorkflowMicroflowNotifyWorkflow_Raw
        {
            get
            {
                return lazy_ToolboxTileWorkflowMicroflowNotifyWorkflow_Raw.Value;
            }
        }

        /// <summary>
        /// Unsuffixed notify-workflow tile. Like every property here, its getter only returns its
        /// field's Value.
        /// </summary>
        public static Image ToolboxTileWorkflowMicroflowNotifyWorkflow
        {
            get
            {
                return lazy_ToolboxTileWorkflowMicroflowNotifyWorkflow.Value;
            }
        }

        /// <summary>
        /// Unscaled notify-workflow tile, backed by its own field.
        /// </summary>
        public static Image ToolboxTileWorkflowMicroflowNotifyWorkflow_Unscaled
        {
            get
            {
                return lazy_ToolboxTileWorkflowMicroflowNotifyWorkflow_Unscaled.Value;
            }
        }

        /// <summary>
        /// Half notify-workflow tile.
        /// </summary>
        public static Image ToolboxTileWorkflowMicroflowNotifyWorkflow_Half
        {
            get
            {
                return lazy_ToolboxTileWorkflowMicroflowNotifyWorkflow_Half.Value;
            }
        }

        /// <summary>
        /// OneAndAHalf notify-workflow tile.
        /// </summary>
        public static Image ToolboxTileWorkflowMicroflowNotifyWorkflow_OneAndAHalf
        {
            get
            {
                return lazy_ToolboxTileWorkflowMicroflowNotifyWorkflow_OneAndAHalf.Value;
            }
        }

        /// <summary>
        /// Double notify-workflow tile, read from
        /// lazy_ToolboxTileWorkflowMicroflowNotifyWorkflow_Double.
        /// </summary>
        public static Image ToolboxTileWorkflowMicroflowNotifyWorkflow_Double
        {
            get
            {
                return lazy_ToolboxTileWorkflowMicroflowNotifyWorkflow_Double.Value;
            }
        }

    }
}
