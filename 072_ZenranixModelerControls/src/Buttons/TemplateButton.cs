/*
 * A panel that acts as a button. It shows the caller's content beside an icon whose image and
 * visibility follow the view model's Icon and IconVisible one way. The view model's Action runs on
 * a primary mouse click or on the Space key, and a null Action is skipped. A click counts only
 * when the primary button is pressed and released on the same sender.
 */
using System;
using Eto;
using Eto.Forms;
using Zenranix.Modeler.Controls.Containers;
using Zenranix.Common;

namespace Zenranix.Modeler.Controls.Buttons;

[Handler(typeof(ITemplateButtonHandler))]
public class TemplateButton : Panel
{
    private readonly TemplateButtonViewModel viewModel;
    private object mouseDownSender;

    private ITemplateButtonHandler Handler => (ITemplateButtonHandler)base.Handler;

    [PublicAPI]
    public interface ITemplateButtonHandler : Panel.IHandler
    {
        void HandleSpaceKey(Action action);
    }

    public TemplateButton(TemplateButtonViewModel viewModel, Control content)
    {
        this.viewModel = viewModel;
        DataContext = viewModel;

        Style = "TemplateButtonStyle";
        var iconView = new ImageView { Style = "DefaultIconSizeStyle" };
        iconView.BindDataContext(i => i.Image, (TemplateButtonViewModel vm) => vm.Icon, DualBindingMode.OneWay);
        iconView.BindDataContext(i => i.Visible, (TemplateButtonViewModel vm) => vm.IconVisible, DualBindingMode.OneWay);
        Content = new BorderPanel(new StackLayout
        {
            Style = "TemplateButtonStyle",
            Items =
            {
                new StackLayoutItem(content, true),
                new StackLayoutItem(iconView)
            }
        });

        MouseDown += (sender, args) =>
        {
            if (args.Buttons != MouseButtons.Primary)
            {
                return;
            }
            
            Focus();
            // Saved so MouseUp runs the action only when the release comes from the same sender as
            // the press; MouseUp clears it after every primary release.
            mouseDownSender = sender;
        };
        
        MouseUp += (sender, args) =>
        {
            if (args.Buttons != MouseButtons.Primary)
            {
                return;
            }
            
            if (sender == mouseDownSender)
            {
                viewModel.Action?.Invoke();
            }

            mouseDownSender = null;
        };
        
        // Space runs the action directly and is marked handled so it goes no further.
        KeyDown += (_, args) =>
        {
            if (args.Key != Keys.Space)
            {
                return;
            }
            
            viewModel.Action?.Invoke();
            args.Handled = true;
        };

        // The handler receives the Action value as it is now, so if viewModel.Action is replaced
        // later, the handler still holds the old delegate.
        Handler.HandleSpaceKey(viewModel.Action);
    }
}
