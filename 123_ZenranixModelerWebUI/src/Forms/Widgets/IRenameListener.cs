/*
 * Declares an internal document object that is told of a rename, with the old and new names.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets {
    internal interface IRenameListener : IDocumentObject {
        void OnRename(String oldName, string newName);
    }
}
