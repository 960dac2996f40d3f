/*
 * Finds the app's widgets folder, recognizes protected modules by file extension, and stamps a
 * package zip with its marketplace id.
 */
using System.ComponentModel.Composition;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using Zenranix.StudioPro.ExtensionsAPI.Model;

namespace Zenranix.Modeler.Marketplace.Utils;

[Export(typeof(IModuleUtils))]
public class ModuleUtils : IModuleUtils
{
    public string GetWidgetsDir(IModel model)
    {
        return Path.Combine(model.Root.DirectoryPath, "widgets");
    }

    public bool IsProtectedModule(string filePath)
    {
        // Case-sensitive and based on the name only, so the file need not exist.
        return filePath.EndsWith(".mxmodule");
    }

    public async Task AppendInfo(string filePath, string marketplaceId)
    {
        using var zipFile = ZipFile.Open(filePath, ZipArchiveMode.Update);
        var appStoreIdEntry = zipFile.CreateEntry("appstore.id");
        var appStoreIdWriter = new StreamWriter(appStoreIdEntry.Open());
        // Declared after zipFile, so the writer is disposed first and flushes the id into the
        // entry before the archive is written back.
        using var _ = appStoreIdWriter;
        await appStoreIdWriter.WriteAsync(marketplaceId);
    }
}
