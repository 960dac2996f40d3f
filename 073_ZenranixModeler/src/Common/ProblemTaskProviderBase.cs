/*
 * Maps problem error codes to callbacks that register fix tasks, and runs the matching callback
 * when asked for a given problem. A subclass supplies the code-to-callback pairs through
 * CreateTaskHandlers, and the base builds its lookup from them on the first RegisterTasks call.
 * The static helpers read a problem's locations back into the source objects, document or project,
 * so callbacks can find what they act on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Common
{
    public abstract class ProblemTaskProviderBase : IProblemTaskProvider
    {
        private readonly Lazy<Dictionary<string, Action<IProblemInfo, ITaskRegistry>>> taskHandlers;

        protected abstract IEnumerable<(ProblemDescription description, Action<IProblemInfo, ITaskRegistry> register)>
            CreateTaskHandlers();

        protected ProblemTaskProviderBase()
        {
            // The lookup is built lazily because calling the abstract CreateTaskHandlers here
            // would run the subclass override before the subclass constructor has run.
            // ToDictionary throws if two descriptions share an error code.
            taskHandlers = new Lazy<Dictionary<string, Action<IProblemInfo, ITaskRegistry>>>(() => CreateTaskHandlers().ToDictionary(x => x.description.ErrorCode, x => x.register));
        }

        public void RegisterTasks(ITaskRegistry registry, IProblemInfo problem)
        {
            // A null error code is looked up as the empty string, and a problem whose code has no
            // handler gets no tasks.
            if (taskHandlers.Value.TryGetValue(problem.ErrorCode ?? "", out var register))
            {
                register(problem, registry);
            }
        }

        protected static T GetSourceObject<T>(IProblemInfo problemInfo)
        {
            // Single throws unless the problem has exactly one location.
            return GetSourceObjects<T>(problemInfo).Single();
        }

        protected static IEnumerable<T> GetSourceObjects<T>(IProblemInfo problemInfo)
        {
            // Every location must be a DocumentLocation, or the first Cast throws an
            // InvalidCastException.
            return problemInfo.Locations.Cast<DocumentLocation>().Select(l => l.OriginalObject).Cast<T>();
        }

        protected static T GetSourceDocument<T>(IProblemInfo problemInfo)
        {
            // Distinct lets several locations share one document, but Single throws if they span
            // two or more documents.
            return problemInfo.Locations.Cast<DocumentLocation>().Select(l => l.Document).Cast<T>().Distinct()
                .Single();
        }

        protected static IProject GetSourceProject(IProblemInfo problemInfo)
        {
            var location = problemInfo.Locations.First();
            // Uses only the first location, and First throws when there is none. A ProjectLocation
            // on a project gives that project directly; any other location goes through its
            // module.
            return location is ProjectLocation pl && pl.Unit is IProject ? (IProject) pl.Unit : location.GetModule().GetProject();
        }
    }
}
