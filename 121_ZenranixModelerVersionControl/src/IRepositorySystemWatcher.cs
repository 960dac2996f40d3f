/*
 * Raises RepositoryChanged to subscribers, with no event data beyond EventArgs.
 */
using System;

namespace Zenranix.Modeler.VersionControl;

public interface IRepositorySystemWatcher
{
    event EventHandler RepositoryChanged;
}
