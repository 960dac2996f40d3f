/*
 * Route segment that refers to one attribute of a URL parameter and renders as
 * {Parameter/Attribute}. Both example methods first check the attribute's data kind against
 * ParsedUrlContainer.AllowedTypes. They then choose a sample by attribute type: GenerateExample
 * gives a plain URL value, and GenerateExampleValue gives the same idea written as an expression
 * literal.
 */
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using System.Linq;
using System.Collections.Generic;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Url
{
    public class ParameterAttributeRouteSegment : IParameterAttributeRouteSegment
    {
        public ICallableDocumentParameter UrlParameter { get; }
        public IAttr Attribute { get; }
        public UrlSegment UrlSegment { get; }

        public ParameterAttributeRouteSegment(ICallableDocumentParameter parameter, IAttr attribute, UrlSegment urlSegment)
        {
            UrlParameter = parameter;
            Attribute = attribute;
            UrlSegment = urlSegment;
        }

        public string AttributeName()
        {
            return Attribute.Name;
        }

        public string GenerateExample()
        {
            if (!ParsedUrlContainer.AllowedTypes.Contains(Attribute.Type.GetDataType().Kind))
            {
                return "???";
            }

            // This is the fallback text: parameter Order with attribute Code gives my-order-code.
            // It is also used for an enumeration that has no values.
            var defaultValue = ("my-" + UrlParameter.Name + "-" + Attribute.Name).ToLower();
			return Attribute.Type switch
			{
				BooleanAttributeType bool_type => "true",
				DecimalAttributeType dec_type => "12345678",
				LongAttributeType long_type => "12345678",
				EnumerationAttributeType enum_type => enum_type.GetEnumerationValues().FirstOrDefault()?.Name ?? defaultValue,
				_ => defaultValue
			};
        }

        public override string ToString()
        {
			return $"{{{UrlParameter.Name}/{AttributeName()}}}";
        }

		public string GenerateExampleValue()
		{
			// This is the same allowed-kind check as in GenerateExample, but it returns a readable
			// message instead of ???.
			if (!ParsedUrlContainer.AllowedTypes.Contains(Attribute.Type.GetDataType().Kind))
			{
				return "Error: parameters of this type are not supported in URLs";
			}

			// String fallbacks and enumeration captions are wrapped in single quotes and booleans
			// become true(), so the result reads as an expression. An enumeration with no values
			// yields an empty quoted literal, and the whole fallback literal, quotes included, is
			// lowercased.
			return Attribute.Type switch
			{
				BooleanAttributeType bool_type => "true()",
				DecimalAttributeType dec_type => "12345678",
				LongAttributeType long_type => "12345678",
				EnumerationAttributeType enum_type => "'" + (enum_type.GetEnumerationValues().FirstOrDefault())?.CaptionText?.CurrentText + "'",
				_ => $"'my-{UrlParameter.Name}-{Attribute.Name}'".ToLower()
			};
		}

		public IEnumerable<Common.Identifier> CollectIdentifiers()
		{
			return new List<Common.Identifier> { UrlParameter.Identifier, Attribute.Identifier };
		}
	}
}
