/*
 * Two retrieval kinds. Description attributes supply their readable labels, and FromDatabase is
 * marked as used implicitly.
 */
using System.ComponentModel;
using Zenranix.Common;

namespace Zenranix.Modeler.Microflows.Actions;

public enum RetrievalTypeEnum {
    [Description("By association")]
    Association,
    [UsedImplicitly, Description("From database")]
    FromDatabase
}
