/*
 * Shared object data types for system module entities, each built once from its identifier,
 * together with the member names of the HTTP response and header entities that code refers to by
 * name.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration
{
    public static class SystemModuleDataTypes
    {
        public static readonly DataType FileDocumentType = DataType.Object(SystemModule.FileDocumentId);
        /// <summary>
        /// RestOperationParameterUpdater compares microflow parameter types against this type and
        /// the response type to skip request and response parameters.
        /// </summary>
        public static readonly DataType HttpRequestType = DataType.Object(SystemModule.HttpRequestId);
        public static readonly DataType HttpResponseType = DataType.Object(SystemModule.HttpResponseId);
        public static readonly DataType ODataResponseType = DataType.Object(SystemModule.ODataResponse);
        public static readonly DataType UserType = DataType.Object(SystemModule.UserId);

        public const string HTTP_RESPONSE_STATUS_CODE = "StatusCode";
        public const string HTTP_RESPONSE_REASON_PHRASE = "ReasonPhrase";

        public const string HTTP_HEADERS_ASSOCIATION = "HttpHeaders";
        public const string HTTP_HEADER_KEY = "Key";
        public const string HTTP_HEADER_VALUE = "Value";
    }
}
