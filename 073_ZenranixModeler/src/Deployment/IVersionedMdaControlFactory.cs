using Zenranix.Modeler.VersionControl.Api;
namespace Zenranix.Modeler.Deployment
{
	using System;

	using Zenranix.Modeler.Core;
	using Zenranix.Modeler.VersionControl;

	/// <summary>
	/// Factory for <see cref="VersionedMdaControl"/>.
	/// </summary>
	public interface IVersionedMdaControlFactory
	{
		/// <summary>
		/// Creates the specified project.
		/// </summary>
		/// <param name="project">The project.</param>
		/// <param name="checkCommit">The check commit.</param>
		/// <returns>VersionedMdaControl.</returns>
		VersionedMdaControl Create(IProject project, Func<ICommitInfo, bool> checkCommit);
	}
}
