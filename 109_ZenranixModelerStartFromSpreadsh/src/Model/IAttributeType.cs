using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.Modeler.StartFromSpreadsheet.Model
{
    public interface IAttributeType
    {
        /// <summary>
        /// Fully qualified, since this interface's own name would otherwise hide Zenranix's
        /// IAttributeType.
        /// </summary>
        Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels.IAttributeType ToZenranixType(IModel model, IModule module, UniqueNamesFinder uniqueNamesFinder);
    }
}
