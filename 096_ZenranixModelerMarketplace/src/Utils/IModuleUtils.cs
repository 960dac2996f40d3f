/*
 * File-system helpers for app widget folders and downloaded package files, implemented by
 * ModuleUtils.
 */
using System.Threading.Tasks;
using Zenranix.StudioPro.ExtensionsAPI.Model;

namespace Zenranix.Modeler.Marketplace.Utils;

public interface IModuleUtils
{
    string GetWidgetsDir(IModel model);
    bool IsProtectedModule(string filePath);
    Task AppendInfo(string filePath, string marketplaceId);
}
