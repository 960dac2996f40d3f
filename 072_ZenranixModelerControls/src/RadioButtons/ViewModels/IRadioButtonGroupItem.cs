namespace Zenranix.Modeler.Controls.RadioButtons.ViewModels
{
    /// <summary>
    /// An entry of a radio button group: a radio button or a separator between buttons.
    /// </summary>
    public interface IRadioButtonGroupItem
    {
    }
}
