/*
 * Describes how an app is to be opened. It is either a local project file path, or a checkout of a
 * branch of a Team Server project's remote repository into a given directory. Callers match on the
 * nested subtype to tell which data it holds.
 */
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.ProjectHandling.Openers
{
	public abstract class OpenAppData
	{
		public class Local : OpenAppData
		{
			public Local(string localProjectFilePath)
			{
				this.LocalProjectFilePath = localProjectFilePath;
			}

			public string LocalProjectFilePath { get; }
		}

		public class Checkout : OpenAppData
		{
			/// <summary>
			/// All four values are fixed at construction and not checked for null.
			/// </summary>
			public Checkout(ISprintrProject sprintrProject, IRemoteRepository repository, IRevLine branch, string checkoutDirectory)
			{
				this.SprintrProject = sprintrProject;
				this.Repository = repository;
				this.Branch = branch;
				this.CheckoutDirectory = checkoutDirectory;
			}

			public ISprintrProject SprintrProject { get; }

			public IRemoteRepository Repository { get; }

			public IRevLine Branch { get; }

			public string CheckoutDirectory { get; }
		}
	}
}
