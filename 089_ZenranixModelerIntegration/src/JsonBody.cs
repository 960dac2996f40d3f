/*
 * Models a REST request body held as a single undo-aware string, owned by a RestOperationMethod
 * and initialised from DEFAULT_VALUE by the constructor.
 */
#nullable enable
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("Rest", "JsonBody", SdkName = "Rest$JsonBody")]
    public sealed class JsonBody : Body
    {
        [ModelProperty("Value", RetentionType.Persistent, SdkName = "value")]
        public string Value
        {
            get => _value.Value;
            // The setter stores any string as given, with no null check or re-parenting, because a
            // string has no container to set.
            set => _value.Value = value;
        }

        public const string DEFAULT_VALUE = "";

        private readonly UndoAware<string> _value;

        public JsonBody(RestOperationMethod container) : base(container)
        {
            _value = new UndoAware<string>(this, DEFAULT_VALUE);
        }

        public override string GetHelpPageName() => "consumed-rest-service";
    }
}
