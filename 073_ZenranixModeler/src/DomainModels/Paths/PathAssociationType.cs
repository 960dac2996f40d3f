/*
 * Association kinds used to constrain a path. RefOrRefSet covers both the Ref and RefSet cases,
 * and Arbitrary is a separate fourth option.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using MoreLinq;

namespace Zenranix.Modeler.DomainModels.Paths
{
    public enum PathAssociationType
    {
        Ref,
        RefSet,
        RefOrRefSet,
        Arbitrary
    }
}
