using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.WindowsShell.AppStoreService;

namespace Zenranix.Modeler.WindowsShell
{
    /// <summary>
    /// Defines a set of extension methods for the app store service types.
    /// </summary>
    public static class AppStoreExtensions
    {
        /// <summary>
        /// Creates a documentation for the given application.
        /// </summary>
        /// <param name="appResponseResult">The application.</param>
        /// <returns>The documentation of the application.</returns>
        public static MxAppDocumentation ToMxAppDocumentation(this GetAppResponseResult appResponseResult)
        {
            // Returns null when the response or its service version is missing, so callers must
            // check for null before showing the result.
            if (appResponseResult == null ||
                appResponseResult.AppView_ServiceVersion == null ||
                appResponseResult.AppView_ServiceVersion.ServiceVersion == null)
            {
                return null;
            }

            var serviceCalls = appResponseResult.AppView_ServiceVersion.ServiceVersion.ServiceCall_ServiceVersion;
            var actions = serviceCalls.ToMxAppActions();

            return new MxAppDocumentation(appResponseResult.Documentation, actions);
        }

        /// <summary>
        /// Creates a collection of model actions from a collection of application actions.
        /// </summary>
        /// <param name="appActionResults">The application actions.</param>
        /// <returns>The collection of model actions.</returns>
        private static List<MxAppAction> ToMxAppActions(this IEnumerable<GetAppResponseResultAppView_ServiceVersionServiceVersionServiceCall> appActionResults)
        {
            var actions = new List<MxAppAction>();

            // A missing list of service calls gives an empty list of actions rather than null, so
            // the view can always iterate it.
            if (appActionResults == null)
            {
                return actions;
            }

            foreach (var appActionResult in appActionResults)
            {
                // Each call's parameters are converted the same way, so a call without parameters
                // gets an empty list.
                var parameters = appActionResult.CallParameter_ServiceCall.ToMxAppActionParameters();
                var action = new MxAppAction(appActionResult.Name, appActionResult.Documentation, parameters, appActionResult.ReturnValue);

                actions.Add(action);
            }

            return actions;
        }

        /// <summary>
        /// Creates a collection of model action parameters from the collection of application action parameters.
        /// </summary>
        /// <param name="appActionParameterResults">The application action parameters.</param>
        /// <returns>The collection of model action parameters.</returns>
        private static List<MxAppActionParameter> ToMxAppActionParameters(this IEnumerable<GetAppResponseResultAppView_ServiceVersionServiceVersionServiceCallCallParameter> appActionParameterResults)
        {
            // An empty list is returned for null input, so parameter lists are never null.
            return appActionParameterResults == null
                       ? new List<MxAppActionParameter>()
                       : appActionParameterResults.Select(r => new MxAppActionParameter(r.Name, r.ParameterType)).ToList();
        }
    }
}
