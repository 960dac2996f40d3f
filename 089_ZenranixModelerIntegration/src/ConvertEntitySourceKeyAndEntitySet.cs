/*
 * One-time conversion that fills EntitySet and Key on each ODataRemoteEntitySource from the schema
 * of its consumed OData service. A source is left unchanged when its service, its schema or the
 * matching schema entity is missing. CreateKey rebuilds the key part by part from the schema
 * entity.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
    public class ConvertEntitySourceKeyAndEntitySet : OneTimeConversionBase
    {
        public override string Name => "ConvertEntitySourceKeyAndEntitySet";

        public override void Convert(IProject project)
        {
            foreach (var source in project.GetAllStorageObjects<ODataRemoteEntitySource>())
            {
                // Matches the schema entity by the source's remote name; the null-conditional
                // chain yields null when the service or schema is absent.
                var schemaEntity = source.ConsumedODataService?.Schema?.Entities.FirstOrDefault(ent => ent.Name == source.GetRemoteName());
                if (schemaEntity != null)
                {
                    source.EntitySet = schemaEntity.EntitySet;
                    source.Key = CreateKey(schemaEntity);
                }
            }
        }

        private static ODataKey CreateKey(DataContract.Schema.IEntity schemaEntity)
        {
            var odataKey = new ODataKey(null);
            var entityKeyPartNames = new List<string>();
            foreach (var schemaKeyPart in schemaEntity.Key)
            {
                // Names already used are passed in, so duplicate key names in the schema get
                // distinct EntityKeyPartName values while Name keeps the raw schema name.
                var entityKeyPartName = NameProviderUtil.UniqueName(schemaKeyPart, entityKeyPartNames);
                entityKeyPartNames.Add(entityKeyPartName);
                var keyPart = new ODataKeyPart(odataKey)
                {
                    Name = schemaKeyPart,
                    EntityKeyPartName = entityKeyPartName
                };
                var schemaKeyPartAttribute = schemaEntity.Attributes.FirstOrDefault(x => x.Name == schemaKeyPart);
                var attributeType = schemaKeyPartAttribute?.ZenranixAttributeType.ToAttributeType();
                // Falls back to a long type when no attribute has the key part's name or the type
                // converts to null; for example, a key part Code with no Code attribute becomes
                // long.
                keyPart.Type = attributeType ?? new LongAttributeType(keyPart);
                odataKey.Parts.Add(keyPart);
            }
            return odataKey;
        }
    }
}
