/*
 * Grid row for one remote association offered for import. It reads every shown value from the
 * wrapped RemoteAssociationInfo and keeps only the check box state itself. An association that is
 * not enabled shows as a read-only row, with the info's message as its tooltip.
 */
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    public class SchemaAssociationViewModel : BaseGridItem
    {
        public SchemaAssociationViewModel(RemoteAssociationInfo info)
        {
            RemoteAssociationInfo = info;
        }
    
        public RemoteAssociationInfo RemoteAssociationInfo { get; }
    
        public string Name => RemoteAssociationInfo.Name;
    
        public string Multiplicity => RemoteAssociationInfo.Multiplicity;
    
        public string OtherEntityText => RemoteAssociationInfo.OtherEntityText;
    
        public bool WillAddEntity => RemoteAssociationInfo.WillAddEntity;
    
        public string Summary => RemoteAssociationInfo.Summary;
    
        public bool IsSelected { get; set; }
    
        public override bool IsReadOnly => !RemoteAssociationInfo.IsEnabled;
    
        public override string ToolTipText => RemoteAssociationInfo.Message;
    }
}
