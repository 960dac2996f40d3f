/*
 * Models data hub services and their endpoints, and runs a task repeatedly in the background.
 * ServiceDescriptor identifies a service by application id and name, compared ignoring case.
 * ServiceEndpoint holds one published endpoint and produces an EndpointDescriptor, which adds the
 * version, endpoint id and metadata hash to that identity. IntervalTaskRunner repeats a supplied
 * task with a pause between runs until Dispose cancels its token; nothing runs until StartRunning
 * is called.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core.UI;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Integration.DataHub
{
    public readonly struct ServiceDescriptor
    {
        /// <summary>
        /// Lets collections compare descriptors ignoring case through IsEqualTo, instead of the
        /// struct's default field-by-field equality.
        /// </summary>
        public static IEqualityComparer<ServiceDescriptor> EqualityComparer { get; } = new GenericEqualityComparer<ServiceDescriptor>(
            equals: (c1, c2) => c1.IsEqualTo(c2));

        public ServiceDescriptor([NotNull] string applicationId, [NotNull] string serviceName)
        {
            ApplicationId = applicationId;
            ServiceName = serviceName;
        }

        [NotNull]
        public string ApplicationId { get; }

        [NotNull]
        public string ServiceName { get; }

        /// <summary>
        /// Both fields must match ignoring case; for example ("App1", "Orders") matches ("app1",
        /// "ORDERS"), but ("App1", "Order") does not.
        /// </summary>
        public bool Matches(string applicationId, string serviceName)
        {
            return StringUtil.EqualsIgnoreCase(ApplicationId, applicationId) && StringUtil.EqualsIgnoreCase(ServiceName, serviceName);
        }

        public bool IsEqualTo(ServiceDescriptor other)
        {
            return Matches(other.ApplicationId, other.ServiceName);
        }
    }

    public class ServiceEndpoint : IComparable<ServiceEndpoint>
    {
        public string ApplicationId { get; set; }

        public string ServiceName { get; set; }

        public string Version { get; set; }

        public DateTime LastUpdated { get; set; }

        public string EndpointId { get; set; }

        public string EnvironmentId { get; set; }

        public string EnvironmentName { get; set; }

        public string CatalogUrl { get; set; }

        public DomainModels.EnvironmentType EnvironmentType { get; set; }

        public string MetadataHash { get; set; }

        /// <summary>
        /// Orders by version when both strings parse as System.Version, so "1.10.0" sorts after
        /// "1.9.0". If either fails to parse, as "1.0-beta" would, it falls back to comparing
        /// LastUpdated.
        /// </summary>
        public int CompareTo(ServiceEndpoint other)
        {
            if (System.Version.TryParse(Version, out var self) && System.Version.TryParse(other.Version, out var theOther))
            {
                return self.CompareTo(theOther);
            }

            return LastUpdated.CompareTo(other.LastUpdated);
        }

        /// <summary>
        /// Built anew on each read, so later changes to ApplicationId or ServiceName show up in the
        /// next descriptor.
        /// </summary>
        public ServiceDescriptor ServiceDescriptor
        {
            get { return new ServiceDescriptor(ApplicationId, ServiceName); }
        }

        public EndpointDescriptor EndpointDescriptor
        {
            get { return new EndpointDescriptor(ApplicationId, ServiceName, Version, EndpointId, MetadataHash); }
        }
    }

    public readonly struct EndpointDescriptor
    {
        /// <summary>
        /// Two descriptors are equal only when the service, version and endpoint id all match
        /// ignoring case and the metadata hashes are equal.
        /// </summary>
        public static IEqualityComparer<EndpointDescriptor> EqualityComparer { get; } =
            new GenericEqualityComparer<EndpointDescriptor>(equals: (c1, c2) => c1.IsEqualTo(c2));

        /// <summary>
        /// Compares bare endpoint id strings with EndpointIdsMatch, so two null ids count as equal.
        /// </summary>
        public static IEqualityComparer<string> EndpointIdEqualityComparer { get; } =
            new GenericEqualityComparer<string>(equals: EndpointIdsMatch);

        public ServiceDescriptor ServiceDescriptor => this.serviceDescriptor;
        private readonly ServiceDescriptor serviceDescriptor;
        public readonly string version;
        public readonly string endpointId;
        public readonly Option<string> metadataHash;

        public EndpointDescriptor([NotNull] string applicationId, [NotNull] string serviceName, [NotNull] string version,
            [NotNull] string endpointId, Option<string> metadataHash)
        {
            this.serviceDescriptor = new ServiceDescriptor(applicationId, serviceName);
            this.version = version;
            this.endpointId = endpointId;
            this.metadataHash = metadataHash;
        }

        /// <summary>
        /// The metadata hash uses the == operator of Option&lt;string&gt;, whereas the other three
        /// fields go through StringUtil.EqualsIgnoreCase.
        /// </summary>
        public bool IsEqualTo(EndpointDescriptor other) =>
            ServiceDescriptor.IsEqualTo(other.ServiceDescriptor) &&
            StringUtil.EqualsIgnoreCase(this.version, other.version) &&
            StringUtil.EqualsIgnoreCase(this.endpointId, other.endpointId) && this.metadataHash == other.metadataHash;

        public bool MatchesEndpoint(string endpointIdToMatch) => StringUtil.EqualsIgnoreCase(this.endpointId, endpointIdToMatch);

        /// <summary>
        /// &amp;&amp; binds tighter than ||. Two nulls give true, and a null second id against a
        /// non-null first gives false. Otherwise the result comes from StringUtil.EqualsIgnoreCase,
        /// so ("AB12", "ab12") gives true.
        /// </summary>
        public static bool EndpointIdsMatch(string endpointId, string otherEndpointId) => otherEndpointId == null && endpointId == null || otherEndpointId != null && StringUtil.EqualsIgnoreCase(endpointId, otherEndpointId);
    }

    /// <summary>
    /// The token comes from the runner's own source at construction, so cancellation can only come
    /// through Cancel or Dispose.
    /// </summary>
    public class IntervalTaskRunner : IDisposable
    {
        private readonly TimeSpan timeSpanBetweenExecutions;
        private readonly Func<bool> isTaskActive;
        private readonly CancellationToken cancellationToken;
        private CancellationTokenSource CancellationTokenSource { get; } = new CancellationTokenSource();
        internal Func<CancellationToken, Task> IntervalTask { get; set; }
        private Utility.Logging.ILogger Logger { get; }
        private Task BackgroundRefreshTask { get; set; }

        public IntervalTaskRunner(Func<CancellationToken, Task> intervalTask, TimeSpan timeSpanBetweenExecutions,
            Func<bool> isTaskActive, ILogManager logManager)
        {
            IntervalTask = intervalTask;
            this.timeSpanBetweenExecutions = timeSpanBetweenExecutions;
            this.isTaskActive = isTaskActive;
            Logger = logManager.GetCurrentClassLogger();
            cancellationToken = CancellationTokenSource.Token;
        }

        public void StartRunning()
        {
            if (BackgroundRefreshTask == null)
            {
                // A later call finds the stored task and does nothing, so repeated calls do not
                // start a second loop.
                BackgroundRefreshTask = Task.Run(async () => await ExecuteScheduling(), cancellationToken);
            }
        }

        internal async Task ExecuteScheduling()
        {
            try
            {
                // The task runs first and the delay follows, so the first run happens at once and
                // runs never overlap. The delay counts from the end of each run: with a 30 s
                // interval and a 5 s task, runs start about 35 s apart.
                while (!this.cancellationToken.IsCancellationRequested)
                {
                    await ExecuteIntervalTaskWhenActive(this.cancellationToken);
                    // Cancelling during this delay throws TaskCanceledException, which is caught
                    // below to end the loop without an error.
                    await Task.Delay(this.timeSpanBetweenExecutions, this.cancellationToken);
                }
            }
            catch (TaskCanceledException)
            {
                // Exit the execution
            }
        }

        internal async Task ExecuteIntervalTaskWhenActive(CancellationToken token)
        {
            // Skips this run but keeps the loop going when Dispose has cleared the task or
            // isTaskActive returns false; the check is repeated before every run.
            if (IntervalTask == null || !isTaskActive.Invoke())
            {
                return;
            }

            try
            {
                await IntervalTask.Invoke(token);
            }
            catch (TaskCanceledException)
            {
                // Rethrown so that cancellation reaches ExecuteScheduling and ends the loop rather
                // than being logged as a failure.
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure is logged and swallowed, so one failed run does not stop the
                // runs that follow.
                Logger.ErrorException("Exception occurred while refreshing service status.", ex);
            }
        }

        public void Dispose()
        {
            // Clearing the task first means a loop still running skips further runs even before it
            // sees the cancellation.
            IntervalTask = null;

            Cancel();

            if (BackgroundRefreshTask != null)
            {
                // Task.Dispose throws on a task that has not finished, so it is called only on a
                // finished one; a loop still winding down is left undisposed.
                if (BackgroundRefreshTask.IsCanceled || BackgroundRefreshTask.IsCompleted ||
                    BackgroundRefreshTask.IsFaulted)
                {
                    BackgroundRefreshTask.Dispose();
                }
            }

            CancellationTokenSource.Dispose();
        }

        internal void Cancel()
        {
            // The check makes a repeated Cancel call do nothing.
            if (!CancellationTokenSource.IsCancellationRequested)
            {
                CancellationTokenSource.Cancel();
            }
        }
    }
}
