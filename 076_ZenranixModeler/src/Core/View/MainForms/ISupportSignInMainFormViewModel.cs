/*
 * Contract exposing a single IMxDockViewModel through a read-only property.
 */
using Eto.Forms;
using Zenranix.Modeler.Core.View.MainWindow;

namespace Zenranix.Modeler.Core.View.MainForms;

public interface ISupportSignInMainFormViewModel
{
    IMxDockViewModel MxDockViewModel { get; }
}
