/*
 * Describes one operation of an imported web service and is owned by an IServiceInfo. It holds the
 * schema and XML elements of the request header, request body and response body, their RPC forms
 * and element names, encoding flags, part encodings and the SOAP action. Request parameters come
 * in simple and complex groups, and each group is queried for header or body through a bool flag,
 * with matching CanUse checks. A primitive return value is described by its path and type, and the
 * optimized response element can be turned off.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [ModelInterface("WebServices", "OperationInfo")]
    public interface IOperationInfo
        : IDocumentObject<IServiceInfo>
        , INamedDocumentObject
    {
        /// <summary>
        /// These two describe the primitive return value; HasPrimitiveReturnType below tells
        /// whether one exists.
        /// </summary>
        IElementPath GetPrimitiveReturnPath();
        DataType GetPrimitiveReturnType();

        ISchemaElement RequestHeaderSchemaElement { get; }
        IXmlElement RequestHeaderElement { get; }
        ISchemaElement RequestBodySchemaElement { get; }
        IXmlElement RequestBodyElement { get; }
        IXmlElement ResponseBodyElement { get; }
        ISchemaElement ResponseBodySchemaElement { get; }
        IElement OptimizedResponseElement { get; }

        bool HasPrimitiveReturnType { get; }
        ImportedWebServiceIdentifier ImportedWebServiceIdentifier { get; }

        void AddRequestBodyPartEncoding(PartEncoding partEncoding);

        /// <summary>
        /// isHeader picks the header or the body, and the same flag appears on the parameter
        /// queries and on GetRequestElement below.
        /// </summary>
        bool CanUseSimpleRequestMapping(bool isHeader);
        bool CanUseComplexRequestMapping(bool isHeader);

        IEnumerable<IParameterInfo> GetSimpleParameters(bool isHeaderParameter);
        /// <summary>
        /// Simple parameters are found by element path, while complex ones are found by parameter
        /// name.
        /// </summary>
        IParameterInfo FindSimpleParameter(IElementPath parameterPath , bool isHeaderParameter);

        IEnumerable<IParameterInfo> GetComplexParameters(bool isHeaderParameter);
        IParameterInfo FindComplexParameter(string parameterName , bool isHeaderParameter);

        IElement GetRequestElement(bool isHeader);

        bool DisallowOptimizedResponseElement { get; set; }
        bool IsOneWay { get; }


        /// <summary>
        /// Part encodings can only be read through this read-only list here, and
        /// AddRequestBodyPartEncoding is the only way this interface offers to add one.
        /// </summary>
        Utility.ReadOnlyList<IPartEncoding> RequestBodyPartEncodings { get; }
        string Documentation { get; set; }
        string SoapAction { get; set; }
        RpcOperationElement RequestHeaderRpcElement { get; set; }
        RpcOperationElement RequestBodyRpcElement { get; set; }
        RpcOperationElement ResponseBodyRpcElement { get; set; }

        string RequestHeaderElementName { get; set; }
        bool RequestHeaderEncoded { get; set; }
        IPartEncoding RequestHeaderPartEncoding { get; set; }
        bool RequestBodyEncoded { get; set; }
        string RequestBodyElementName { get; set; }
        string ResponseBodyElementName { get; set; }
    }
}
