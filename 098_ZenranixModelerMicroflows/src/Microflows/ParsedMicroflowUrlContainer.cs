/*
 * Adapts URL parsing to a microflow. Query-string parameters are kept in the microflow's
 * UrlSearchParameterIds list and are matched by parameter name when added or removed. Route and ID
 * segments refer to microflow parameters through local identifiers built from the parameter name
 * in UrlContainer.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Url;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Microflows
{
	public class ParsedMicroflowUrlContainer : ParsedUrlContainer
	{
		private Microflow Microflow { get; }

		public ParsedMicroflowUrlContainer(Microflow microflow) : base(microflow)
		{
			this.Microflow = microflow;
		}
		
		public override void AddToQueryStringParameters(ICallableDocumentParameter parameter)
		{
			// Matching is by name, so adding an already listed name does nothing. The cast throws
			// InvalidCastException if the identifier is not a MicroflowParameterIdentifier.
			if (Microflow.UrlSearchParameterIds.Any(id => id.Name == parameter.Name))
				return;

			Microflow.UrlSearchParameterIds.Add((MicroflowParameterIdentifier)parameter.Identifier);
		}

		public override void RemoveFromQueryStringParameters(ICallableDocumentParameter parameter)
		{
			// Only the first entry with a matching name is removed; a name that is not listed
			// leaves the list unchanged.
			var toRemove = Microflow.UrlSearchParameterIds.FirstOrDefault(id => id.Name == parameter.Name);

			if (toRemove != null)
			{
				Microflow.UrlSearchParameterIds.Remove(toRemove);
			}
		}

		public override IEnumerable<ICallableDocumentParameter> GetQueryStringParameters()
		{
			// Each stored identifier is resolved to a microflow parameter; entries that do not
			// resolve are left out rather than returned.
			return Microflow.UrlSearchParameterIds.SelectNotNull(p => TryResolve<IMicroflowParameter>(p));
		}

		public override bool SupportsQueryStringParameters => true;

		/// <summary>
		/// The wrapped URL segment names the parameter by name in UrlContainer and the attribute by
		/// its identifier.
		/// </summary>
		protected override IRouteSegment CreateParameterAttributeRouteSegment(ICallableDocumentParameter urlParameter, IAttr attribute)
		{
			return new ParameterAttributeRouteSegment(urlParameter, attribute, new MicroflowParameterAttributeUrlSegment(UrlContainer)
			{
				MicroflowParameterId = new LocalIdentifier<MicroflowParameter>(UrlContainer, urlParameter.Name),
				AttributeId = attribute.Identifier
			});
		}

		protected override IRouteSegment CreatePrimitiveRouteSegment(ICallableDocumentParameter parameter)
		{
			return new PrimitiveParameterRouteSegment(parameter, new MicroflowPrimitiveParameterUrlSegment(UrlContainer)
			{
				MicroflowParameterId = new LocalIdentifier<MicroflowParameter>(UrlContainer, parameter.Name)
			});
		}

		protected override UrlSegment CreateIdUrlSegment(string name)
		{
			return new ParameterIdUrlSegment(UrlContainer)
			{
				MicroflowParameterId = new LocalIdentifier<MicroflowParameter>(UrlContainer, name)
			};
		}

		/// <summary>
		/// Gives the type name of Microflow, that is "Microflow".
		/// </summary>
		protected override string ContainerType => typeof(Microflow).Name;
	}
}
