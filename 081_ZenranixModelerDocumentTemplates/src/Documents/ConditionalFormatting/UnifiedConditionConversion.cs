/*
 * Runs once per project to copy each ConditionSettings object's OldConditions into its Conditions
 * list as new Condition objects with the same container, attribute value and visibility. The old
 * entries stay where they are.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DocumentTemplates.Documents.ConditionalFormatting
{
  internal class UnifiedConditionConversion : IOneTimeConversion
  {
    public string Name => "UnifiedConditionConversion";

    public void Convert(IProject project, ConversionMode mode)
    {
      foreach (var conditionSettings in project.GetAllStorageObjects<ConditionSettings>())
      {
        conditionSettings.Conditions.AddRange(
          conditionSettings.OldConditions.Select(c =>
          {
            var newCondition = new Condition(c.Container, c.AttributeValue, c.Visible);
            // Each new ID is built by GuidUtil.Create from the old condition's ID and the label
            // "Converted".
            newCondition.ID = GuidUtil.Create(c.ID, "Converted");
            return newCondition;
          })
        );
      }
    }
  }
}
