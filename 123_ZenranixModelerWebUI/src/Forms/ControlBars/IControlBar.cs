/*
 * Declares a control bar element and container whose items can be listed or inserted at an index.
 */
using System.Collections.Generic;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.ControlBars {

    public interface IControlBar : IFormsElement, IFormsElementContainer {
        bool InsertItem(int index, ControlBarItem item);

        IEnumerable<ControlBarItem> Items { get; }

    }
}
