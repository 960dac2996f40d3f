/*
 * Internal factory that builds a Windows Forms Control for a MicroflowBase.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace Zenranix.Modeler.Microflows
{
	internal interface IMicroflowEditorFactory
	{
		Control Create(MicroflowBase microflowBase);
	}
}
