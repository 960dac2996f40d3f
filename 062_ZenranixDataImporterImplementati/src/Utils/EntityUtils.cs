/*
 * Entity and naming helpers for the importer. Attribute type proxy names become display labels,
 * and names that collide with reserved keywords get an underscore prefix. New names for generated
 * entities and enumerations are made unique within the current module by probing ModelUtils
 * lookups with a growing numeric suffix. GetEntity finds an entity by name in the template's own
 * module.
 */
using Zenranix.DataImporter.Implementations.Constants;
using Zenranix.StudioPro.ExtensionsAPI.Model.Enumerations;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;
using System;
using System.Linq;

namespace Zenranix.DataImporter.Implementations.Utils
{
    public static class EntityUtils
    {
        /// <summary>
        /// Matches the full runtime type name of an attribute type proxy. Any other string,
        /// including an unknown type, is returned unchanged as its own label.
        /// </summary>
        public static string GetAttributeDataType(string type)
        {
            switch (type)
            {
                case "Zenranix.Modeler.ExtensionLoader.ModelProxies.DomainModels.BinaryAttributeTypeProxy":
                    return "Binary";
                case "Zenranix.Modeler.ExtensionLoader.ModelProxies.DomainModels.BooleanAttributeTypeProxy":
                    return "Boolean";
                case "Zenranix.Modeler.ExtensionLoader.ModelProxies.DomainModels.DateTimeAttributeTypeProxy":
                    return "Date and time";
                case "Zenranix.Modeler.ExtensionLoader.ModelProxies.DomainModels.DecimalAttributeTypeProxy":
                    return "Decimal";
                case "Zenranix.Modeler.ExtensionLoader.ModelProxies.DomainModels.EnumerationAttributeTypeProxy":
                    return "Enumeration";
                case "Zenranix.Modeler.ExtensionLoader.ModelProxies.DomainModels.HashedStringAttributeTypeProxy":
                    return "Hashed String";
                case "Zenranix.Modeler.ExtensionLoader.ModelProxies.DomainModels.IntegerAttributeTypeProxy":
                    return "Integer";
                case "Zenranix.Modeler.ExtensionLoader.ModelProxies.DomainModels.LongAttributeTypeProxy":
                    return "Long";
                case "Zenranix.Modeler.ExtensionLoader.ModelProxies.DomainModels.StringAttributeTypeProxy":
                    return "String";
                default:
                    return type;

            }
        }

        /// <summary>
        /// The name is lowercased before the lookup, so matching ignores case as long as the
        /// constant holds lowercase entries. A match turns Name into _Name, while null, blank or
        /// unreserved names are returned as given.
        /// </summary>
        public static string PrefixReservedKeyword(string aName)
        {
            if (!string.IsNullOrWhiteSpace(aName) && MxConstants.RESERVED_KEYWORDS.Contains(aName.ToLower()))
            {
                return "_" + aName;
            }

            return aName;
        }


        /// <summary>
        /// Loops until no enumeration and no entity in the current module has the candidate name.
        /// If Customer and Customer_2 are both taken, it tries Customer, Customer_2 and Customer_3,
        /// and returns Customer_3. The numeric suffix starts at 2.
        /// </summary>
        public static string CheckDuplicateAndResolveSharedDocName(string proposedName)
        {
            int counter = 1;
            string newName = proposedName;

            while (true)
            {
                // Reads the model and module from the ExtensionState singleton, so EditDocument must have
                // set them first.
                IEnumeration enumeration = ModelUtils.GetDocumentOfType<IEnumeration>(ExtensionState.GetInstance.Model, ExtensionState.GetInstance.Module, newName);
                IEntity entity = ModelUtils.GetDocumentOfType<IEntity>(ExtensionState.GetInstance.Model, ExtensionState.GetInstance.Module, newName);

                if (enumeration == null && entity == null)
                {
                    break; 
                }

               
                counter++;
                newName = $"{proposedName}_{counter}";
            }

            return newName;
        }

        public static IEntity GetEntity(string entityName, ITemplate template)
        {
            // Searches only the domain model of the module that contains the template. Names are
            // compared ignoring case, the first match wins, and null means nothing matched.
            var entityList = ModelUtils.FindModuleForDocument(template).DomainModel.GetEntities();
            IEntity entity = null;
            foreach (IEntity currentEntity in entityList)
            {
                if (string.Equals(entityName, currentEntity.Name, StringComparison.OrdinalIgnoreCase))
                {
                    entity = currentEntity;
                    break;
                }
            }

            return entity;
        }
    }
}
