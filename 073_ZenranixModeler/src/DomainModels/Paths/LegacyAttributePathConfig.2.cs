/*
 * Settings for legacy attribute-path rules; AttributePathConfigFromLegacy turns them into
 * entity-path rules.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Paths
{
  [OldStyle]
  public class LegacyAttributePathConfig
  {
    public PathAssociationType PathType { get; set; }
    public bool ForbidSteps { get; set; }
    public bool RequireSteps { get; set; }
    public bool AllowAtMostOneStep { get; set; }
    /// <summary>
    /// Null means no type restriction in CheckAllowedTypes.
    /// </summary>
    public IEnumerable<Type> AllowedTypes { get; set; }
  }
}
