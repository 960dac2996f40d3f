/*
 * Extends Eto's PasswordBox with a SecureString getter and SelectAll, both passed straight to a
 * platform handler; the Handler attribute tells Eto to resolve an IExtendedPasswordBoxHandler for
 * this control.
 */
using System.Security;
using Eto;
using Eto.Forms;
using Eto.Drawing;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// Password box with support for SecureString getter using an extended handler
    /// </summary>
    [Handler(typeof(ExtendedPasswordBox.IExtendedPasswordBoxHandler))]
    public class ExtendedPasswordBox : PasswordBox
    {
        /// <summary>
        /// Hides the base Handler with a cast, so a handler lacking the extended interface fails on
        /// first use.
        /// </summary>
        private new IExtendedPasswordBoxHandler Handler => (IExtendedPasswordBoxHandler)base.Handler;

        public SecureString SecurePassword => Handler.SecurePassword;

        public void SelectAll() => Handler.SelectAll();

        public interface IExtendedPasswordBoxHandler : PasswordBox.IHandler
        {
            SecureString SecurePassword { get; }

            void SelectAll();
        }
    }
}
