/*
 * Grid row for one attribute of an external schema, with its name, type label and platform support
 * copied once in the constructor. Unsupported attributes become read-only rows whose tooltip names
 * the original type and the modeler display version.
 */
using System.Windows.Forms;
using Eto.Drawing;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Attribute = Zenranix.Modeler.Integration.DataContract.Schema.Attribute;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    public class AttributeViewModel : BaseGridItem
    {
        private readonly IModelerVersionProvider modelerVersionProvider;

        public AttributeViewModel(Zenranix.Modeler.Integration.DataContract.Schema.IAttribute attribute, IModelerVersionProvider modelerVersionProvider)
        {
            this.modelerVersionProvider = modelerVersionProvider;
            Name = attribute.Name;
            IsSupported = attribute.PlatformSupport.IsSupported;
            // When unsupported, ZenranixType is never read and the type column shows
            // "Unsupported".
            Type = IsSupported ? attribute.ZenranixType.DataTypeKind.ToString() : "Unsupported";
            
            RemoteAttributeType = attribute.OriginalType;
        }
        
        public bool IsSelected { get; set; }
        public string Name { get; }
        public string Type { get; }
        private string RemoteAttributeType { get; }
        public bool IsSupported { get; }
        public override bool IsReadOnly => !IsSupported;

        public override string ToolTipText
        {
            get
            {
                // Supported, editable rows show no tooltip.
                if (!IsReadOnly)
                {
                    return null;
                }

                return $"{Name} is of type {RemoteAttributeType}, which is not supported in Zenranix {modelerVersionProvider.GetDisplayVersion()}";
            }
        }
    }
}
