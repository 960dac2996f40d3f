/*
 * Adds no members to ButtonDefinition, so it is told apart only by its type.
 */
namespace Zenranix.Modeler.Controls.Buttons
{
    public class ButtonSeparator : ButtonDefinition
    {
        
    }
}
