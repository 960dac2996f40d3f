/*
 * Supplies one one-time project conversion. That conversion clears the required flag on every
 * nanoflow-typed parameter of every JavaScript action in the project.
 */
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;

namespace Zenranix.Modeler.JavaScriptActions.Conversions
{
    [Service]
    class JavaScriptActionsConversionsProvider : IOneTimeConversionProvider
    {
        public IEnumerable<IOneTimeConversion> Conversions
        {
            get
            {
                // A fresh conversion instance is yielded each time the sequence is enumerated.
                yield return new JavaScriptActionsNanoflowParameterConversion();
            }
        }
        public int Weight
        {
            get
            {
                return 1;
            }
        }
    }

    public class JavaScriptActionsNanoflowParameterConversion : OneTimeConversionBase
    {
        public override string Name => "JavaScriptActionNanoflowParameterConversion";

        public override void Convert(Core.IProject project)
        {
            // All JavaScript actions stored in the project are visited. Parameters are changed in
            // place.
            var jsActions = project.GetAllStorageObjects<JavaScriptAction>();
            foreach (var jsAction in jsActions)
            {
                var jsParameters = jsAction.Parameters;
                foreach (var jsParam in jsParameters)
                {
                    // Only parameters whose type is NanoflowJavaScriptActionParameterType are
                    // changed. Microflow-typed and basic parameters keep their required setting.
                    if (jsParam.Type is NanoflowJavaScriptActionParameterType)
                    {
                        jsParam.IsRequired = false;
                    }
                }
            }
        }
    }
}
