/*
 * Four ascending cost levels, Low as 0 through VeryHigh as 3.
 */
namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Performance.Microflow.MXP006MicroflowConvertibleToNanoflow.Filters
{
    internal enum MXP006FilterCost
    {
        Low,
        Medium,
        High,
        VeryHigh
    }
}
