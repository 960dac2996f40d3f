/*
 * Models REST response handling that maps nothing: it reports Void as its data type and has no
 * model properties of its own.
 */
#nullable enable
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    [SelectableElement]
    [ModelClass("Rest", "NoResponseHandling", SdkName = "Rest$NoResponseHandling")]
    public sealed class NoResponseHandling : RestOperationResponseHandling
    {
        /// <summary>
        /// A plain list with no ModelProperty attribute; it starts empty.
        /// </summary>
        public List<IElement> SkippedElements { get; } = [];

        public override DataType DataType => DataType.Void;

        public NoResponseHandling(IDocumentObject container) : base(container)
        {
        }

        public override string GetHelpPageName() => "consumed-rest-service";
    }
}
