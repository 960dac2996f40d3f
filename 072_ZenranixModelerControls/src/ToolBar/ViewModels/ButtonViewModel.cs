/*
 * Holds what a toolbar button binds to, with Enabled derived from the command: the flag must be
 * on, and the command must be present and able to run with the current parameter. Enabled is
 * computed on each read, so Command and CommandParameter raise an Enabled notification when they
 * change. Each Enabled notification raised through OnPropertyChanged also raises Icon, since the
 * icon dims when disabled.
 */
using System;
using System.Windows.Input;
using Eto.Drawing;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Controls.ToolBar.ViewModels
{
    public class ButtonViewModel : ToolBarItemViewModel
    {
        /// <summary>
        /// Resolved once, when the type is first used.
        /// </summary>
        private static readonly IImageEditor imageEditor = ServiceLocator.ObsoleteResolve<IImageEditor>();
        
        private ICommand command;
        private object commandParameter;
        private LocalizableString? toolTip;
        private Image icon;

        public ICommand Command
        {
            get => command;
            set
            {
                if (SetField(ref command, value))
                    OnPropertyChanged(nameof(Enabled));
            }
        }

        public object CommandParameter
        {
            get => commandParameter;
            set
            {
                if (SetField(ref commandParameter, value)) 
                    OnPropertyChanged(nameof(Enabled));
            }
        }

        protected LocalizableString label;
        public virtual LocalizableString Label { get => label;
            set => SetField(ref label, value);
        }

        public LocalizableString? ToolTip
        {
            get => toolTip;
            // Empty tooltips are stored as null.
            set => SetField(ref toolTip, value?.IsEmpty == true ? null : value);
        }

        public Image Icon
        {
            get
            {
                // icon is already semi-transparent on macOS
                if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX))
                    return icon;
                // Outside macOS a disabled button returns the image editor's semi-transparent
                // version, which is requested again on every read.
                return Enabled ? icon : imageEditor.MakeSemiTransparent(icon);
            }
            set => SetField(ref icon, value);
        }
        
        /// <summary>
        /// A null command gives null from ?., which is not true, so Enabled is false.
        /// </summary>
        public override bool Enabled { get => base.Enabled && Command?.CanExecute(CommandParameter) == true;
            set => base.Enabled = value;
        }

        public ButtonViewModel(Image icon, LocalizableString? label, LocalizableString? toolTip) : this(null, icon, label, toolTip)
        {
        }

        public ButtonViewModel(ICommand command, Image icon, LocalizableString? label, LocalizableString? toolTip)
        {
            Command = command;
            Icon = icon;
            // Writes the field directly, skipping the virtual Label setter, so a subclass's label
            // reshaping never runs here; a null label becomes empty.
            this.label = label ?? LocalizableString.Empty;
            ToolTip = toolTip;
        }

        protected override void OnPropertyChanged(string propertyName = "")
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(Enabled))
            {
                // Re-entering with Icon stops after one step, since only Enabled triggers this.
                OnPropertyChanged(nameof(Icon));
            }
        }
    }
}
