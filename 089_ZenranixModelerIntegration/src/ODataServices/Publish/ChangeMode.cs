/*
 * Base for the ways an entity set handles changes. Check does nothing by default, and subclasses
 * override it to validate themselves for an insert, update or delete capability.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using System.ComponentModel;

namespace Zenranix.Modeler.Integration.ODataServices.Publish;

[ModelClass("ODataPublish", "ChangeMode", IndependentProperties = true, SdkName = "ODataPublish$ChangeMode")]
public abstract class ChangeMode : DocumentObject<EntitySet>
{
    internal virtual void Check(IProblems problems, ChangeMode.Capability capability)
    {
    }

    protected ChangeMode(EntitySet container)
      : base(container)
    {
    }

    internal enum Capability
    {
        [Description("Insert")] Insert,
        [Description("Update")] Update,
        [Description("Delete")] Delete,
    }
}
