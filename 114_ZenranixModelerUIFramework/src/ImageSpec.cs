/*
 * Shows a fixed image at a fixed width and height as a non-resizable form element that has no
 * groups.
 */
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.UIFramework
{
    public class ImageSpec : FluentFormElement<ImageSpec>
    {
        private readonly Image image;
        private readonly int width;
        private readonly int height;

        public ImageSpec(Image image, int width, int height)
        {
            this.image = image;
            this.width = width;
            this.height = height;
        }

        internal override bool IsResizable => false;

        public override IEnumerable<IGroup> Groups => Enumerable.Empty<IGroup>();

        internal override Control CreateControl(IUIFrameworkControlInner propertiesControl)
        {
            return new ImageView
            {
                Image = image,
                Width = width,
                Height = height
            };
        }

        internal override void UpdateControl(IUIFrameworkControlInner propertiesControl, Control control, FormElement oldElement)
        {
            var imageViewControl = (ImageView)control;
            imageViewControl.Image = image;
            imageViewControl.Width = width;
            imageViewControl.Height = height;
        }

        internal override bool IsEquivalentTo(FormElement that)
        {
            // Any two ImageSpecs count as equivalent whatever their image or size. Differences are
            // left to UpdateControl, which rewrites the image, width and height on the existing
            // view.
            return that is ImageSpec;
        }
    }
}
