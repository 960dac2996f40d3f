/*
 * Supplies project access and data set parameters while OQL is checked, forwarding GetProject to
 * the wrapped context. Parameters are indexed by name, and ViewEntityId being set marks the query
 * as belonging to a view entity.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataStorage.DataSets;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using System.Collections.Generic;

namespace Zenranix.Modeler.Oql
{
	public class OqlQueryContext : IHasContext
	{
		private IHasContext context;
		private readonly Dictionary<string, IDataSetParameter> parameters;

		public OqlQueryContext(IHasContext context)
		{
			this.context = context;
			parameters = new Dictionary<string, IDataSetParameter>();
		}
		public bool ViewEntity => ViewEntityId != null;
		public EntityIdentifier? ViewEntityId { get; init; }

		public OqlQueryContext(IHasContext context, IEnumerable<IDataSetParameter>? parameters) : this(context)
		{
			if (parameters != null)
			{
				foreach (var parameter in parameters)
				{
					AddParameter(parameter);
				}
			}
		}

		/// <summary>
		/// A name added twice is kept with a null value. FindParameter then returns null for it,
		/// while GetParameters still yields that null entry.
		/// </summary>
		private void AddParameter(IDataSetParameter parameter)
		{
			if (parameters.ContainsKey(parameter.Name))
			{
				// multiple parameters with the same name
				parameters[parameter.Name] = null!;
			}
			else
			{
				parameters.Add(parameter.Name, parameter);
			}
		}

		public IDataSetParameter? FindParameter(string name)
		{
			parameters.TryGetValue(name, out var result);

			return result;
		}

		public IEnumerable<IDataSetParameter> GetParameters()
		{
			return parameters.Values;
		}

		public IProject? GetProject()
		{
			return context?.GetProject();
		}
	}
}
