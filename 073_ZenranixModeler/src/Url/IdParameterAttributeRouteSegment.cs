/*
 * Route segment for a parameter's Id attribute: it renders as {Name}, or as {Name/Id} when the Id
 * section was written out, gives a fixed numeric sample value and reports only the parameter's
 * identifier.
 */
using Zenranix.Modeler.CallableDocument;
using System.Collections.Generic;

namespace Zenranix.Modeler.Url
{
    public class IdParameterAttributeRouteSegment : IParameterAttributeRouteSegment
    {
        public ICallableDocumentParameter UrlParameter { get; }
        public UrlSegment UrlSegment { get; }
        public bool HasExplicitIdSection { get; }

        public IdParameterAttributeRouteSegment(ICallableDocumentParameter parameter, UrlSegment urlSegment, bool hasExplicitIdSection)
        {
            UrlParameter = parameter;
            UrlSegment = urlSegment;
            HasExplicitIdSection = hasExplicitIdSection;
        }

        public string AttributeName()
        {
            return "Id";
        }

        public string GenerateExample()
        {
            return "12345678";
        }

        public override string ToString()
        {
			if (!HasExplicitIdSection)
			{
				// The triple braces in the interpolated string emit literal braces around the
				// name, so a parameter named order gives {order}.
				return $"{{{UrlParameter.Name}}}";
			}

			// With the explicit section, the same parameter gives {order/Id}.
			return $"{{{UrlParameter.Name}/{AttributeName()}}}";
        }

		public string GenerateExampleValue()
		{
			return "12345678";
		}

		public IEnumerable<Common.Identifier> CollectIdentifiers()
		{
			return new List<Common.Identifier> { UrlParameter.Identifier };
		}
	}
}
