/*
 * Records the end of a web client export, with counts of exported layouts, pages, widgets,
 * unsupported widgets and nanoflows on top of the shared deployment fields. ForSuccess carries the
 * caller's counts and an empty error message, while ForFailure sets every count to zero and keeps
 * the message. ToDictionary copies the base pairs and appends the five counts as decimal strings.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.WebUI.Projects;
using System.Collections.Generic;

namespace Zenranix.Modeler.WebUI.Analytics.Web
{
    public class ExportDoneAnalyticsEvent : WebDeploymentWorkerAnalyticsEventBase
    {
        public int LayoutsExported { get; }
        public int PagesExported { get; }
        public int WidgetsExported { get; }
        public int UnsupportedWidgets { get; }
        public int NanoflowsExported { get; }

        private ExportDoneAnalyticsEvent(
            string deploymentId,
            UseOptimizedClient webClientMode,
            long duration,
            bool updateRunningProject,
            OperationResult operationResult,
            int layoutsExported,
            int pagesExported,
            int widgetsExported,
            int unsupportedWidgets,
            int nanoflowsExported,
            string errorMessage)
            : base(deploymentId, webClientMode, duration, updateRunningProject, operationResult, errorMessage)
        {
            LayoutsExported = layoutsExported;
            PagesExported = pagesExported;
            WidgetsExported = widgetsExported;
            UnsupportedWidgets = unsupportedWidgets;
            NanoflowsExported = nanoflowsExported;
        }

        public override string EventType => "WEB_CLIENT_EXPORT_DONE";

        public static ExportDoneAnalyticsEvent ForSuccess(
            string deploymentId,
            UseOptimizedClient webClientMode,
            long duration,
            bool updateRunningProject,
            OperationResult operationResult,
            int layoutsExported,
            int pagesExported,
            int widgetsExported,
            int unsupportedWidgets,
            int nanoflowsExported)
        {
            // Unlike the bundling event, no default result exists here; the caller must pass the
            // operation result explicitly.
            return new ExportDoneAnalyticsEvent(deploymentId, webClientMode, duration, updateRunningProject, operationResult, layoutsExported, pagesExported, widgetsExported, unsupportedWidgets, nanoflowsExported, string.Empty);
        }

        public static ExportDoneAnalyticsEvent ForFailure(
            string deploymentId,
            UseOptimizedClient webClientMode,
            long duration,
            bool updateRunningProject,
            OperationResult operationResult,
            string errorMessage)
        {
            // All five counts are sent as 0, so a failed export cannot be told from an empty one
            // by its counts; only the result key tells them apart.
            return new ExportDoneAnalyticsEvent(deploymentId, webClientMode, duration, updateRunningProject, operationResult, 0, 0, 0, 0, 0, errorMessage);
        }

        public override Dictionary<string, string> ToDictionary()
        {
            // The base pairs are copied into a new dictionary, and none of the five count keys
            // occurs in the base set, so the initializer's Add calls do not collide.
            return new Dictionary<string, string>(base.ToDictionary())
            {
                { "layouts_exported", LayoutsExported.ToString() },
                { "pages_exported", PagesExported.ToString() },
                { "widgets_exported", WidgetsExported.ToString() },
                { "unsupported_widgets", UnsupportedWidgets.ToString() },
                { "nanoflows_exported", NanoflowsExported.ToString() }
            };
        }
    }
}
