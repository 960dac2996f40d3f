/*
 * Empty base type that separator and command button definitions both derive from.
 */
namespace Zenranix.Modeler.Controls.Buttons
{
    public class ButtonDefinition
    {
        
    }
}
