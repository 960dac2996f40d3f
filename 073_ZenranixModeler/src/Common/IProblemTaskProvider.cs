using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Utility;
#nullable enable

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Provides additional tasks for customization of studio headings for known codes and conditions.
    /// </summary>
    /// <see cref="ITaskRegistry.RegisterCategory"/>
    /// <see cref="RegisterAllAttribute"/>
    [RegisterAll]
    public interface IProblemTaskProvider
    {
        /// <summary>
        /// Registers extra tasks for one problem. Several providers may add to the same registry.
        /// </summary>
        void RegisterTasks(ITaskRegistry registry, IProblemInfo problem);
    }
}
