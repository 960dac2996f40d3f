/*
 * Factory contract whose single Show call returns a SuppressionRulesViewModel.
 */
namespace Zenranix.Modeler.Core.View.Common.Suppressions
{
    public interface ISuppressionListFormFactory
    {
        SuppressionRulesViewModel Show();
    }
}
