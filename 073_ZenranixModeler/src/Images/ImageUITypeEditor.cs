/*
 * Lets a property grid edit an image identifier through a modal image selector started from the
 * object being edited.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Images
{
    public class ImageUITypeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var imageId = (ImageIdentifier)value;

            var result = CommonSelectors.SelectImage(context.ExtractDocumentObject<IDocumentObject>(), imageId);

            // When the selector returns no value, the identifier that came in is returned
            // unchanged.
            if (result.HasValue)
            {
                imageId = result.Value;
            }

            return imageId;
        }
    }
}
