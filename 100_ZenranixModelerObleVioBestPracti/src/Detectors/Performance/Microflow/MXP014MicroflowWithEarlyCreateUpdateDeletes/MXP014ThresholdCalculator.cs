/*
 * Computes the step distance from an end event beyond which MXP014 treats a CUD activity as early.
 * The value is the larger of a fixed minimum and a share of the microflow's sequence flows.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Performance.Microflow.MXP014MicroflowWithEarlyCreateUpdateDeletes;

internal static class MXP014ThresholdCalculator
{
    // Best practice indicates that Create/Update/Delete (CUD) activities should be placed at the end.
    public const int MIN_STEPS_FROM_END_EVENT_TO_CUD_ACTIVITY_THRESHOLD = 6;

    public const decimal THRESHOLD_PERCENT = 0.33M;

    public static int CalculateThreshold(MicroflowBase microflow)
    {
        int threshold = MIN_STEPS_FROM_END_EVENT_TO_CUD_ACTIVITY_THRESHOLD;
        // With 30 sequence flows, 30 × 0.33 = 9.9, rounded up to 10, which is above 6. With 12
        // flows, 3.96 rounds up to 4, so the threshold stays 6.
        decimal calculatedThreshold = Math.Ceiling(GetTotalStepsInMicroflow(microflow) * THRESHOLD_PERCENT);
        if (calculatedThreshold > threshold)
        {
            threshold = (int)calculatedThreshold;
        }

        return threshold;
    }

    private static int GetTotalStepsInMicroflow(MicroflowBase microflow)
    {
        return microflow.Flows.Count(flow => flow is SequenceFlow);
    }
}
