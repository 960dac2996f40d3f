/*
 * Contract for creating a repository connection from its URI.
 */
using System;

namespace Zenranix.Modeler.VersionControl
{
    public interface IRevRepositoryFactory
    {
        IRevRepository Create(Uri repositoryUri);
    }
}
