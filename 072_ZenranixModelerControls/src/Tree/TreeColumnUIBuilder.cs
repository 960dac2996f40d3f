/*
 * Static factory for the controls that make up tree cells: icons, text labels, links, check boxes,
 * and error or warning markers, all bound by name to properties of the cell's data context.
 * CreateTreeColumnLayout places the created controls in a styled stack layout where the last one
 * expands. AddToolTipBinding optionally binds that layout's tooltip. Column classes combine these
 * calls in their CreateTreeItem overrides.
 */
using System.Linq;
using System.Windows.Input;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Labels;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Tree;

public static class TreeColumnUIBuilder
{
    public static CheckBox CreateCheckBox(ITreeColumn column, string checkedPropertyName, string? readOnlyPropertyName)
    {
        var cb = new CheckBox();
        cb.CheckedBinding.BindDataContext(Binding.Property<bool?>(checkedPropertyName));

        // Without a read-only property, Enabled follows column.Editable through a delegate
        // binding.
        if (string.IsNullOrEmpty(readOnlyPropertyName))
        {
            var enabledBinding = Binding.Delegate(() => column.Editable);
            cb.Bind(c => c.Enabled, enabledBinding, DualBindingMode.OneWay);
        }
        else
        {
            // Pushing the read-only value into this converted binding sets Enabled to "not
            // read-only and editable": read-only true gives false, and read-only false with an
            // editable column gives true.
            var enabledBinding = new BindableBinding<CheckBox, bool>(
                    cb, Binding.Property<CheckBox, bool>(c => c.Enabled))
                .Convert(enabled => !enabled && column.Editable, b => !b && column.Editable);

            IndirectBinding<bool> readOnly = Binding.Property<bool>(readOnlyPropertyName);

            enabledBinding.BindDataContext(readOnly, DualBindingMode.OneWay, false, false);
        }

        return cb;
    }

    public static Panel CreateIcon(string propertyName, string style = "")
    {
        var image = new ImageView
        {
            Style = "TreeColumnStyleIcon"
        };
        image.BindDataContext(c => c.Image, Binding.Property<Image>(propertyName), DualBindingMode.OneWay);
        var panel = new Panel
        {
            Content = image,
            Style = style
        };
        return panel;
    }

    public static Panel CreateError([CanBeNull] string? errorPropertyName, [CanBeNull] string? warningPropertyName, string style)
    {
        // An icon whose property name is null is left out, so a missing name drops that marker;
        // the layout is 28 wide regardless.
        var iconsDisplayed = new[] { CreateIcon(EtoIcons.Error, errorPropertyName), CreateIcon(EtoIcons.Warning, warningPropertyName)}
            .WhereNotNull()
            .Select(icon => new StackLayoutItem(icon));
        var layout = new StackLayout(iconsDisplayed.ToArray())
        {
            Orientation = Orientation.Horizontal,
            Width = 28
        };
        layout.Style = style;
        return layout;
    }

    internal static ImageView? CreateIcon(Image icon, [CanBeNull] string? tooltipPropertyName)
    {
        // A null name yields no icon, which CreateError filters out.
        if (tooltipPropertyName == null)
        {
            return null;
        }

        var toolTipBinding = Binding.Property<string>(tooltipPropertyName);

        var containsValueBinding = toolTipBinding.Convert(text => !string.IsNullOrEmpty(text));

        var iconLayout = new ImageView
        {
            Style = "TreeColumnStyleIcon",
            Image = icon
        };
        iconLayout.BindDataContext(i => i.ToolTip, toolTipBinding, DualBindingMode.OneWay);

        // The icon shows only while the bound tooltip text is non-empty, so the message also acts
        // as the visibility switch.
        iconLayout.BindDataContext(i => i.Visible, containsValueBinding, DualBindingMode.OneWay, false, false);

        return iconLayout;
    }

    public static Label CreateText(string propertyName, bool wrap = true)
    {
        Label text;
        // Non-wrapping text uses a trimming label that cuts overflow with an ellipsis instead of
        // wrapping.
        if (!wrap)
        {
            text = new TrimmingLabel
            {
                Wrap = WrapMode.None,
                TextTrimming = Labels.TextTrimming.CharacterEllipsis,
            };
        }
        else
        {
            text = new Label();
        }

        IndirectBinding<string> textBinding = Binding.Property<string>(propertyName);
        text.TextBinding.BindDataContext(textBinding, DualBindingMode.OneWay);
        return text;
    }

    public static Control CreateLink(string textPropertyName, string commandPropertyName, bool wrap, string? toolTipPropertyName)
    {
        IndirectBinding<ICommand> commandBinding = Binding.Property<ICommand>(commandPropertyName);
        IndirectBinding<string> textBinding = Binding.Property<string>(textPropertyName);

        var link = new LinkButton
        {
            Style = "TreeColumnStyleLink",
        };
        link.TextBinding.BindDataContext(textBinding, DualBindingMode.OneWay);
        link.BindDataContext(lb => lb.Command, commandBinding, DualBindingMode.OneWay);

        // The link panel and the plain label are bound to opposite tests of the command. When the
        // command can execute, the link shows; when it cannot, or is null, the plain text shows
        // instead.
        var visibilityBinding = commandBinding.Convert(command => command?.CanExecute(null));
        ClickableTreeColumnPanel clickPanel = new()
        {
            Content = link
        };
        clickPanel.BindDataContext(cp => cp.Visible, visibilityBinding, DualBindingMode.OneWay);

        var inverseVisibilityBinding = commandBinding.Convert(command => command == null || !command.CanExecute(null));
        Label text = CreateText(textPropertyName, wrap);
        text.BindDataContext(l => l.Visible, inverseVisibilityBinding, DualBindingMode.OneWay, false, false);

        return CreateTreeColumnLayout(clickPanel, text)
            .AddToolTipBinding(toolTipPropertyName);
    }

    public static Control CreateTreeColumnLayout(params Control[] controls)
    {
        var layout = new StackLayout
        {
            Style = "TreeColumnStyleLayout"
        };

        for (var i = 0; i < controls.Length - 1; ++i)
        {
            layout.Items.Add(controls[i]);
        }

        // The last control takes the remaining width; an empty control list makes controls[^1]
        // throw.
        layout.Items.Add(new StackLayoutItem(controls[^1], true));

        return layout;
    }

    public static Control AddToolTipBinding(this Control layout, string? toolTipPropertyName)
    {
        // A null or empty name leaves the control unchanged, and the same control is returned so
        // that calls can be chained.
        if (!string.IsNullOrEmpty(toolTipPropertyName))
        {
            IndirectBinding<string> toolTipBinding = Binding.Property<string>(toolTipPropertyName);
            layout.BindDataContext(l => l.ToolTip, toolTipBinding, DualBindingMode.OneWay);
        }

        return layout;
    }
}
