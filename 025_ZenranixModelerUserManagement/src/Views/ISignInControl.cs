/*
 * Contract for a sign-in control initialized on a screen, announcing closing.
 */
using Eto.Forms;
using System;

namespace Zenranix.Modeler.UserManagement.Views
{
	public interface ISignInControl
	{
		event Action Close;

		void Initialize(Screen screen);
	}
}
