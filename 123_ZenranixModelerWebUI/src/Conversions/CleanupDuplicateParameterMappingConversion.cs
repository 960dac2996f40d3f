/*
 * Removes repeated parameter mappings from every page document call. When all mappings for one
 * parameter use the same variable, the first is kept. When they disagree, all of them are removed.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms;
using Zenranix.Modeler.WebUI.Pages;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.WebUI.Conversions;

public class CleanupDuplicateParameterMappingConversion : OneTimeConversionBase
{
    public override string Name => "CleanupDuplicateParameterMappingConversion";

    public override void Convert(Core.IProject project)
    {
        project.GetAllStorageObjects<IPageDocumentCall>().ForEach(call => {
            call.ParameterMappings.GroupBy(mapping => mapping.ParameterId).
                Where(g => g.Count() > 1).
                ForEach(pageVariableMappings => {
                    var distinctVariablesCount = GetDistinctVariablesCount(pageVariableMappings);
                    // Variables A, A, A give one distinct value, so the first mapping is skipped
                    // and two are removed. Variables A and B give two distinct values, so both are
                    // removed.
                    pageVariableMappings.Skip(distinctVariablesCount == 1 ? 1 : 0).ForEach(call.RemoveMapping);
                });
        }   
        );
    }

    /// <summary>
    /// Variables are compared with PageVariable.IsEqualNullSafe rather than default equality.
    /// </summary>
    static int GetDistinctVariablesCount(IEnumerable<IPageVariableMapping> pageVariableMappings) => 
        pageVariableMappings.Select(a => a.Variable).Distinct(new GenericEqualityComparer<PageVariable>(PageVariable.IsEqualNullSafe)).Count();
}
