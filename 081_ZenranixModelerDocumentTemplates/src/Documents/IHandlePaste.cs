/*
 * Paste contract: CanPaste returns a Result for an object, and Paste places that object at a
 * point.
 */
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DocumentTemplates.Documents
{
    public interface IHandlePaste
    {
        Result CanPaste(object obj);

        void Paste(object obj, Point location);
    }
}
