/*
 * Read mode whose check reports error CE6603 on itself when the entity set's entity is not
 * persistable.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration.ODataServices.Publish;

[ModelClass("ODataPublish", "ReadSource", SdkName = "ODataPublish$ReadSource", IndependentProperties = true)]
public sealed class ReadSource : ReadMode
{
    public override void Check(IProblems problems)
    {
        // A null Entity counts as persistable through "?? true", so no error is raised for it.
        if ((Container.EntityType.Entity?.Persistable ?? true) == false)
        {
            problems.AddError(ProblemDescriptions.CE6603__CANNOT_READ_FROM_SOURCE).At(this);
        }    
    }

    public ReadSource(EntitySet container) : base(container)
    {
    }
}
