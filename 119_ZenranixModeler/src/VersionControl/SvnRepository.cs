using System;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
	/// <summary>
	/// Two repositories are equal when their root URIs are equal; subclasses never equal this type.
	/// </summary>
	public class SvnRepository : IRemoteRepository
	{
		public SvnRepository(Uri repositoryRootUrl)
		{
			this.RemoteUri = repositoryRootUrl;
		}

		public Uri RemoteUri { get; }

		/// <summary>
		/// The root URL as text, as the Subversion connector appends branch and folder paths to it.
		/// </summary>
		public string RemoteUrl => RemoteUri.ToString();

		/// <summary>
		/// The version-control API holds no Subversion system (a Subversion app is an obsolete one
		/// there), so a Subversion repository names none.
		/// </summary>
		public IVersionControlSystem VersionControlSystem => null;

		private bool Equals(SvnRepository other)
		{
			if (other == null)
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			return Equals(other.RemoteUri, this.RemoteUri);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			// The exact type check keeps equality symmetric with derived types.
			if (obj.GetType() != typeof(SvnRepository))
			{
				return false;
			}

			return this.Equals((SvnRepository)obj);
		}

		/// <summary>
		/// Uses the same root URI as Equals, so equal repositories share a hash code.
		/// </summary>
		public override int GetHashCode() => this.RemoteUri.GetHashCode();
	}
}
