/*
 * Auto sign-in settings: an enabled flag and a user name, plus a method that takes the project
 * security settings.
 */
using Zenranix.Modeler.Projects.Security;

namespace Zenranix.Modeler.WebUI.PhoneGap
{
	public interface IAutoSignInSettings
	{
		bool Enabled { get; set; }
		string UserName { get; set; }

		void Fix(IProjectSecurity security);
	}
}
