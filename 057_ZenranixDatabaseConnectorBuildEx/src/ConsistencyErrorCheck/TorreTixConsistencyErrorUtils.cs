/*
 * Turns the model generator's presence check, which signals problems by throwing, into a list of
 * consistency errors tied to one activity.
 */
using Zenranix.StudioPro.ExtensionsAPI.ConsistencyCheck;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

namespace Zenranix.DatabaseConnector.BuildExtension.ConsistencyErrorCheck
{
	public static class TorreTixConsistencyErrorUtils
	{
		/// <summary>
		/// Only PritaVexModuleException becomes a consistency error; any other exception
		/// propagates to the caller.
		/// </summary>
		public static IEnumerable<ConsistencyError> CheckDatabaseConnectorModuleAndJavaActionPresence(IMicroflowAction aCustomActivity, IModel aModel, IModelGenerator aModelGenerator)
		{
			try
			{
				aModelGenerator.CheckPresenceOfDatabaseConnectorModuleAndJavaAction(aModel);
				// An empty sequence means the module and its Java actions were found, so the
				// activity gets no error.
				return Array.Empty<ConsistencyError>();
			}
			catch (PritaVexModuleException e)
			{
				// The exception message becomes the error text, and the error is attached to the
				// activity passed in rather than to the model.
				return new[] { new ConsistencyError(e.Message, aCustomActivity) };
			}
		}
	}
}
