using System.Collections.Generic;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Sets the option "OptimizedXml" that was not module specified earlier but service specified instead.
	/// </summary>
	public class ConvertOptimizedXml : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertOptimizedXml"; }
		}

		public override void Convert(IProject project)
		{
			foreach (var publishedServiceBase in ConvertInternal(project))
			{
				FixIDs(publishedServiceBase);
			}
		}

		/// <summary>
		/// Performs the actual conversion. Should only be called for the conversion plugins.
		/// </summary>
		/// <param name="project">The project to convert.</param>
		/// <returns>The storage objects that were converted and need to be saved (for 2 way conversion).</returns>
		public static IEnumerable<IStorageObject> ConvertInternal(IProject project)
		{
			// Every published service document is yielded, even one with no versioned services, so
			// callers save all of them.
			foreach (var publishedServiceBase in project.GetDocuments<IPublishedServiceBase>(false, true))
			{
				foreach (var service in publishedServiceBase.VersionedServices)
				{
					// Each versioned service gets OptimizedXml set to false, whatever value it had
					// before.
					service.OptimizedXml = false;
				}
				// Yielded lazily: nothing is changed until the caller enumerates the result.
				yield return publishedServiceBase;
			}
		}
	}
}
