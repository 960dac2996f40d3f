/*
 * Records, for every parameter of every Java action in all modules, the suffix a generated name
 * needs so it does not clash with entity or enumeration names. Convert passes each action's
 * parameter list to ObsoleteFieldNameProvider, which maps parameters to proposed names.
 * GetParameterSuffix then strips the original name from each proposal and stores the remainder in
 * GeneratedNameSuffix.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions.Conversions
{
    internal class JavaActionParameterSuffixConversion : OneTimeConversionBase
    {
        public override string Name => "JavaActionParameterSuffixConversion";

        public override void Convert(IProject project)
        {
            // ToList materializes all parameter groups before any parameter is modified.
            project.GetModules(ModuleCategory.All).SelectMany(m => m.GetDocuments<IJavaAction>()).Select(javaAction => javaAction.Parameters)
                .ToList().ForEach(paramGroup =>
                {
                    MarkParametersWithSuffixInfo(project, paramGroup);
                });
        }

        private static void MarkParametersWithSuffixInfo(IProject project, IEnumerable<JavaActionParameter> parameters)
        {
            // The clash names are rebuilt from the project once for each action's parameter list.
            foreach (var paramName in ObsoleteFieldNameProvider.GetFieldNames(project, parameters))
            {
                MarkParameterWithSuffixInfo(paramName.Key, paramName.Value);
            }
        }

        private static void MarkParameterWithSuffixInfo(JavaActionParameter parameter, string parameterName)
        {
            parameter.GeneratedNameSuffix = GetParameterSuffix(parameter.Name, parameterName);
        }

        private static string GetParameterSuffix(string originalName, string nameFromProvider)
        {
            // A missing name on either side gives an empty suffix rather than an exception.
            if (originalName == null || nameFromProvider == null)
            {
                return string.Empty;
            }

            if (!nameFromProvider.StartsWith(originalName))
            {
                return nameFromProvider;
            }

            // For example, a parameter "Order" that clashes with an entity "Order" gets
            // "OrderParameter1", so the stored suffix is "Parameter1". With no clash the proposal
            // equals the name and the suffix is empty.
            return nameFromProvider.Substring(originalName.Length);
        }

        private static class ObsoleteFieldNameProvider
        {
            /// <summary>
            /// Only app store and user modules contribute names here, while Convert visits the
            /// parameters of all modules.
            /// </summary>
            private static List<string> GetToplevelNames(IProject project)
            {
                var names = new List<string>();

                foreach (IModule module in project.GetModules(ModuleCategory.AppStoreAndUser))
                {
                    names.AddRange(module.DomainModel.Entities.Select(entity => entity.Name));
                    names.AddRange(module.GetDocuments<Enumerations.Enumeration>().Select(enumeration => enumeration.Name));
                }

                return names;
            }

            internal static Dictionary<TParameter, string> GetFieldNames<TParameter>(IProject project, IEnumerable<TParameter> parameters)
                where TParameter : INamedObject
            {
                var tParameters = parameters.ToList();
                var toplevelNames = GetToplevelNames(project);

                var retParam = new Dictionary<TParameter, string>();
                foreach (var param in tParameters)
                {
                    var proposedParameterName = param.Name;
                    int paramNameIndex = 1;
                    // The match is case-sensitive. The counter restarts at 1 for each parameter
                    // and grows until the proposal is free, so if "OrderParameter1" is taken the
                    // next try is "OrderParameter2".
                    while (toplevelNames.Contains(proposedParameterName))
                    {
                        proposedParameterName = param.Name + "Parameter" + paramNameIndex++;
                    }

                    // Add throws if the same parameter object occurs twice in the input.
                    retParam.Add(param, proposedParameterName);
                }
                return retParam;
            }
        }

    }
}
