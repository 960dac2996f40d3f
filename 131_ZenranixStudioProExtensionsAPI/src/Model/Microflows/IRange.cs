namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

/// <summary>
/// How many objects an import or retrieve takes: a constant range or a custom one.
/// </summary>
public interface IRange : IElement
{
}
