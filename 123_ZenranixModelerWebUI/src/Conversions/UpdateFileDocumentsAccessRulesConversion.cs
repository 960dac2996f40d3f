using System;
using System.Linq;
using MoreLinq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Conversions
{
    public class UpdateFileDocumentsAccessRulesConversion : OneTimeConversionBase
    {
        public override String Name
        {
            get { return "UpdateFileDocumentsAccessRulesConversion"; }
        }

        public override void Convert(IProject project)
        {
            // Each rule is handled on its own; returning from the lambda only skips the current
            // rule.
            project.GetAllStorageObjects<AccessRule>().ForEach(
                accessRule =>
                {
                    IEntity container = accessRule.Container.GetEntity();
                    // For file document specializations the contents member is assumed to exist,
                    // and First throws if it is missing.
                    if (container.IsSpecializationOf(SystemModule.FileDocumentId.Resolve(container)))
                    {
                        MemberAccess contentsMember = accessRule.MemberAccesses.First(member => member.MemberId == SystemModule.FileDocumentContentsId);
                        if (contentsMember.AccessRights == MemberAccessRights.ReadWrite)
                        {
                            // The access rule is already good: there's no need to migrate it
                            return;
                        }

                        MemberAccess nameMemer = accessRule.MemberAccesses.First(member => member.MemberId == SystemModule.FileDocumentNameId);
                        if (nameMemer.AccessRights == MemberAccessRights.None)
                        {
                            // The name member has no access rights: there is nothing to copy
                            return;
                        }

                        // Combine the authorization rights on the name member to the contents member, as the System demo module does
                        contentsMember.AccessRights = nameMemer.AccessRights;
                    }
                    else if (container.IsRemoteFileEntity)
                    {
                        IAttr contentsMember = container.Attributes.First(attr => attr.Type is BinaryAttributeType);

                        MemberAccess memberAccess = accessRule.MemberAccesses.First(member => member.MemberId == contentsMember.Identifier);

                        // Remote files get the limited read-only authorization
                        memberAccess.AccessRights = MemberAccessRights.ReadOnly;
                    }
                });
        }
    }
}
