/*
 * Shows a theme icon as an ImageView wrapped in a Panel, sized from the icon's IconSize. The
 * DefaultControlHeight flag is read only in UpdateControl, which switches the panel between a
 * fixed 24-pixel height and automatic height. UpdateControl also reassigns the image and size.
 * DisposeControl disposes the inner image view before base disposal.
 */
using System.Collections.Generic;
using System.Linq;

using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Icon = Zenranix.Modeler.Theming.Icon;

namespace Zenranix.Modeler.UIFramework;

public class IconSpec : FluentFormElement<IconSpec>
{
    private readonly Icon icon;
    private bool hasControlHeight;

    public IconSpec(Icon icon)
    {
        this.icon = icon;
    }

    internal override bool IsResizable => false;

    public override IEnumerable<IGroup> Groups => Enumerable.Empty<IGroup>();

    internal override Control CreateControl(IUIFrameworkControlInner propertiesControl)
    {
        var size = icon.IconSize.ToSize();
        var image = new ImageView
        {
            Image = icon.Image,
            Width = size.Width,
            Height = size.Height
        };

        return new Panel { Content = image };
    }

    internal override void UpdateControl(IUIFrameworkControlInner propertiesControl, Control control, FormElement oldElement)
    {
        var panel = (Panel)control;
        if (hasControlHeight)
        {
            // Eto's Padding(0, 4) adds 4 pixels top and bottom, so a 24-pixel panel leaves 16
            // pixels for the image.
            panel.Height = 24;
            panel.Padding = new Padding(0, 4);
        }
        else
        {
            // Eto treats -1 as automatic size, so the panel fits its content.
            panel.Height = -1;
            panel.Padding = Padding.Empty;
        }
        var imageView = (ImageView)panel.Content;
        imageView.Image = icon.Image;
        imageView.Size = icon.IconSize.ToSize();
    }

    /// <summary>
    /// Any two icon specs match whichever icon they hold; UpdateControl then swaps in the new
    /// image.
    /// </summary>
    internal override bool IsEquivalentTo(FormElement that)
    {
        return that is IconSpec;
    }

    public IconSpec DefaultControlHeight(bool defaultControlHeight = true)
    {
        hasControlHeight = defaultControlHeight;
        return this;
    }

    internal override void DisposeControl(Control control)
    {
        var panel = (Panel)control;
        // The ImageView is disposed explicitly here before the base disposal of the panel; the
        // cast requires a Panel from CreateControl.
        panel.Content.Dispose();
        base.DisposeControl(panel);
    }
}
