/*
 * How midpoints round. For example, 2.5 becomes 3 under HalfUp and 2 under HalfEven.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Settings
{
    public enum RoundingMode
    {
        [Description("Half away from zero")]
        HalfUp,
        [Description("Half to the nearest even number")]
        HalfEven,
    }
}
