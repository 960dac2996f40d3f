/*
 * Parser node that turns date-part text into a DatePartType, matching enum member names without
 * regard to case.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Oql.Ast
{
    public class DatePartTypeParserNode : OqlAstNode
    {
        public DatePartType DatePartType { get; }

        protected internal DatePartTypeParserNode(string text)
        {
            // When the text does not parse, value keeps default(DatePartType) and that is stored.
            // IsDefined lets callers test the text first.
            Enum.TryParse(text, ignoreCase: true, out DatePartType value);
            DatePartType = value;
        }

        internal override List<OqlAstNode> GetChildren()
        {
            return new List<OqlAstNode>();
        }

        public static bool IsDefined(string text)
        {
            return text != null && Enum.TryParse(text, ignoreCase: true, out DatePartType _);
        }
    }
}
