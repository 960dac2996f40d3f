/*
 * Gathers entities, enumerations, constants and microflows across the project's modules for Java
 * proxy generation. Each query takes the modules matching a ModuleTypeFilter, which defaults to
 * All, and flattens their documents into one sequence. The results are deferred LINQ queries, so
 * they read the project each time they are enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.JavaActions
{
	internal class JavaProxyDocumentRepository : IJavaProxyDocumentRepository
	{
		private readonly IProject project;

		public JavaProxyDocumentRepository([NotNull] IProject project)
		{
			// A null project is rejected here rather than failing later inside a query.
			if (project == null)
			{
				throw new ArgumentNullException("project");
			}

			this.project = project;
		}

		public IEnumerable<IEntity> GetEntities(
			ModuleTypeFilter moduleTypeFilter = ModuleTypeFilter.All)
		{
			// Entities come from each module's domain model, not from GetDocuments like the other
			// queries.
			return project
				.GetModules(moduleTypeFilter)
				.SelectMany(m => m.DomainModel.Entities);
		}

		public IEnumerable<IEnumeration> GetEnumerations(
			ModuleTypeFilter moduleTypeFilter = ModuleTypeFilter.All)
		{
			return project
				.GetModules(moduleTypeFilter)
				.SelectMany(m => m.GetDocuments<IEnumeration>());
		}

		public IEnumerable<IConstant> GetConstants(
			ModuleTypeFilter moduleTypeFilter = ModuleTypeFilter.All)
		{
			return project
				.GetModules(moduleTypeFilter)
				.SelectMany(m => m.GetDocuments<IConstant>());
		}

		public IEnumerable<IMicroflow> GetMicroflows(
			ModuleTypeFilter moduleTypeFilter = ModuleTypeFilter.All)
		{
			// Microflows whose return type kind is Binary are dropped from the result.
			return project
				.GetModules(moduleTypeFilter)
				.SelectMany(m => m.GetDocuments<IMicroflow>())
				.Where(microflow => microflow.ReturnType.Kind != DataTypeKind.Binary);
		}
	}
}
