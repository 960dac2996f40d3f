/*
 * Holds what one tile shows for a tool: caption, optional icon and tile image, width class and
 * visibility. The Image and Icon setters raise notifications for the derived IconVisible,
 * ImageVisible and IsEmpty properties, so bound tiles choose the right rendering. Tile and image
 * sizes are ToolboxStyling constants picked by width.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Internationalization;
using Image = Eto.Drawing.Image;
using Size = Eto.Drawing.Size;

#pragma warning disable CS8618

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    public class ToolboxTileViewModel : ViewModel
    {
        /// <summary>
        /// Chains to the width-only constructor first, then fills the tool's data.
        /// </summary>
        public ToolboxTileViewModel(ToolboxTool tool, ToolboxTileWidth width) : this(width)
        {
            Text = tool.Caption;
            Icon = tool.Icon;
            Image = tool.TileImage.ValueOrDefault();
            Tool = tool;
        }

        private bool isVisible = true;

        private readonly ToolboxTileWidth toolboxTileWidth;

        private Image icon;
        private Image image;
        private LocalizableString text;

        public ToolboxTileViewModel(ToolboxTileWidth width)
        {
            toolboxTileWidth = width;
        }

        public Image Icon
        {
            get => icon;
            internal set
            {
                // An icon change affects IconVisible and IsEmpty, but not ImageVisible.
                if (SetField(ref icon, value))
                {
                    OnPropertyChanged(nameof(IconVisible));
                    OnPropertyChanged(nameof(IsEmpty));
                }
            }
        }

        /// <summary>
        /// The image takes priority. Icon only gives IconVisible; icon and image give ImageVisible;
        /// neither gives IsEmpty.
        /// </summary>
        public bool IconVisible => Icon != null && Image == null;

        [CanBeNull]
        public Image Image
        {
            get => image;
            set
            {
                if (SetField(ref image, value))
                {
                    OnPropertyChanged(nameof(IconVisible));
                    OnPropertyChanged(nameof(ImageVisible));
                    OnPropertyChanged(nameof(IsEmpty));
                }
            }
        }

        public bool IsEmpty => Icon == null && Image == null;

        public bool IsVisible { get => isVisible; set => SetField(ref isVisible, value); }

        /// <summary>
        /// Any width other than Regular uses the wide sizes.
        /// </summary>
        public Size ImageSize => toolboxTileWidth == ToolboxTileWidth.Regular ?
            ToolboxStyling.IMAGE_REGULAR_SIZE :
            ToolboxStyling.IMAGE_WIDE_SIZE;

        public bool ImageVisible => Image != null;

        public Size TileSize => toolboxTileWidth == ToolboxTileWidth.Regular ?
            ToolboxStyling.TILE_REGULAR_SIZE :
            ToolboxStyling.TILE_WIDE_SIZE;

        public LocalizableString Text
        {
            get => text;
            set => SetField(ref text, value);
        }


        /// <summary>
        /// Set only by the tool constructor; the width-only constructor leaves it null.
        /// </summary>
        public IToolboxElement Tool { get; }
    }
}
