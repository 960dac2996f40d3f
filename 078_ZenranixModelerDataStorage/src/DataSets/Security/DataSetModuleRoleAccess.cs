/*
 * Holds the data set access of a single module role. It keeps one parameter access entry per data
 * set parameter, and UpdateModel rebuilds that list by parameter name. GetAccessLevel combines the
 * per-parameter levels into one level. The allowed user roles are computed at runtime from the
 * project, and the module role is reported as a usage.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.DataStorage.DataSets.Security
{
	[ModelClass("DataSets", "DataSetModuleRoleAccess", SdkName = "DataSets$DataSetModuleRoleAccess")]
	public sealed class DataSetModuleRoleAccess : DocumentObject<DataSetAccess>, IHasUsages
	{
		private readonly UndoAwareList<DataSetParameterAccess> parameterAccessList;
		/// <summary>
		/// Stored identifier of the module role. It is null when the object is created through the
		/// parameterless-role constructor.
		/// </summary>
		private ModuleRoleIdentifier moduleRoleId;

		[ModelProperty("ParameterAccessList", RetentionType = RetentionType.Model, SdkName = "parameterAccessList")]
		public IList<DataSetParameterAccess> ParameterAccessList
		{
			get { return parameterAccessList; }
		}

		[ModelProperty("ModuleRole", RetentionType = RetentionType.Storage, Optional = true, SdkName = "moduleRole")]
		public ModuleRoleIdentifier ModuleRoleId
		{
			get { return moduleRoleId; }
			set { moduleRoleId = value; }
		}

		[ModelProperty("AllowedUserRoles", RetentionType = RetentionType.Runtime, SdkName = "allowedUserRoles")]
		private IList<UserRoleIdentifier> AllowedUserRoleIds
		{
			get { return GetAllowedUserRoleIds(); }
		}

		/// <summary>
		/// Computes, at each read, the user roles allowed for this single module role.
		/// </summary>
		private IList<UserRoleIdentifier> GetAllowedUserRoleIds()
		{
			return Zenranix.Modeler.Projects.ProjectUtil.ComputeAllowedUserRoles(GetProject(), ObjectUtil.Singleton(ModuleRoleId));
		}

		public AccessLevel GetAccessLevel()
		{
			var noAccess = true;
			var fullAccess = true;

			// Two containers up is the data set whose parameters are evaluated.
			var ds = Container.Container;

			for (var i = 0; i < ds.Parameters.Count; i++)
			{
				var param = ds.Parameters[i];
				// Relies on UpdateModel having created an entry for every parameter, because the
				// result is used without a null check.
				var access = FindParameterAccess(param.Name);

				var accessLevel = access.GetAccessLevel(param);

				switch (accessLevel)
				{
					case AccessLevel.No:
						noAccess = false;
						break;

					case AccessLevel.Full:
						fullAccess = false;
						break;

					case AccessLevel.Limited:
						noAccess = false;
						fullAccess = false;
						break;
				}
			}

			if (noAccess)
			{
				return AccessLevel.Full;
			}

			if (fullAccess)
			{
				return AccessLevel.No;
			}

			return AccessLevel.Limited;
		}

		/// <summary>
		/// Exact, case-sensitive name match; returns null when there is no entry.
		/// </summary>
		internal DataSetParameterAccess FindParameterAccess(string parameterName)
		{
			return parameterAccessList.FirstOrDefault(a => a.ParameterName == parameterName);
		}

		internal bool UpdateModel()
		{
			var modelChanged = false;

			// Update list of DataSetParameterAccess for each IDataSetParameter in DataSet
			var newParameterAccessList = new List<DataSetParameterAccess>();

			// Walks the data set's current parameters in order, reusing entries by name and
			// creating entries for new names. Entries for removed parameters are dropped.
			foreach (var parameter in Container.Container.Parameters)
			{
				var parameterAccess = FindParameterAccess(parameter.Name);

				if (parameterAccess == null)
				{
					parameterAccess = new DataSetParameterAccess(this, parameter.Name);
				}

				// do not include duplicate parameter names
				if (!newParameterAccessList.Contains(parameterAccess))
				{
					// first update this object
					modelChanged |= parameterAccess.UpdateModel(parameter);

					newParameterAccessList.Add(parameterAccess);
				}
			}

			// Order-sensitive comparison of names; the undo-aware list is replaced only when the
			// sequence differs.
			var parametersChanged = !newParameterAccessList.Select(dspa => dspa.ParameterName)
													   .SequenceEqual(parameterAccessList.Select(dspa => dspa.ParameterName));

			// then its children
			if (parametersChanged)
			{
				parameterAccessList.Clear();
				parameterAccessList.AddRange(newParameterAccessList);
			}

			return modelChanged || parametersChanged;
		}

		void IHasUsages.CollectUsages(AddUsageCallback addUsage)
		{
			addUsage(this, ModuleRoleId, "Module role", null, null, false, false);
		}

		public DataSetModuleRoleAccess(DataSetAccess container, ModuleRoleIdentifier moduleRoleId) : base(container)
		{
			parameterAccessList = new UndoAwareList<DataSetParameterAccess>(this);
			this.moduleRoleId = moduleRoleId;
		}

		[UsedImplicitly]
		private DataSetModuleRoleAccess(DataSetAccess container) : this(container, null)
		{
		}

		/// <summary>
		/// Reports the module role as a usage, passing different trailing flags to addUsage than
		/// the explicit interface implementation does.
		/// </summary>
		public void CollectUsages(AddUsageCallback addUsage)
		{
			addUsage(this, ModuleRoleId, "Module role", default, default, true);
		}
	}
}
