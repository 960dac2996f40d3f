/*
 * One-time project conversion over all associations. It copies the parent's RemoteSourceDocumentId
 * onto an association when the parent has one, and calls FixIDs on every association whether or
 * not anything was copied.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    public class ConvertAssociationRemoteEntitySourceDocument : OneTimeConversionBase
    {
        public override string Name => "ConvertAssociationRemoteEntitySourceDocument";
        
        public override void Convert(IProject project)
        {
            foreach (var association in ((IStorageObject) project).GetAllStorageObjects<AbstractAssociation>()) 
            {
                if (association.Parent.RemoteSourceDocumentId != null)
                {
                    association.RemoteSourceDocumentId = association.Parent.RemoteSourceDocumentId;
                }
                FixIDs(association);
            }
        }
    }
}
