/*
 * Contract for a composite mapping node that is both a mapping element and a container of child
 * elements. It binds the node to an entity and optionally to an association, each given by
 * identifier and by object. It offers the associations, attributes, arguments and object handling
 * options that may be chosen for the node, and gives its children as one list and also split by
 * element kind. Initialize takes an entity, and SetDefaultObjectHandlings applies the default
 * handling settings.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [ModelInterface("Mappings", "ObjectMappingElement")]
    public interface IObjectMappingElement : IMappingElement, IMappingElementContainer
    {
        string TypeName { get; }
        EntityIdentifier EntityId { get; set; }
        IEntity Entity { get; set; }
        AssociationIdentifier AssociationId { get; set; }
        IAssociation Association { get; set; }

        /// <summary>
        /// These CanSet flags tell callers whether an association, a parameter, object handling and
        /// attribute mapping may be set on this node.
        /// </summary>
        bool CanSetAssociation { get; }

        bool CanSetParameter { get; }

        bool CanSetObjectHandling { get; }

        bool CanSetAttributeMapping { get; }

        /// <summary>
        /// The GetAllowed methods return the choices permitted for this node, and callers pick the
        /// Association, ObjectHandling and related values from them.
        /// </summary>
        IList<IAssociation> GetAllowedAssociations();
        IList<IAttr> GetAllowedAttributes();
        IList<IMappingArgumentItem> GetAllowedArguments();
        IEnumerable<ObjectHandlingEnum> GetAllowedObjectHandlingEnums();
        IEnumerable<ObjectHandlingBackupEnum> GetAllowedObjectHandlingBackupEnums();
        bool IsDefaultType { get; set; }
        IMappingMicroflowCall MappingMicroflowCall { get; set; }
        ObjectHandlingEnum ObjectHandling { get; set; }
        ObjectHandlingBackupEnum ObjectHandlingBackup { get; set; }
        bool ObjectHandlingBackupAllowOverride { get; set; }
        bool IsRoot { get; }

        new IList<IMappingElement> Children { get; }
        /// <summary>
        /// ObjectChildren and ValueChildren are typed lists beside the general Children list.
        /// </summary>
        IList<IObjectMappingElement> ObjectChildren { get; }
        IList<IValueMappingElement> ValueChildren { get; }

        void Initialize(IEntity entity);

        void SetDefaultObjectHandlings();

        IObjectMappingElement ParameterMappingElement { get; } // will return null if the IDocumentObject does not have a Parameter. Should never return itself

    }
}
