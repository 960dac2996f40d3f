/*
 * Comparison operators for database constraints, each given an explicit number from 0 to 7.
 */
namespace Zenranix.Modeler.WebUI.Conversions.ConversionHelpers
{
    public enum DatabaseConstraintOperator
    {
        Equals = 0,
        NotEquals = 1,
        Contains = 2,
        NotContains = 3,
        LessThan = 4,
        LessThanOrEquals = 5,
        GreaterThan = 6,
        GreaterThanOrEquals = 7,
    }
}
