/*
 * Exposes the native window handle of either an Eto form or a Windows Forms form through
 * INativeWindow. Each constructor fills only one of the two fields.
 */
using System;
using Eto.Forms;
using System.Windows.Forms;

namespace Zenranix.Modeler.UIFramework.Windows
{
    internal class WinFormsNativeWindowWrapper : INativeWindow
    {
        private readonly Eto.Forms.Form etoFormsForm;
        private readonly System.Windows.Forms.Form winFormsForm;

        public WinFormsNativeWindowWrapper( Eto.Forms.Form form )
        {
            etoFormsForm = form;
        }
        
        public WinFormsNativeWindowWrapper( System.Windows.Forms.Form form )
        {
            winFormsForm = form;
        }

        public IntPtr Handle
        {
            // Uses the Eto form's NativeHandle when an Eto form was given, and otherwise the
            // Windows Forms handle.
            get { return etoFormsForm?.NativeHandle ?? winFormsForm.Handle;  }
        }
    }
}
