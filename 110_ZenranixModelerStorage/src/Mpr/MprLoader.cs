using System;
using System.Collections.Generic;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Storage.Mpr
{
	/// <summary>
	/// The older name of IMprRepository, under which some callers take the repository.
	/// </summary>
	public interface IMprLoader : IMprRepository
	{
	}

	/// <summary>
	/// Static access to the .mpr repository for callers that read or copy single units of a file
	/// (for example another revision of the app file).
	/// </summary>
	public static class MprLoader
	{
		private static IMprRepository Repository => ServiceLocator.ObsoleteResolve<IMprRepository>();

		public static MprUnit LoadUnit(string filePath, Guid unitID) => Repository.LoadUnit(filePath, unitID);

		public static ICollection<MprUnit> GetChildren(string filePath, Guid unitID, bool loadContents) => Repository.GetChildren(filePath, unitID, loadContents);

		public static void InsertUnit(string filePath, MprUnit sourceUnit) => Repository.InsertUnit(filePath, sourceUnit);

		public static void UpdateUnitContents(string filePath, MprUnit sourceUnit) => Repository.UpdateUnitContents(filePath, sourceUnit);
	}
}
