/*
 * Ordered cost levels; their underlying values run from 0 (Low) to 4 (Extreme).
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow.MXP006MicroflowConvertibleToNanoflow {
    internal enum MXP006FilterCost {
        Low,
        Medium,
        High,
        VeryHigh,
        Extreme
    }
}
