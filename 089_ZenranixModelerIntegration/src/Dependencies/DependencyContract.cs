/*
 * Pairs a contract type with its string value for the dependencies output.
 */
namespace Zenranix.Modeler.Integration.Dependencies
{
    public class DependencyContract
    {
        public ContractType Type { get; set; }
        public string Value { get; set; }
    }
}
