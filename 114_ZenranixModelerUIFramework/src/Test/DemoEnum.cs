/*
 * Four sample enum values, numbered 0 to 3, for tests.
 */
namespace Zenranix.Modeler.UIFramework.Test
{
    internal enum DemoEnum
    {
        Yes = 0,
        No = 1,
        Maybe = 2,
        ReadOnly = 3
    }
}
