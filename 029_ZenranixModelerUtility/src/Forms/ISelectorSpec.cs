/*
 * Selects an object given the current selection and returns it as an Option.
 */
namespace Zenranix.Modeler.Utility.Forms
{
    interface ISelectorSpec
    {
        Option<object> SelectObjectUntyped(object currentSelection);
    }
}
