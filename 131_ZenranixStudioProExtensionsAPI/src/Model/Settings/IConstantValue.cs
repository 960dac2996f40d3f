/*
 * Value given to one constant within a configuration, either shared or private, along with a
 * read-only key for the secret manager.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Settings;

using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.Constants;
using Zenranix.StudioPro.ExtensionsAPI.Services;

public interface IConstantValue : IElement, IStructure
{
    SecretManagerKey SecretManagerKey { get; }
    IQualifiedName<IConstant> Constant { get; set; }
    ISharedOrPrivateValue SharedOrPrivateValue { get; set; }
}
