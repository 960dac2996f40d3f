/*
 * Maps modeler enumerations to HotChocolate enum types while a GraphQL schema is built, creating
 * each type at most once per enumeration identifier and registering it with the schema builder.
 * Names, descriptions and values come from the published enumeration with the matching identifier,
 * read when HotChocolate invokes the descriptor delegate.
 */
using HotChocolate.Types;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    internal class EnumHelper
    {
        private readonly Dictionary<EnumerationIdentifier, EnumType> enumTypes;
        private IList<PublishedEnumeration> _publishedEnumerations;
        private HotChocolate.ISchemaBuilder _builder;

        public EnumHelper(HotChocolate.ISchemaBuilder builder, IList<PublishedEnumeration> publishedEnumerations)
        {
            this._builder = builder;
            this._publishedEnumerations = publishedEnumerations;
            this.enumTypes = new Dictionary<EnumerationIdentifier, EnumType>();
        }

        public EnumType GetOrCreateEnumType(IEnumeration enumeration)
        {
            // Cached by identifier, so repeated calls for the same enumeration return the same
            // EnumType, and Create registers it only once.
            return this.enumTypes.GetOrCreate(enumeration.Identifier, Create);
        }

        private EnumType Create(EnumerationIdentifier enumerationId)
        {
            var enumType = new EnumType(c => DescribeEnumType(c, enumerationId));
            this._builder.AddType(enumType);
            return enumType;
        }

        private void DescribeEnumType(IEnumTypeDescriptor descriptor, EnumerationIdentifier enumerationId)
        {
            // First throws when the published list has no entry for the identifier, so every
            // enumeration passed in must be published; each published value becomes one enum value
            // under its exposed name.
            var enumeration = this._publishedEnumerations.First(p => p.EnumerationId == enumerationId);
            descriptor
                .Name(enumeration.ExposedName)
                .Description(enumeration.Description);

            foreach (var value in enumeration.Values)
            {
                descriptor
                    .Value(value.ExposedName)
                    .Description(value.Description);
            }
        }
    }
}
