/*
 * One-time conversion that moves each MicroflowActionInfo's old icon, an MxImage referenced by
 * OldIconId, into the action's light-theme icon bitmap.
 */
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Conversions
{
    public class MicroflowActionInfoIconConversion : OneTimeConversionBase
    {
        public override string Name
        {
            get
            {
                return "MicroflowActionInfoIconConversion";
            }
        }

        public override void Convert(IProject project)
        {
            foreach (var actionInfo in ((IStorageObject)project).GetAllStorageObjects<MicroflowActionInfo>())
            {
                // If the identifier resolves to nothing, the null-conditional yields null and the
                // action is left unchanged.
                byte[] iconData = IdentifierUtil.Resolve<MxImage>(actionInfo.OldIconId, project)?.ImageData;
                if (iconData != null)
                {
                    // The bytes are copied into a new array so the action does not share the
                    // MxImage's array.
                    byte[] imageData = new byte[iconData.Length];
                    iconData.CopyTo(imageData, 0);
                    actionInfo.JustDoSetBitmapData(imageData, CodeActionBitmapType.Icon, Theme.Light);
                }
            }
        }
    }
}
