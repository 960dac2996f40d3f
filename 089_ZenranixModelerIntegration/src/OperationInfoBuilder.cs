/*
 * Turns one WSDL operation, read through System.Web.Services.Description, into an IOperationInfo
 * for SOAP calls, or gives null when the operation can't be supported. Create hands a new
 * OperationInfo to BuildContents. BuildContents resolves the operation's binding, SOAP style and
 * input/output messages, then fills in the optional request header, the request body and, when the
 * binding has an output, the response. BuildGeneral chooses RPC or document handling for each of
 * these: RPC fills a wrapper element named after the operation, while document style takes the
 * qualified name of the single part's element. Failures append a reason, prefixed with the
 * operation name, to the shared messages list and unwind as false or null.
 */
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Integration.DataContract;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services.Description;
using System.Xml;
using System.Xml.Schema;

namespace Zenranix.Modeler.Integration
{
    public static class OperationInfoBuilder
    {
        /// <summary>
        /// Returns null only when BuildContents fails, and the reasons are then in messages.
        /// Problems found while building the response are reported as well, but the operation is
        /// still returned.
        /// </summary>
        public static IOperationInfo Create(IServiceInfo container, ServiceDescriptionCollection sdCollection, Operation operation, Binding binding, SoapStyle defaultStyle, CompiledWsdl compiledWsdl, IList<string> messages)
        {
            var operationInfo = new OperationInfo(container);
            if (!BuildContents(operationInfo, sdCollection, operation, binding, defaultStyle, compiledWsdl, messages))
                return null;
            
            return operationInfo;
        }

        private static bool BuildContents(OperationInfo operationInfo, ServiceDescriptionCollection sdCollection, Operation operation, Binding binding, SoapStyle defaultStyle, CompiledWsdl compiledWsdl, IList<string> messages)
        {
            // Set first so that every later AddMessage call can prefix its reason with the
            // operation name.
            operationInfo.Name = operation.Name;
            operationInfo.Documentation = operation.Documentation;
            var operationBinding = FindOperationBinding(binding, operation.Name);
            if (operationBinding == null)
            {
                AddMessage(operationInfo, messages, "Missing operation binding.");
                return false;
            }

            SoapOperationBinding soapOperationBinding = null;
            // If the operation binding carries several SOAP operation extensions, the last one
            // wins.
            foreach (var extension in operationBinding.Extensions)
            {
                if (extension is SoapOperationBinding)
                {
                    soapOperationBinding = (SoapOperationBinding)extension;
                }
            }
            if (soapOperationBinding == null)
            {
                AddMessage(operationInfo, messages, "Missing SOAP operation binding.");
                return false;
            }

            operationInfo.SoapAction = soapOperationBinding.SoapAction;

            // Only an explicit Document or Rpc style on the operation binding overrides the
            // caller's defaultStyle.
            SoapStyle soapStyle;
            if (soapOperationBinding.Style == SoapBindingStyle.Document)
                soapStyle = SoapStyle.Document;
            else if (soapOperationBinding.Style == SoapBindingStyle.Rpc)
                soapStyle = SoapStyle.Rpc;
            else
                soapStyle = defaultStyle;

            Message outMessage, inMessage;
            // The output message may come back null; only a missing input message stops the build
            // here.
            if (!LookUpInputAndOutputMessages(operationInfo, sdCollection, operation, messages, out outMessage, out inMessage))
                return false;

            // Build messages.
            bool hasSoapBodyBinding = false;
            bool hasSoapHeaderBinding = false;
            string[] bodyPartNames = null;
            XmlQualifiedName headerMessageName = null;
            string headerPartName = null;
            // A later body or header extension replaces an earlier one's values. A null Parts list
            // on the body binding is passed on as is, and ResolveMessageParts later reads it as
            // every part of the message.
            foreach (var extension in operationBinding.Input.Extensions)
            {
                if (extension is SoapBodyBinding)
                {
                    var soapBodyBinding = (SoapBodyBinding)extension;
                    bodyPartNames = soapBodyBinding.Parts;
                    operationInfo.RequestBodyEncoded = (soapBodyBinding.Use == SoapBindingUse.Encoded);
                    hasSoapBodyBinding = true;
                }
                else if (extension is SoapHeaderBinding)
                {
                    var soapHeaderBinding = (SoapHeaderBinding)extension;
                    headerMessageName = soapHeaderBinding.Message;
                    headerPartName = soapHeaderBinding.Part;
                    operationInfo.RequestHeaderEncoded = (soapHeaderBinding.Use == SoapBindingUse.Encoded);
                    hasSoapHeaderBinding = true;
                }
            }
            if (!hasSoapBodyBinding)
            {
                AddMessage(operationInfo, messages, "No SOAP body found in the input message binding.");
                return false;
            }
            // A header binding is optional, but once present, both its message and its named part
            // must exist. A header binding without a part name is reported the same way as a
            // missing part.
            if (hasSoapHeaderBinding)
            {
                var headerMessage = ServiceDescriptionCollectionUtil.FindMessage(sdCollection, headerMessageName);
                if (headerMessage == null)
                {
                    AddMessage(operationInfo, messages, "Message '{0}' specified in SOAP header was not found.", headerMessageName.Name);
                    return false;
                }

                MessagePart headerMessagePart = headerPartName == null ? null : headerMessage.Parts[headerPartName];
                if (headerMessagePart == null)
                {
                    AddMessage(operationInfo, messages, "Part '{0}' was not found in message '{1}'.", headerPartName, headerMessageName.Name);
                    return false;
                }

                if (!BuildRequestHeader(operationInfo, headerMessagePart, soapStyle, operationBinding, compiledWsdl, messages))
                    return false;
            }

            // The body is built after the header, so a header failure stops the build before any
            // body data is recorded.
            if (!BuildRequestBody(operationInfo, inMessage, soapStyle, bodyPartNames, operationBinding, compiledWsdl, messages))
                return false;

            bool hasReturnType = false;
            // Replaced by the output body binding's Parts, which may be null; a null list selects
            // every part of the output message.
            string[] returnBodyMessageParts = new string[0];
            // Without an output binding no response is built, and the operation is still accepted.
            if (operationBinding.Output != null)
            {
                foreach (var extension in operationBinding.Output.Extensions)
                {
                    if (extension is SoapBodyBinding)
                    {
                        var soapBodyBinding = (SoapBodyBinding)extension;
                        returnBodyMessageParts = soapBodyBinding.Parts;
                        hasReturnType = true;
                    }
                }
                if (!hasReturnType)
                {
                    AddMessage(operationInfo, messages, "No SOAP body found in the output message binding.");
                    return false;
                }
                else
                {
                    // Problems found here are only reported. BuildReturnType returns nothing, so
                    // the operation is accepted without a ResponseBodyElementName.
                    BuildReturnType(operationInfo, outMessage, soapStyle, returnBodyMessageParts, operationBinding, compiledWsdl, messages);
                }
            }
            return true;
        }


        private static bool LookUpInputAndOutputMessages(IOperationInfo operationInfo, ServiceDescriptionCollection sdCollection, Operation operation, IList<string> messages, 
            out Message outputMessage, out Message inputMessage)
        {
            inputMessage = null;
            outputMessage = null;
            // If the operation lists several inputs or outputs, the last one of each kind is kept.
            foreach (OperationMessage operationMessage in operation.Messages)
            {
                if (operationMessage is OperationInput)
                {
                    inputMessage = ServiceDescriptionCollectionUtil.FindMessage(sdCollection, operationMessage.Message);
                }
                else if (operationMessage is OperationOutput)
                {
                    outputMessage = ServiceDescriptionCollectionUtil.FindMessage(sdCollection, operationMessage.Message);
                }
            }

            // A missing output is not an error at this point, because BuildReturnType skips a null
            // message.
            if (inputMessage == null)
            {
                AddMessage(operationInfo, messages, "No input message found.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Operations are matched by name only, so when several share a name, the first in the
        /// binding's order is used.
        /// </summary>
        private static OperationBinding FindOperationBinding(Binding binding, string operationName)
        {
            foreach (OperationBinding operationBinding in binding.Operations)
            {
                if (operationBinding.Name == operationName)
                    return operationBinding;
            }
            return null;
        }

        private static string BuildGeneral(IOperationInfo operationInfo, IList<MessagePart> messageParts, bool isResponse, SoapStyle soapStyle, RpcOperationElement rpcOperationElement, string messageName, string operationNamespace, CompiledWsdl compiledWsdl, IList<string> messages)
        {
            // RPC yields the wrapper element name and document style the single part's element
            // name. Null from either means failure, and a reason has already been added, except
            // for a document-style response with no parts.
            if (soapStyle == SoapStyle.Rpc)
            {
                return CreateRpcMessageParts(operationInfo, messageParts, isResponse, rpcOperationElement, messageName, operationNamespace, compiledWsdl, messages);
            }
            else
            {
                return GetOperationName(operationInfo, messageParts, isResponse, messageName, compiledWsdl, messages);
            }
        }

        private static bool BuildRequestHeader(IOperationInfo operationInfo, MessagePart messagePart, SoapStyle soapStyle, OperationBinding operationBinding, CompiledWsdl compiledWsdl, IList<string> messages)
        {
            // The header has exactly one part, wrapped in a one-item list so it can share the
            // body's RPC and document logic.
            var headerNamespace = operationBinding.FindRequestHeaderNamespace();
            string elementName = BuildGeneral(
                operationInfo, 
                ListUtil.New(messagePart),
                false, 
                soapStyle,
                operationInfo.RequestHeaderRpcElement,
                messagePart.Message.Name,
                headerNamespace,
                compiledWsdl,
                messages);
            if (elementName == null)
                return false;

            operationInfo.RequestHeaderElementName = elementName;
            // Records the part's name and its XSD type as text. The header keeps a single
            // PartEncoding, while the body gets one per part.
            operationInfo.RequestHeaderPartEncoding = new PartEncoding(operationInfo)
            {
                PartName = messagePart.Name,
                PartXsdType = messagePart.Type.ToString()
            };
            return true;
        }

        private static bool BuildRequestBody(IOperationInfo operationInfo, Message message, SoapStyle soapStyle, IEnumerable<string> bodyPartNames, OperationBinding operationBinding, CompiledWsdl compiledWsdl, IList<string> messages)
        {
            // bodyPartNames selects the parts and sets their order; null takes all parts in
            // message order.
            var messageParts = ResolveMessageParts(operationInfo, message, bodyPartNames, messages);
            if (messageParts == null)
                return false;
            var bodyNamespace = operationBinding.FindRequestBodyNamespace();
            string elementName = BuildGeneral(
                operationInfo,
                messageParts,
                false,
                soapStyle,
                operationInfo.RequestBodyRpcElement,
                message.Name,
                bodyNamespace,
                compiledWsdl,
                messages);
            if (elementName == null)
                return false;

            operationInfo.RequestBodyElementName = elementName;

            // Encodings are added only after the element name has been resolved, one per part in
            // the resolved order.
            foreach (var messagePart in messageParts)
            {
                var partEncoding = new PartEncoding(operationInfo)
                {
                    PartName = messagePart.Name,
                    PartXsdType = messagePart.Type.ToString()
                };
                operationInfo.AddRequestBodyPartEncoding(partEncoding);
            }

            return true;
        }

        private static void BuildReturnType(IOperationInfo operationInfo, Message message, SoapStyle soapStyle, IEnumerable<string> bodyPartNames, OperationBinding operationBinding, CompiledWsdl compiledWsdl, IList<string> messages)
        {
            if (message == null)
                return;

            // Every failure here just returns and leaves ResponseBodyElementName unset. The reason
            // is in messages, except for a document-style response with no parts, which is treated
            // as having no return value.
            var MessageParts = ResolveMessageParts(operationInfo, message, bodyPartNames, messages);
            if (MessageParts == null)
                return;
            var returnTypeNamespace = operationBinding.FindReturnTypeNamespace();
            string elementName = BuildGeneral(
                operationInfo,
                MessageParts,
                true,
                soapStyle,
                operationInfo.ResponseBodyRpcElement,
                message.Name,
                returnTypeNamespace,
                compiledWsdl,
                messages);
            if (elementName == null)
                return;

            operationInfo.ResponseBodyElementName = elementName;
        }

        private static List<MessagePart> ResolveMessageParts(IOperationInfo operationInfo, Message message, IEnumerable<string> messagePartNames, IList<string> messages)
        {
            // Named parts are looked up in binding order; a name the message lacks is reported and
            // gives null.
            var messageParts = messagePartNames == null ? message.Parts.Cast<MessagePart>().ToList() : messagePartNames.Select(n => message.Parts[n]).ToList();
            if (messageParts.Contains(null))
            {
                AddMessage(operationInfo, messages, "A part listed in the SOAP body binding was not found in message '{0}'.", message.Name);
                return null;
            }
            return messageParts;
        }

        private static string CreateRpcMessageParts(IOperationInfo operationInfo, IEnumerable<MessagePart> messageParts, bool isResponse, RpcOperationElement rpcOperationElement, string messageName, string operationNamespace, CompiledWsdl compiledWsdl, IList<string> messages)
        {
            // The wrapper name is the namespace, a colon and the operation name; without a
            // namespace it uses the TargetNamespace of operationInfo.Container.Container. For
            // example, namespace urn:shop and operation GetItem give urn:shop:GetItem, and
            // urn:shop:GetItemResponse for the response.
            var messageName2 = (operationNamespace ?? operationInfo.Container.Container.TargetNamespace) + ":" + operationInfo.Name;
            if (isResponse)
            {
                messageName2 += "Response";
            }
            // The name is set before any part is checked, so parts added before a failing part
            // stay on rpcOperationElement when null is returned.
            rpcOperationElement.Name = messageName2;
            foreach (var messagePart in messageParts)
            {
                var rpcMessagePartElement = new RpcMessagePartElement(rpcOperationElement)
                {
                    PartName = messagePart.Name,
                };
                // A part that names an element must find that element in the compiled WSDL.
                // Otherwise the part's type must be a built-in XSD type or a type defined there.
                if (messagePart.Element != null && !messagePart.Element.IsEmpty)
                {
                    if (compiledWsdl.FindElement(messagePart.Element) == null)
                    {
                        AddMessage(operationInfo, messages, "Element '{0}' in message part '{1}' of message '{2}' was not found.", messagePart.Element.Name, messagePart.Name, messageName);
                        return null;
                    }
                    rpcMessagePartElement.ElementName = messagePart.Element.ToString();
                }
                else
                {
                    // Built-in XSD types need no schema lookup; only types that map to
                    // PrimitiveType.Unknown are searched in the compiled WSDL.
                    if (XmlSchemaUtil.FromBuiltInXsdType(messagePart.Type) == PrimitiveType.Unknown
                        && compiledWsdl.FindType(messagePart.Type) == null)
                    {
                        AddMessage(operationInfo, messages, "Type '{0}' in message part '{1}' of message '{2}' was not found.", messagePart.Type.Name, messagePart.Name, messageName);
                        return null;
                    }
                    rpcMessagePartElement.TypeName = messagePart.Type.ToString();
                }
                rpcOperationElement.AddRpcMessagePartElement(rpcMessagePartElement);
            }
            return rpcOperationElement.Name;
        }

        private static string GetOperationName(IOperationInfo operationInfo, IList<MessagePart> messageParts, bool isResponse, string messageName, CompiledWsdl compiledWsdl, IList<string> messages)
        {
            // A document-style response without parts means there is no return value. It gives
            // null without a message, so BuildReturnType leaves the response unset without
            // reporting anything.
            if (isResponse && !messageParts.Any())
            {
                return null;
            }
            else if (messageParts.Count != 1)
            {
                AddMessage(operationInfo, messages, "Expecting a single part in message '{0}' when using the 'document' SOAP binding style.", messageName);
                return null;
            }
            else
            {
                var part = messageParts[0];
                // Document style needs an element reference; a part declared with a type is
                // rejected even when that type exists.
                if (part.Element != null && !part.Element.IsEmpty)
                {
                    /* Use the element name as operation name. */
                    var element = compiledWsdl.FindElement(part.Element);
                    if (element != null)
                    {
                        // The element's XmlQualifiedName in its namespace:name text form becomes
                        // the body, header or response element name.
                        return element.QualifiedName.ToString();
                    }
                    else
                    {
                        AddMessage(operationInfo, messages, "Element '{0}' in message part '{1}' of message '{2}' was not found.", 
                            part.Element.Name, part.Name, part.Message.Name);
                        return null;
                    }
                }
                else
                {
                    AddMessage(operationInfo, messages, "Expecting element instead of type in message part '{0}' of message '{1}'.", 
                        part.Name, part.Message.Name);
                    return null;
                }
            }
        }

        private static void AddMessage(IOperationInfo operationInfo, ICollection<string> messages, string reason, params object[] parameters)
        {
            // For example, operation GetItem with reason "No input message found." adds
            // "Unsupported operation 'GetItem': No input message found.". The reason is a format
            // string filled from parameters.
            messages.Add("Unsupported operation '" + operationInfo.Name + "': " + string.Format(reason, parameters));
        }
    }
}
