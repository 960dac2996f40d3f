/*
 * Holds a microflow object together with its distance in steps from an end event, the threshold
 * that distance is compared with, and whether non-CUD objects follow it within the threshold zone.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Analytics;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Fixers;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Performance.Microflow.MXP014MicroflowWithEarlyCreateUpdateDeletes;

internal class CUDActivityAndStepsFromEndEvent(
    int stepsFromEndEvent,
    IMicroflowObject microflowObject,
    bool hasFollowingNonCUDsWithinThresholdZone,
    int threshold)
{
    public readonly IMicroflowObject microflowObject = microflowObject;

    /// <summary>
    /// True only when the step count is strictly greater than the threshold. With a threshold of 3,
    /// four steps is above it but three is not.
    /// </summary>
    public bool IsAboveThreshold()
    {
        return stepsFromEndEvent > threshold;
    }

    /// <summary>
    /// This flag can be set after construction, unlike the other values, which the constructor
    /// fixes.
    /// </summary>
    public bool HasFollowingNonCUDsWithinThresholdZone { get; set; } = hasFollowingNonCUDsWithinThresholdZone;
}
