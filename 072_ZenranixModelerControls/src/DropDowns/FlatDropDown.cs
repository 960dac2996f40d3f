/*
 * A DropDown whose background, mouse-over and mouse-down colours and arrow direction are held only
 * by its platform handler, with each property reading and writing straight through to it.
 */
using Eto.Drawing;
using Eto;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.DropDowns
{
    [Handler(typeof(FlatDropDown.IFlatDropDownHandler))]
    public class FlatDropDown : DropDown
    {
        /// <summary>
        /// Extra state that a platform handler must provide on top of the standard DropDown
        /// handler.
        /// </summary>
        public interface IFlatDropDownHandler : DropDown.IHandler
        {
            Color MouseOverBackgroundColor { get; set; }
            Color MouseDownBackgroundColor { get; set; }
            bool ArrowUp { get; set; }
        }
        
        private IFlatDropDownHandler Handler => (IFlatDropDownHandler)base.Handler;

        /// <summary>
        /// Hides the inherited BackgroundColor with new, so calls through a FlatDropDown reference
        /// go to the handler's BackgroundColor.
        /// </summary>
        public new Color BackgroundColor
        {
            get => Handler.BackgroundColor;
            set => Handler.BackgroundColor = value;
        }

        public Color MouseOverBackgroundColor
        {
            get => Handler.MouseOverBackgroundColor;
            set => Handler.MouseOverBackgroundColor = value;
        }
                
        public Color MouseDownBackgroundColor
        {
            get => Handler.MouseDownBackgroundColor;
            set => Handler.MouseDownBackgroundColor = value;
        }

        /// <summary>
        /// The control keeps no copy; the value lives only in the handler.
        /// </summary>
        public bool ArrowUp
        {
            get => Handler.ArrowUp;
            set => Handler.ArrowUp = value;
        }
    }
}
