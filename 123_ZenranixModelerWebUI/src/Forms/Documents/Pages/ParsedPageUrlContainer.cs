/*
 * Turns a page's URL into route and URL segments, where attribute and id segments point at page
 * parameters by name within the URL container. Pages accept no query-string parameters, so adding
 * and removing do nothing and the returned list is always empty.
 */
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Url;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Pages;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Pages
{
	public class ParsedPageUrlContainer : ParsedUrlContainer
	{
		public ParsedPageUrlContainer( IHasUrl page ) : base( page ) { }

		protected override IRouteSegment CreateParameterAttributeRouteSegment( ICallableDocumentParameter urlParameter, IAttr attribute )
		{
			// The URL segment names the parameter through a local identifier built from its name
			// in this container, and records the attribute by its identifier.
			return new ParameterAttributeRouteSegment( urlParameter, attribute, new ParameterAttributeUrlSegment( UrlContainer )
			{
				PageParameterId = new LocalIdentifier<PageParameter>( UrlContainer, urlParameter.Name ),
				AttributeId = attribute.Identifier
			} );
		}

		/// <summary>
		/// Each primitive parameter becomes an error segment here instead of a value segment.
		/// </summary>
		protected override IRouteSegment CreatePrimitiveRouteSegment( ICallableDocumentParameter parameter )
		{
			return new ErrorParameterRouteSegment(UrlContainer, parameter.Name, true, true);
		}

		protected override UrlSegment CreateIdUrlSegment( string name )
		{
			return new ParameterIdUrlSegment( UrlContainer )
			{
				PageParameterId = new LocalIdentifier<PageParameter>( UrlContainer, name )
			};
		}

		protected override string ContainerType => "Page";

		public override void AddToQueryStringParameters( ICallableDocumentParameter parameter )
		{

		}

		public override void RemoveFromQueryStringParameters( ICallableDocumentParameter parameter )
		{

		}

		public override System.Collections.Generic.IEnumerable<ICallableDocumentParameter> GetQueryStringParameters()
		{
			return new System.Collections.Generic.List<ICallableDocumentParameter>();
		}

		public override bool SupportsQueryStringParameters => false;
	}


}
