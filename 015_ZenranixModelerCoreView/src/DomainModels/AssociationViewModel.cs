/*
 * Grid row for one association. Name may drift from the association's own name, and
 * ManuallyRenamed shields the row from automatic renaming.
 */
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    class AssociationViewModel
    {
        public AssociationViewModel(IAssociation association)
        {
            Name = association.Name;
            OriginalAssociation = association;
            ManuallyRenamed = false;
        }
    
        public string Name { get; set; }
    
        public IAssociation OriginalAssociation { get; }
    
        public bool ManuallyRenamed { get; set; }
    }
}
