/*
 * Commit choices; the Description attribute gives YesWithoutEvents the readable label "Yes without
 * events".
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Microflows.Actions {
    public enum CommitEnum {
        Yes,
        [Description("Yes without events")]
        YesWithoutEvents,
        No
    }
}
