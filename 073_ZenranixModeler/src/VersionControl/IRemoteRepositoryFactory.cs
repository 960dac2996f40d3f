/*
 * Creates an IRemoteRepository in one of two ways: from an ISprintrProject, or from a repository
 * URL together with the VersionControlSystem to use.
 */
using System.ComponentModel.DataAnnotations;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Sprintr;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
	public interface IRemoteRepositoryFactory
	{
		IRemoteRepository Create(ISprintrProject sprintrProject);
		IRemoteRepository Create(string repositoryUrl, VersionControlSystem versionControlSystem);
	}
}
