/*
 * Exposes one opened project through the extension API's model interface by wrapping storage
 * objects in proxies, creating new elements and units, finding units by id and running one
 * transaction at a time. Every proxy comes from the single ProxyCache built in the constructor,
 * which is given GetRunningTransaction so that proxies ask for the current transaction only when
 * they need it. The shared state is currentTransaction. It is replaced by compare-exchange in
 * StartTransaction and read by the two checks below it, and a modification is accepted only while
 * the transaction StartTransaction returned is still running.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Extension.Loader.ModelProxies.Transactions;
using Zenranix.Modeler.Extension.Model;
using Zenranix.Modeler.Extension.Model.Projects;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using IProject = Zenranix.Modeler.Extension.Model.Projects.IProject;
using IModelProxy = Zenranix.Modeler.Extension.Model.IModel;

namespace Zenranix.Modeler.Extension.Loader.ModelProxies
{
	internal class ModelProxy : IModelProxy
	{
		private readonly IUnitSaver unitSaver;

		/// <summary>
		/// Holds the transaction started last, which may already be finished; it is volatile so
		/// each reader sees the latest swap.
		/// </summary>
		[CanBeNull]
		private volatile ProxyTransaction currentTransaction;

		public Core.IProject Project { get; }
		public string ExtensionName { get; }
		public ProxyCache ProxyCache { get; }

		public ModelProxy(Core.IProject project, IUnitSaver unitSaver, string extensionName)
		{
			this.unitSaver = unitSaver;
			Project = project;
			ExtensionName = extensionName;
			// The method group is passed rather than a transaction, so the running transaction is
			// looked up afresh on each request.
			ProxyCache = new ProxyCache(project, GetRunningTransaction);
		}

		/// <summary>
		/// The project goes through the same cache, so repeated reads return the same proxy object.
		/// </summary>
		public IProject Root => ProxyHelpers.ProxyAs<IProject>(Project, ProxyCache);

		public T CreateElement<T>() where T : class, IElement
		{
			// Only interfaces from the assembly containing this class are accepted; an interface
			// from any other assembly fails here before any lookup.
			if (typeof(T).Assembly != Assembly.GetExecutingAssembly())
				throw new NotSupportedException($"{typeof(T)} is not a valid Zenranix.Modeler.Extension type.");

			var modelObject =
				ProxiesTypeCache.CreateModelElementFor<T>();

			// No value means no proxy class in the type map has T as its API interface.
			if (!modelObject.HasValue)
				throw new ArgumentOutOfRangeException($"{typeof(T)} is not a valid concrete element type.");

			return ProxyHelpers.ProxyAs<T>(modelObject.Value, ProxyCache);
		}

		public T CreateUnit<T>() where T : class, IAbstractUnit
		{
			if (typeof(T).Assembly != Assembly.GetExecutingAssembly())
				throw new NotSupportedException($"{typeof(T)} is not a valid Zenranix.Modeler.Extension type.");

			var modelObject =
				ProxiesTypeCache.CreateModelUnitFor<T>();

			// Besides unmapped interfaces, this also catches the project's own interface, which
			// CreateModelUnitFor refuses to create.
			if (!modelObject.HasValue)
				throw new ArgumentOutOfRangeException($"{typeof(T)} is not a valid concrete unit type.");

			return ProxyHelpers.ProxyAs<T>(modelObject.Value, ProxyCache);
		}

		public bool TryGetAbstractUnitById(string abstractUnitId, out IAbstractUnit abstractUnit)
		{
			abstractUnit = null;

			Validate.Precondition(Project != null, "A project must be opened.");
			Validate.StringArgument(abstractUnitId, nameof(abstractUnitId), "abstractUnitId must be provided.");

			// A malformed id throws; false is returned only for a well-formed GUID that matches
			// nothing.
			if (!Guid.TryParse(abstractUnitId, out Guid abstractUnitGUID))
				throw new ArgumentException("abstractUnitId is not valid.");

			// The project is matched against its own ID here because the storage-unit search below
			// covers other units.
			var modelObject = abstractUnitGUID == Project.ID
				? Project
				: Project.GetAllStorageObjects<IStorageUnit>().FirstOrDefault(d => d.ID == abstractUnitGUID);

			if (modelObject == null)
				return false;

			// None when the object's type has no proxy; throws InvalidCastException when its API
			// interface is not an IAbstractUnit.
			var proxiedAbstractUnit = modelObject.ProxyAsBase<IAbstractUnit>(ProxyCache);
			abstractUnit = proxiedAbstractUnit.ValueOrDefault();

			return proxiedAbstractUnit.HasValue;
		}

		public ITransaction StartTransaction(string description)
		{
			Validate.StringArgument(description, nameof(description));

			// The loop retries when another thread swapped currentTransaction between the read and
			// the compare-exchange; the unused new transaction is rolled back, and the next pass
			// fails the precondition if the winner is still running.
			while (true)
			{
				var runningTransaction = currentTransaction;
				// A null or finished transaction may be replaced; only a running one blocks.
				Validate.Precondition(runningTransaction?.Running != true, "Cannot start a new transaction, another transaction is already running. Use CommitTransaction, RollbackTransaction, or Dispose to complete it.");

				var newTransaction = new ProxyTransaction(description, Project, unitSaver);
				if (Interlocked.CompareExchange(ref currentTransaction, newTransaction, runningTransaction)
				    == runningTransaction)
					return newTransaction;

				newTransaction.Rollback();
			}
		}

		public void EnsureNoPendingTransaction()
		{
			Validate.Precondition(currentTransaction?.Running != true, "A transaction wasn't committed or rolled back, this is not allowed! Please use CommitTransaction, RollbackTransaction, or Dispose to complete it.");
		}

		private IProxyTransaction GetRunningTransaction()
		{
			var t = currentTransaction;
			// Reached through ProxyCache when a proxy needs a transaction; it throws when none was
			// started or the last one has finished.
			Validate.Precondition(t?.Running == true, "Model can be modified only inside a transaction. Please wrap your code with using(IModel.StartTransaction(\"description\"))");
			return t;
		}
	}
}
