/*
 * Supplies the colors, icons and preset Eto controls that the business events extension uses
 * inside Studio Pro, chosen to match the configured Light or Dark theme. MEF builds it through the
 * importing constructor, which copies the configured theme into a static field. Each property then
 * switches on that value, with a case for Light, one for Dark and a default. Icons are loaded from
 * resources embedded in this assembly, and dark variants carry an extra Dark segment in their
 * resource name. The factory methods at the end build grids and message panels from these same
 * properties, so their colors and icons follow the stored theme.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.StudioPro.ExtensionsAPI;
using Zenranix.StudioPro.ExtensionsAPI.Drawing;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using Zenranix.BusinessEvents.SyviNor.AsyncApiService.Service.Controllers;
using System.ComponentModel.Composition;
using Image = Eto.Drawing.Image;
using System.Reflection;

namespace Zenranix.BusinessEvents.SyviNor
{
    /// <summary>
    /// Exported to MEF under the IThemeService contract, so it can be imported by that interface
    /// type and built through the constructor marked as importing below.
    /// </summary>
    [Export(typeof(IThemeService))]
    public class ThemeService : IThemeService
    {
        // Images are located under the project icons path
        private const string IconPath = "Zenranix.BusinessEvents.SyviNor.Resources.Icons";
        /// <summary>
        /// Static, so all instances share it. Each construction overwrites it, and every property
        /// on any instance reads whatever theme was stored last. It holds a copied value, so
        /// nothing is cached per property.
        /// </summary>
        private static ThemeSupport ThemeSupport;

        /// <summary>
        /// MEF calls this constructor and supplies the configuration service. The theme is read
        /// only once here, so a theme chosen later in the configuration is not picked up until
        /// another instance is constructed and overwrites the static field.
        /// </summary>
        [ImportingConstructor]
        public ThemeService(IConfigurationService configurationService)
        {
            ThemeSupport = configurationService.Configuration.Theme;
        }
        /// <summary>
        /// Background for read-only input boxes. Light and the default give the same color. The
        /// default passes FromRgb the packed 0xRRGGBB integer with the same hex digits that the
        /// Light case parses from text.
        /// </summary>
        public Color InputBoxBackgroundColorReadOnly
        {
            get
            {
                // The switch reads the static field on every get, so the result depends on the
                // theme stored when the getter runs, not on when a caller first asked.
                switch (ThemeSupport)
                {
                    case ThemeSupport.Light:
                        return Color.Parse("#F2F2F2");
                    case ThemeSupport.Dark:
                        return Color.Parse("#3E3E3E");
                    default:
                        return Color.FromRgb(0xF2F2F2);
                }
            }
        }

        /// <summary>
        /// Cell background for grids built by CreateStyledGrid. Their CellFormatting handler reads
        /// this property again for each cell it formats.
        /// </summary>
        public Color BackgroundColorCells
        {
            get
            {
                switch (ThemeSupport)
                {
                    case ThemeSupport.Light:
                        return Color.Parse("#FFFFFF");
                    case ThemeSupport.Dark:
                        return Color.Parse("#313131");
                    default:
                        return Color.Parse("#FFFFFF");
                }
            }
        }
        /// <summary>
        /// Grid cells and message section labels share this color, so both kinds of text switch
        /// together when the theme differs.
        /// </summary>
        public Color DefaultTextColor
        {
            get
            {
                switch (ThemeSupport)
                {
                    case ThemeSupport.Light:
                        return Colors.Black;
                    case ThemeSupport.Dark:
                        return Colors.White;
                    default:
                        return Colors.Black;
                }
            }
        }
        /// <summary>
        /// Background of the panel built by CreateInformationSection.
        /// </summary>
        public Color InformationSectionColor
        {
            get
            {
                switch (ThemeSupport)
                {
                    case ThemeSupport.Light:
                        return Color.Parse("#C2E2FF");
                    case ThemeSupport.Dark:
                        // Eto's FromArgb takes red, green and blue first, then alpha. An alpha of
                        // 51 out of 255 makes this tint about 20 percent opaque, whereas the Light
                        // case parses an opaque color.
                        return Color.FromArgb(58, 101, 229, 51);
                    default:
                        return Color.Parse("#C2E2FF");
                }
            }
        }
        /// <summary>
        /// Background of the panel built by CreateWarningSection. The Dark case uses the same
        /// translucent pattern, again with an alpha of 51.
        /// </summary>
        public Color WarningSectionColor
        {
            get
            {
                switch (ThemeSupport)
                {
                    case ThemeSupport.Light:
                        return Color.Parse("#FFD6B7");
                    case ThemeSupport.Dark:
                        return Color.FromArgb(219, 114, 60, 51);
                    default:
                        return Color.Parse("#FFD6B7");
                }
            }
        }

        /// <summary>
        /// Text color of the Learn more button that CreateMessageSection adds when a link is given.
        /// </summary>
        public Color LinkColor
        {
            get
            {
                switch (ThemeSupport)
                {
                    case ThemeSupport.Light:
                        return Color.Parse("#146FF4");
                    case ThemeSupport.Dark:
                        return Color.Parse("#6DB1FE");
                    default:
                        return Color.Parse("#146FF4");
                }
            }
        }
        /// <summary>
        /// The icon getters below follow one pattern. The resource name is IconPath, a dot, then
        /// the file name, and the Dark case inserts Dark as an extra segment. For example, Add.png
        /// becomes Zenranix.BusinessEvents.SyviNor.Resources.Icons.Dark.Add.png. Every get loads
        /// the resource again through GetIconFromAssembly.
        /// </summary>
        public Image Add
        {
            get
            {
                switch (ThemeSupport)
                {
                    case ThemeSupport.Light:
                        return GetIconFromAssembly($"{IconPath}.Add.png");
                    case ThemeSupport.Dark:
                        return GetIconFromAssembly($"{IconPath}.Dark.Add.png");
                    default:
                        return GetIconFromAssembly($"{IconPath}.Add.png");
                }
            }
        }
        public Image Edit
        {
            get
            {
                switch (ThemeSupport)
                {
                    case ThemeSupport.Light:
                        return GetIconFromAssembly($"{IconPath}.Edit.png");
                    case ThemeSupport.Dark:
                        return GetIconFromAssembly($"{IconPath}.Dark.Edit.png");
                    default:
                        return GetIconFromAssembly($"{IconPath}.Edit.png");
                }
            }
        }

        public Image Export
        {
            get
            {
                switch (ThemeSupport)
                {
                    case ThemeSupport.Light:
                        return GetIconFromAssembly($"{IconPath}.Export.png");
                    case ThemeSupport.Dark:
                        return GetIconFromAssembly($"{IconPath}.Dark.Export.png");
                    default:
                        return GetIconFromAssembly($"{IconPath}.Export.png");
                }
            }
        }

        public Image Clear
        {
            get
            {
                switch (ThemeSupport)
                {
                    case ThemeSupport.Light:
                        return GetIconFromAssembly($"{IconPath}.Clear.png");
                    case ThemeSupport.Dark:
                        return GetIconFromAssembly($"{IconPath}.Dark.Clear.png");
                    default:
                        return GetIconFromAssembly($"{IconPath}.Clear.png");
                }
            }
        }

        public Image Entity
        {
            get
            {
                switch (ThemeSupport)
                {
                    case ThemeSupport.Light:
                        return GetIconFromAssembly($"{IconPath}.Entity.png");
                    case ThemeSupport.Dark:
                        return GetIconFromAssembly($"{IconPath}.Dark.Entity.png");
                    default:
                        return GetIconFromAssembly($"{IconPath}.Entity.png");
                }
            }
        }

        /// <summary>
        /// The resource file is named EntityNonPersistable, not after the property, so renaming the
        /// property does not affect the lookup, but renaming the file does.
        /// </summary>
        public Image NonPersistentEntity
        {
            get
            {
                switch (ThemeSupport)
                {
                    case ThemeSupport.Light:
                        return GetIconFromAssembly($"{IconPath}.EntityNonPersistable.png");
                    case ThemeSupport.Dark:
                        return GetIconFromAssembly($"{IconPath}.Dark.EntityNonPersistable.png");
                    default:
                        return GetIconFromAssembly($"{IconPath}.EntityNonPersistable.png");
                }
            }
        }

        /// <summary>
        /// The file name carries an MF prefix that the property name lacks. The lookup uses the
        /// string only.
        /// </summary>
        public Image MicroflowCall
        {
            get
            {
                switch (ThemeSupport)
                {
                    case ThemeSupport.Light:
                        return GetIconFromAssembly($"{IconPath}.MFMicroflowCall.png");
                    case ThemeSupport.Dark:
                        return GetIconFromAssembly($"{IconPath}.Dark.MFMicroflowCall.png");
                    default:
                        return GetIconFromAssembly($"{IconPath}.MFMicroflowCall.png");
                }
            }
        }
        /// <summary>
        /// Also used as the icon of every panel built by CreateInformationSection.
        /// </summary>
        public Image Information
        {
            get
            {
                switch (ThemeSupport)
                {
                    case ThemeSupport.Light:
                        return GetIconFromAssembly($"{IconPath}.Information.png");
                    case ThemeSupport.Dark:
                        return GetIconFromAssembly($"{IconPath}.Dark.Information.png");
                    default:
                        return GetIconFromAssembly($"{IconPath}.Information.png");
                }
            }
        }
        public Image Update
        {
            get
            {
                switch (ThemeSupport)
                {
                    case ThemeSupport.Light:
                        return GetIconFromAssembly($"{IconPath}.UpdateDocument.png");
                    case ThemeSupport.Dark:
                        return GetIconFromAssembly($"{IconPath}.Dark.UpdateDocument.png");
                    default:
                        return GetIconFromAssembly($"{IconPath}.Information.png");
                }
            }
        }

        public Image BusinessEventMenu
        {
            get
            {
                switch (ThemeSupport)
                {
                    case ThemeSupport.Light:
                        return GetIconFromAssembly($"{IconPath}.BusinessEventMenu.png");
                    case ThemeSupport.Dark:
                        return GetIconFromAssembly($"{IconPath}.Dark.BusinessEventMenu.png");
                    default:
                        return GetIconFromAssembly($"{IconPath}.BEMenu.png");
                }
            }
        }

        /// <summary>
        /// Unlike the Eto Image getters above, this one and the other StudioProImage getters return
        /// a Studio Pro API image object. They get it from GetStudioProImageFromAssembly, which
        /// passes along the resource name and assembly.
        /// </summary>
        public StudioProImage Attribute
        {
            get
            {
                switch (ThemeSupport)
                {
                    case ThemeSupport.Light:
                        return GetStudioProImageFromAssembly($"{IconPath}.Attribute.png");
                    case ThemeSupport.Dark:
                        return GetStudioProImageFromAssembly($"{IconPath}.Dark.Attribute.png");
                    default:
                        return GetStudioProImageFromAssembly($"{IconPath}.Attribute.png");
                }
            }
        }

        public StudioProImage BusinessEvent
        {
            get
            {
                switch (ThemeSupport)
                {
                    case ThemeSupport.Light:
                        return GetStudioProImageFromAssembly($"{IconPath}.BusinessEvent.png");
                    case ThemeSupport.Dark:
                        return GetStudioProImageFromAssembly($"{IconPath}.Dark.BusinessEvent.png");
                    default:
                        return GetStudioProImageFromAssembly($"{IconPath}.BusinessEvent.png");
                }
            }
        }

        public StudioProImage BusinessEventService
        {
            get
            {
                switch (ThemeSupport)
                {
                    case ThemeSupport.Light:
                        return GetStudioProImageFromAssembly($"{IconPath}.BusinessEventService.png");
                    case ThemeSupport.Dark:
                        return GetStudioProImageFromAssembly($"{IconPath}.Dark.BusinessEventService.png");
                    default:
                        return GetStudioProImageFromAssembly($"{IconPath}.BusinessEvent.png");
                }
            }
        }

        /// <summary>
        /// Returns an Eto Image like the getters above it, not a StudioProImage, even though it
        /// sits among the StudioProImage getters.
        /// </summary>
        public Image BusinessEventPublish
        {
            get
            {
                switch (ThemeSupport)
                {
                    case ThemeSupport.Light:
                        return GetIconFromAssembly($"{IconPath}.PublishedBusinessEventService.png");
                    case ThemeSupport.Dark:
                        return GetIconFromAssembly($"{IconPath}.Dark.PublishedBusinessEventService.png");
                    default:
                        return GetIconFromAssembly($"{IconPath}.BusinessEvent.png");
                }
            }
        }

        public Image BusinessEventConsume
        {
            get
            {
                switch (ThemeSupport)
                {
                    case ThemeSupport.Light:
                        return GetIconFromAssembly($"{IconPath}.ConsumedBusinessEventService.png");
                    case ThemeSupport.Dark:
                        return GetIconFromAssembly($"{IconPath}.Dark.ConsumedBusinessEventService.png");
                    default:
                        return GetIconFromAssembly($"{IconPath}.BusinessEvent.png");
                }
            }
        }

        /// <summary>
        /// Folder, User and ExternalLink return StudioProImage like Attribute. Their Light and Dark
        /// cases follow the file-name pattern described above.
        /// </summary>
        public StudioProImage Folder
        {
            get
            {
                switch (ThemeSupport)
                {
                    case ThemeSupport.Light:
                        return GetStudioProImageFromAssembly($"{IconPath}.Folder.png");
                    case ThemeSupport.Dark:
                        return GetStudioProImageFromAssembly($"{IconPath}.Dark.Folder.png");
                    default:
                        return GetStudioProImageFromAssembly($"{IconPath}.BusinessEvent.png");
                }
            }
        }
        public StudioProImage User
        {
            get
            {
                switch (ThemeSupport)
                {
                    case ThemeSupport.Light:
                        return GetStudioProImageFromAssembly($"{IconPath}.User.png");
                    case ThemeSupport.Dark:
                        return GetStudioProImageFromAssembly($"{IconPath}.Dark.User.png");
                    default:
                        return GetStudioProImageFromAssembly($"{IconPath}.BusinessEvent.png");
                }
            }
        }


        public StudioProImage ExternalLink
        {
            get
            {
                switch (ThemeSupport)
                {
                    case ThemeSupport.Light:
                        return GetStudioProImageFromAssembly($"{IconPath}.ExternalLink.png");
                    case ThemeSupport.Dark:
                        return GetStudioProImageFromAssembly($"{IconPath}.Dark.ExternalLink.png");
                    default:
                        return GetStudioProImageFromAssembly($"{IconPath}.BusinessEvent.png");
                }
            }
        }

        public Image MoveUp
        {
            get
            {
                switch (ThemeSupport)
                {
                    case ThemeSupport.Light:
                        return GetIconFromAssembly($"{IconPath}.MoveUp.png");
                    case ThemeSupport.Dark:
                        return GetIconFromAssembly($"{IconPath}.Dark.MoveUp.png");
                    default:
                        return GetIconFromAssembly($"{IconPath}.MoveUp.png");
                }
            }
        }

        public Image MoveDown
        {
            get
            {
                switch (ThemeSupport)
                {
                    case ThemeSupport.Light:
                        return GetIconFromAssembly($"{IconPath}.MoveDown.png");
                    case ThemeSupport.Dark:
                        return GetIconFromAssembly($"{IconPath}.Dark.MoveDown.png");
                    default:
                        return GetIconFromAssembly($"{IconPath}.MoveDown.png");
                }
            }
        }

        /// <summary>
        /// Used as the icon of every panel built by CreateWarningSection.
        /// </summary>
        public Image Warning
        {
            get
            {
                switch (ThemeSupport)
                {
                    case ThemeSupport.Light:
                        return GetIconFromAssembly($"{IconPath}.Warning.png");
                    case ThemeSupport.Dark:
                        return GetIconFromAssembly($"{IconPath}.Dark.Warning.png");
                    default:
                        return Bitmap.FromResource($"{IconPath}.Warning.png");
                }
            }
        }
        public Image Search
        {
            get
            {
                switch (ThemeSupport)
                {
                    case ThemeSupport.Light:
                        return GetIconFromAssembly($"{IconPath}.Search.png");
                    case ThemeSupport.Dark:
                        return GetIconFromAssembly($"{IconPath}.Dark.Search.png");
                    default:
                        return Bitmap.FromResource($"{IconPath}.Search.png");
                }
            }
        }

        /// <summary>
        /// Loads an embedded bitmap by its full manifest resource name. The name is built by the
        /// callers from IconPath.
        /// </summary>
        private Image GetIconFromAssembly(string path)
        {

            // Passing the assembly that contains ThemeService makes Eto search this extension's
            // own embedded resources for the name.
            return Bitmap.FromResource(path, Assembly.GetAssembly(typeof(ThemeService)));
        }
        /// <summary>
        /// Counterpart of GetIconFromAssembly for the Studio Pro image type used by the
        /// StudioProImage getters.
        /// </summary>
        private StudioProImage GetStudioProImageFromAssembly(string path)
        {

            // The name and assembly are handed to the StudioProImage constructor. Resolving the
            // resource is left to that type rather than done here.
            return new StudioProImage(path, Assembly.GetAssembly(typeof(ThemeService)));
        }

        /// <summary>
        /// Builds a GridView preset for the extension's tables: a fixed height of 110, two combined
        /// grid styles, and theme colors applied per cell. T supplies no items. It is only recorded
        /// on the control.
        /// </summary>
        public GridView CreateStyledGrid<T>()
        {
            var grid = new GridView()
            {
                Height = 110
            };
            // Stores the row type in the control's Properties bag under the ElementType key, so it
            // can be read back from the grid later.
            grid.Properties.Add("ElementType", typeof(T));
            // Eto reads a space-separated Style as several style names, so both named styles are
            // applied to this grid.
            grid.Style = "GridViewStyle GridViewGridLinesStyle";
            // The handler runs for each cell as the grid formats it. It reads BackgroundColorCells
            // and DefaultTextColor at that moment, so the colors come from the theme value stored
            // then, not when the grid was created.
            grid.CellFormatting += (_, e) =>
            {
                e.BackgroundColor = BackgroundColorCells;
                e.ForegroundColor = DefaultTextColor;
            };
            return grid;
        }

        /// <summary>
        /// Information panel: pairs InformationSectionColor with the Information icon. When
        /// learnMoreLink is not null, a Learn more button is appended.
        /// </summary>
        public StackLayout CreateInformationSection(string text, string learnMoreLink = null)
        {
            return CreateMessageSection(text, InformationSectionColor, Information, learnMoreLink);
        }
        /// <summary>
        /// Same layout as CreateInformationSection, but with WarningSectionColor and the Warning
        /// icon.
        /// </summary>
        public StackLayout CreateWarningSection(string text, string learnMoreLink = null)
        {
            return CreateMessageSection(text, WarningSectionColor, Warning, learnMoreLink);
        }
        /// <summary>
        /// Lays out a horizontal row with the 16 by 16 icon, the text and an optional link. The
        /// label is added with expand set to true, so it takes the width left over and word
        /// wrapping breaks long text inside the panel. Information and warning panels both get the
        /// ID informationSection.
        /// </summary>
        private StackLayout CreateMessageSection(string text, Color color, Image icon, string learnMoreLink = null)
        {
            var messageSection = new StackLayout
            {
                Items = {
                        new ImageView { Image = icon, Size = new Eto.Drawing.Size(16,16)},
                        new StackLayoutItem(new Label {  Text = text, TextColor = DefaultTextColor, Wrap = WrapMode.Word  }, true)
                    },
                Orientation = Orientation.Horizontal,
                HorizontalContentAlignment = HorizontalAlignment.Left,
                VerticalContentAlignment = VerticalAlignment.Top,
                BackgroundColor = color,
                Spacing = 2,
                Padding = new Eto.Drawing.Padding(5, 5, 5, 5),
                ID = "informationSection"
            };

            // Only null skips the link. An empty string still adds a Learn more button, whose
            // Command is an OpenLink created from that string and whose text uses LinkColor.
            if (learnMoreLink != null)
                messageSection.Items.Add(new StackLayoutItem
                {
                    Control = new LinkButton
                    {
                        Text = "Learn more.",
                        TextColor = LinkColor,
                        Command = new OpenLink(learnMoreLink)
                    }

                });
            // A new StackLayout with new child controls is built on every call, so each caller
            // gets its own panel.
            return messageSection;
        }
    }
}
