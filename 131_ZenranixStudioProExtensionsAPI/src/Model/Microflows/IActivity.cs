/*
 * Declares an activity as a microflow object with an editable caption.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

public interface IActivity : IMicroflowObject
{
    string Caption { get; set; }
}
