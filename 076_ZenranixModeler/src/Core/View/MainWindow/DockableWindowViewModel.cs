/*
 * Base for dockable window view models. It holds the icon, title, active flag and selected flag,
 * and reports their changes through SetField. It stamps the time of every activation change and
 * raises Activated when a window becomes active. On macOS, selection follows activation. Disposing
 * the view model also disposes its content when that content is disposable.
 */
using System;
using System.Runtime.InteropServices;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Core.View.MainWindow
{
    public abstract class DockableWindowViewModel : ViewModel, IDockableWindowViewModel
    {
        public event Action<IDockableWindowViewModel> Activated;

        private Image icon;
        private bool isActive;
        private bool isSelected;
        private LocalizableString title;

        public Image Icon
        {
            [UsedImplicitly]
            get => icon;
            set => SetField(ref icon, value);
        }

        public bool IsActive
        {
            get => isActive;
            set
            {
                // SetField returns true only on a real change, so the timestamp, the macOS
                // selection and Activated fire only then; assigning the same value again does
                // nothing.
                if (SetField(ref isActive, value))
                {
                    ActivationTimestamp = DateTime.Now.Ticks;

                    if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                    {
                        IsSelected = value;
                    }
                    if (isActive)
                    {
                        Activated?.Invoke(this);
                    }
                }
            }
        }

        /// <summary>
        /// Local-time ticks of the last activation change, deactivation included; a larger value
        /// means a more recent change.
        /// </summary>
        public long ActivationTimestamp { get; private set; }

        public bool IsSelected
        {
            get => isSelected;
            set => SetField(ref isSelected, value);
        }

        public virtual LocalizableString Title
        {
            get => title;
            set => SetField(ref title, value);
        }

        public IDockableWindowContent Content { get; set; }

        protected override void Dispose(bool disposing)
        {
            if (Content is IDisposable disposable)
            {
                disposable.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
