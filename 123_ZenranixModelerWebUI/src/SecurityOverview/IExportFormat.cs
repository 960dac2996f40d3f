/*
 * Accepts module role, document and entity rows through Add and writes to a FileStream; it is
 * IDisposable, so callers dispose it.
 */
using System.IO;

namespace Zenranix.Modeler.WebUI.SecurityOverview
{
    public interface IExportFormat : System.IDisposable
    {
        void Write(FileStream stream);
        void Add(ModuleRoleExportEntry moduleRoleRow);
        void Add(DocumentExportEntry documentRow);
        void Add(EntityExportEntry memberRow);
    }
}
