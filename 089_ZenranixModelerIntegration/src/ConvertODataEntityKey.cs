/*
 * Turns stored OData entities that still hold a list of old key names into entities with a
 * structured key. Convert walks every ODataEntity in the project and, for each one with a
 * non-empty OldKeyNames list, creates an ODataKey, fills it with the parts that CreateKeyParts
 * yields lazily, assigns it to the entity and then calls FixIDs on that entity.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Integration
{
    public class ConvertODataEntityKey : OneTimeConversionBase
    {
        public override string Name => "ConvertODataEntityKey";

        public override void Convert(IProject project)
        {
            foreach (ODataEntity entity in project.GetAllStorageObjects<ODataEntity>())
            {
                var oldKeyNames = entity.OldKeyNames;
                // A null list and an empty list both skip the entity, because the null-conditional
                // call yields null and null is not equal to true.
                if (oldKeyNames?.Any() == true)
                {
                    var key = new ODataKey(entity);
                    var keyParts = CreateKeyParts(entity, key);
                    key.Parts.AddRange(keyParts);
                    entity.Key = key;
                    FixIDs(entity);
                }
            }
        }

        private IEnumerable<ODataKeyPart> CreateKeyParts(ODataEntity oDataEntity, ODataKey container)
        {
            foreach (string keyName in oDataEntity.OldKeyNames)
            {
                var attr = oDataEntity.Attributes.FirstOrDefault(a => a.Name.EqualsIgnoreCase(keyName));
                var result = new ODataKeyPart(container) { Name = keyName, EntityKeyPartName = keyName };
                // The part copies the type of the OData attribute whose name matches the key name
                // ignoring case, with the new part as its owner. If no attribute matches, or the
                // match has no domain attribute, the part falls back to a long type. For example,
                // old key "Code" with an attribute "code" of string type gives a string-typed
                // part.
                result.Type = attr?.Attribute != null ? attr.Attribute.Type.MakeCopy(result) : new Zenranix.Modeler.DomainModels.LongAttributeType(null);
                yield return result;
            }
        }
    }
}
