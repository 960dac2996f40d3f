namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

/// <summary>
/// An activity that performs a microflow action.
/// </summary>
public interface IActionActivity : IActivity
{
    IMicroflowAction Action { get; set; }
}
