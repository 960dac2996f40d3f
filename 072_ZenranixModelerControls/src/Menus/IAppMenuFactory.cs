using Eto.Forms;

namespace Zenranix.Modeler.Controls.Menus
{
    /// <summary>
    /// This interface exists so to work around our Catel-CrossPlatformDesktop migration issue.
    ///
    /// It allows us to load the new app menu controls only when Catel has finished initializing.
    /// </summary>
    public interface IAppMenuFactory
    {
        /// <summary>
        /// showSignIn says whether the menu bar that is built includes sign-in.
        /// </summary>
        MenuBar Create(bool showSignIn);
    }
}
