using System;
using Eto.Forms;
using Scrollable = Eto.Forms.Scrollable;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// Scrollable whose height cap applies only before it is placed, or inside an auto-sizing
    /// dialog.
    /// </summary>
    [Eto.Handler(typeof(IHandler))]
    public class MaxHeightScrollable : Scrollable
    {
        new IHandler Handler => (IHandler)base.Handler;

        /// <summary>
        /// When this returns false, size changes leave the height cap as it is.
        /// </summary>
        public Func<bool> IsScrollingEnabledFunc { get; set; }

        /// <inheritdoc />
        public new double MaximumHeight
        {
            get => Handler.MaximumHeight;
            set
            {
                // Hack:
                // We currently have no other way to know whether the scrollable will be hosted inside of a dialog and thus automatically resized.
                // Therefore we have two checks. One that checks for when we haven't added the scrollable to container yet,
                // and the second one which checks whether the parent window is a dialog and if so, we check AutoSize to figure out whether the dialog can be resized or not.
                if (ParentWindow == null || ParentWindow is Dialog dialog && dialog.AutoSize)
                {
                    Handler.MaximumHeight = value;
                }
                else
                {
                    // Outside an auto-sizing dialog the cap is lifted so the window decides the
                    // height.
                    Handler.MaximumHeight = double.PositiveInfinity;
                }
            }
        }

        public MaxHeightScrollable()
        {
            Load += OnScrollableLoaded;
            UnLoad += OnScrollableUnLoaded;
        }

        /// <summary>
        /// SizeChanged is hooked only while loaded, to lift the cap once the parent window is
        /// known.
        /// </summary>
        static void OnScrollableLoaded(object sender, EventArgs e)
        {
            var scrollable = (MaxHeightScrollable)sender;
            scrollable.SizeChanged += OnScrollableSizeChanged;
        }

        /// <summary>
        /// Unhooks every handler; a control loaded again after this no longer reacts to size
        /// changes.
        /// </summary>
        static void OnScrollableUnLoaded(object sender, EventArgs e)
        {
            var scrollable = (MaxHeightScrollable)sender;
            scrollable.SizeChanged -= OnScrollableSizeChanged;
            scrollable.Load -= OnScrollableLoaded;
            scrollable.UnLoad -= OnScrollableUnLoaded;
        }

        static void OnScrollableSizeChanged(object sender, EventArgs e)
        {
            var scrollable = (MaxHeightScrollable)sender;

            if (scrollable.IsScrollingEnabledFunc != null && !scrollable.IsScrollingEnabledFunc.Invoke())
            {
                return;
            }

            // Same check as in the MaximumHeight setter
            if (!(scrollable.ParentWindow is Dialog) || (scrollable.ParentWindow is Dialog dialog && !dialog.AutoSize))
            {
                scrollable.Handler.MaximumHeight = double.PositiveInfinity;
            }
        }

        public new interface IHandler :
                Scrollable.IHandler
        {
            new double MaximumHeight { get; set; }
        }
    }
}
