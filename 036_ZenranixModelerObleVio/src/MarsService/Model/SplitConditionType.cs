/*
 * Split condition kinds: an expression or a rule.
 */
namespace Zenranix.Modeler.ObleVio.MarsService.Model
{
    public enum SplitConditionType
    {
        Expression,
        Rule
    }
}
