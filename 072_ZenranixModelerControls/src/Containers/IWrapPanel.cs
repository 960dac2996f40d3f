/*
 * Contract for a wrap panel that adds, inserts and removes item controls, and can suspend and
 * resume its layout.
 */
using System.Collections.Generic;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Containers;

public interface IWrapPanel
{
    bool Enabled { get; set; }

    IEnumerable<Control> ItemControls { get; }

    void SuspendLayout();

    void ResumeLayout();

    void InsertItem(int index, Control control);

    void AddItem(Control control);

    void RemoveItem(Control control);
}
