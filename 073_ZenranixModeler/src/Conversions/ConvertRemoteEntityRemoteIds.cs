using System.Collections.Generic;
using System.Linq;

using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

using static Zenranix.Modeler.Utility.OptionUtil;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Conversions
{
    /// <summary>
    /// Replaces a stored entity set name equal to the marker text with no entity set name at all.
    /// </summary>
    public class ConvertRemoteEntityRemoteIds : OneTimeConversionBase
    {
        private const string UNKNOWN_ENTITY_SET_NAME = "<UNKNOWN ENTITY SET NAME>";

        public override string Name => "ConvertRemoteEntityRemoteIds";

        public override void Convert(IProject project)
        {
            foreach (var remoteEntitySource in project.GetAllStorageObjects<RemoteEntitySourceDocument>())
            {
                // BUG 222820
                // In 1.0.14 we mistakingly used 'UNKNOWN ENTITY SET NAME' as a string instead of None. 
                // Convert the result (*) to None (or, actually, convert the entie RemoteId data contract object to one that does not include and entity set id).
                // (*) Not only incorrect, but also incorrect when filtering since entity set name was expecting to get exact entity set names.
                var remoteIds = remoteEntitySource.ValidatedEntityIds
                                .Select(remoteId => remoteId.EntitySetName.Exists(name => name == UNKNOWN_ENTITY_SET_NAME) ? RemoteId.CreateWithTypeNameOnly(remoteId.EntityTypeName) : remoteId)
                                .ToList();

                // The ids were already copied into a list above, so clearing does not empty the
                // source of the mapping. Count and order stay the same.
                remoteEntitySource.ValidatedEntities.Clear();
                remoteEntitySource.ValidatedEntities.AddRange(remoteIds.Select(remoteId => remoteId.GetRemoteIdAsString()));

                FixIDs(remoteEntitySource);
            }
        }
    }
}
