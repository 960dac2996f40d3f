/*
 * Wraps one element that describes a simple operation parameter. Path, primitive type, optionality
 * and nillability are read from that element on each access, and the header flag comes from the
 * constructor. The owning operation is used only for the debugger text.
 */
using System.Diagnostics;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
    [DebuggerDisplay("{DebuggerDisplay, nq}")]
    public class SimpleParameterInfo : ISimpleParameterInfo
    {
        private readonly IElement element;
        private readonly bool isHeaderParameter;
        private readonly IOperationInfo operationInfo;

        /// <summary>
        /// Arguments are stored as given; a null element fails at the first property read.
        /// </summary>
        public SimpleParameterInfo(IOperationInfo operationInfo, IElement element, bool isHeaderParameter)
        {
            this.element = element;
            this.isHeaderParameter = isHeaderParameter;
            this.operationInfo = operationInfo;
        }

        public IElementPath Path
        {
            get
            {
                return element.Path;
            }
        }

        public XmlPrimitiveType Type
        {
            get
            {
                return element.XmlPrimitiveType;
            }
        }

        public bool IsOptional
        {
            get
            {
                return element.IsOptional;
            }
        }

        public bool Nillable
        {
            get
            {
                return element.Nillable;
            }
        }

        public bool IsHeaderParameter
        {
            get
            {
                return isHeaderParameter;
            }
        }

        /// <summary>
        /// Builds text such as SimpleParameter Operation=X (header) Element=Y, where X is the
        /// operation name and Y is the element's own debugger text. The header suffix appears only
        /// for header parameters.
        /// </summary>
        [UsedImplicitly]
        public string DebuggerDisplay
        {
            get
            {
                string result = string.Format("SimpleParameter Operation={0}", operationInfo.Name);

                if (isHeaderParameter)
                {
                    result += " (header)";
                }

                result += string.Format(" Element={0}", element.DebuggerDisplay);
                return result;
            }
        }
    }
}
