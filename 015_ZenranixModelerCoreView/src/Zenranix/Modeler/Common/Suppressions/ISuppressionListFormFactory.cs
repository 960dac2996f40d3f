/*
 * Contract whose Show returns the view model for suppression rules.
 */
namespace Zenranix.Modeler.Common.Suppressions
{
    interface ISuppressionListFormFactory
    {
        SuppressionRulesViewModel Show();
    }
}
