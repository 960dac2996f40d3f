/*
 * Groups background jobs into one lane per activity and forwards calls to those lanes. The
 * constructor creates a lane for each activity that is an IActivityHandle, keyed by the activity's
 * concrete type. It then links lanes whose configurations name each other as mutually exclusive.
 * Project open and close notifications, background events, running-job queries and job listings
 * all go to every lane, and the pool also hands out job ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core.Background.Activities;
using Zenranix.Modeler.Core.Background.Engine.Conditions;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;
using Zenranix.Modeler.Core.Background.Engine.Pool.Lanes;
using Zenranix.Modeler.Core.Background.Events;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Core.Background.Engine.Pool
{
    /// <summary>
    /// The pool serves as its own job id generator and passes itself to the lane factory for every
    /// lane it creates.
    /// </summary>
    internal class JobPool : IJobPool, IJobIdGenerator
    {
        private readonly IJobContext context;
        private readonly IJobPoolLaneFactory laneFactory;
        private readonly ILogManager logManager;
        private readonly ILogger logger;
        /// <summary>
        /// Holds the last id handed out. It starts at zero, so the first GenerateJobId call returns
        /// 1, then 2, 3 and so on, shared by all lanes of this pool.
        /// </summary>
        private uint jobId;

        /// <summary>
        /// Keyed by the runtime type of each activity rather than by an interface it implements, so
        /// each concrete activity type has at most one lane.
        /// </summary>
        internal readonly Dictionary<Type, IJobPoolLane> lanes = new Dictionary<Type, IJobPoolLane>();

        public JobPool(IEnumerable<IActivity> activities, IJobContext context, IJobPoolLaneFactory laneFactory, ILogManager logManager)
        {
            this.context = context;
            this.laneFactory = laneFactory;
            this.logManager = logManager;
            logger = logManager.GetCurrentClassLogger();

            // Lanes are built last because their creation uses laneFactory and passes this pool to
            // it.
            InitializeLanes(activities);
        }

        uint IJobIdGenerator.GenerateJobId() => ++jobId;

        public void OnProjectOpened()
        {
            foreach (var lane in lanes.Values)
                lane.OnProjectOpened();
        }

        public void OnProjectClosed()
        {
            foreach (var lane in lanes.Values)
                lane.OnProjectClosed();
        }

        /// <summary>
        /// Each enumeration concatenates the lanes' jobs anew, so results reflect lane state at the
        /// moment they are read.
        /// </summary>
        public IEnumerable<IJob> ActiveJobs => lanes.Values.SelectMany(l => l.ActiveJobs);
        public IEnumerable<IJob> HistoryJobs => lanes.Values.SelectMany(l => l.HistoryJobs);

        public void SetActivityDisabled<TActivity>(bool disable) where TActivity : IActivity
        {
            var lane = FindActivityLane<TActivity>();
            if (lane == null)
                throw new InvalidOperationException($"Unable to find a job pool lane for type '{typeof(TActivity)}'");

            lane.Disabled = disable;
        }

        private IJobPoolLane? FindActivityLane<TActivity>()
        {
            // Matches by assignability, so TActivity may be a base type or interface.
            // SingleOrDefault returns null when no lane matches and throws
            // InvalidOperationException when more than one lane's activity matches.
            return lanes.Values.SingleOrDefault(s => typeof(TActivity).IsAssignableFrom(s.Activity.GetType()));
        }

        public bool TryFindRunningJob<TActivity>(out IJob? job) where TActivity : IActivity
        {
            job = null;
            var lane = FindActivityLane<TActivity>();
            if (lane == null)
                return false;

            // Throws if the lane has more than one running job among its active jobs. If no job is
            // running, the method returns false.
            job = lane.ActiveJobs.SingleOrDefault(j => j.Status == JobStatus.Running);
            return job != null;
        }

        private void InitializeLanes(IEnumerable<IActivity> activities)
        {
            // Activities that are not IActivityHandle get no lane and are skipped without error.
            foreach (var handle in activities.OfType<IActivityHandle>())
            {
                if (lanes.Keys.Contains(handle.GetType()))
                    throw new ArgumentException($"Unable to duplicate lanes for {handle.GetType()}");

                var lane = laneFactory.Create(handle, this);
                lanes.Add(handle.GetType(), lane);
            }

            // Runs only after every lane exists, so each configured exclusive type can be looked
            // up.
            InitMutualExclusiveLanesConfig();
        }

        private void InitMutualExclusiveLanesConfig()
        {
            foreach (var lane in lanes.Values)
            {
                foreach (var meActivityType in lane.Activity.Configuration.MutualExclusiveActivityTypes)
                {
                    // Looks up the exact type key, so a configured type with no lane of that exact
                    // type is ignored.
                    var meLane = lanes.GetOrDefault(meActivityType);
                    if (meLane != null)
                    {
                        // Links are added in both directions, so exclusion holds even when only
                        // one activity's configuration names the other.
                        lane.AddMutualExclusiveLane(meLane);
                        meLane.AddMutualExclusiveLane(lane);
                    }
                }
            }
        }

        public void Handle(BackgroundEvent @event)
        {
            foreach (var lane in lanes.Values)
            {
                // Catching per lane keeps one failing lane from stopping the event reaching the
                // remaining lanes; the failure is only logged.
                try
                {
                    lane.Handle(@event);
                }
                catch (Exception e)
                {
                    logger.ErrorException($"An exception occured while handling event for lane {lane.Activity.Title}", e);
                }
            }
        }

        public bool IsJobRunning(uint jobId)
        {
            // True as soon as any lane reports the id as running.
            return lanes.Values.Any(lane => lane.IsJobRunning(jobId));
        }
    }
}
