/*
 * Marks objects whose result variable name can be read and set.
 */
namespace Zenranix.Modeler.Integration
{
    public interface IAssignsVariableName
    {
        string VariableName { get; set; }
    }
}
