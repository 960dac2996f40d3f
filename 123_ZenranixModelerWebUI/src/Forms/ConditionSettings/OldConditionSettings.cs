/*
 * Stored condition settings, model class "ConditionSettings". They hold an attribute reference, a
 * list of conditions, module role IDs and an IgnoreSecurity flag. Both lists start empty, and
 * their setters are private, so callers change the contents rather than replacing the lists.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.ConditionSettings
{
    [ModelClass("Forms", "ConditionSettings")]
    public class OldConditionSettings : DocumentObject<IDocumentObject>, IConditionsContainer
    {
        public OldConditionSettings(IDocumentObject container) : base(container)
        {
            Conditions = new List<Condition>();
            DbModuleRoleIds = new List<ModuleRoleIdentifier>();
        }

        #region Modeler properties

        [ModelProperty("Attribute", RetentionType.AlwaysStore)]
        public AttributeIdentifier AttributeId { get; set; }

        [ModelProperty("Conditions", RetentionType.StoreInDatabase)]
        public IList<Condition> Conditions { get; private set; }

        [ModelProperty("ModuleRoles", RetentionType.AlwaysStore)]
        public IList<ModuleRoleIdentifier> DbModuleRoleIds { get; private set; }

        [ModelProperty("IgnoreSecurity", RetentionType.StoreInDatabase)]
        public bool IgnoreSecurity { get; set; }

        #endregion

        public Identifier<IEnumeration> EnumId
        {
            get
            {
                // The attribute is resolved relative to this object. The as cast yields null when
                // the attribute's type is not an EnumerationAttributeType.
                EnumerationAttributeType t = AttributeId.ApplyResolve(this).Apply(a => a.Type) as EnumerationAttributeType;
                return t.Apply(t1 => t1.EnumerationId);
            }
        }
    }
}
