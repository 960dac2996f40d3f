/*
 * Contract applying an operation to a domain model at a drop location while reporting progress.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    public interface IDomainModelOperation
    {
        void Apply(IDomainModel domainModel, Location dropLocation, IProgressInfo info);
    }
}
