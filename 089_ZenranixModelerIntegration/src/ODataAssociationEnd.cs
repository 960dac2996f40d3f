/*
 * One side of an association set: its role, entity type name and set, multiplicity, whether the
 * AssociationSet lists it, and the member it came from.
 */
#nullable disable

namespace Zenranix.Modeler.Integration
{
    public class ODataAssociationEnd
    {
        public ODataAssociationSet Container { get; set; }
        public string Role { get; set; }   
        public string EntityName { get; set; }
        public string EntitySet { get; set; }
        public EndMultiplicity Multiplicity { get; set; }
        public bool IsExposed { get; set; }
        public IDataAssociation DataAssociation { get; set; }
    }
}
