/*
 * Extends a query parameter usage with an Included flag, so a single usage can switch an optional
 * query parameter on or off. The flag is undo-aware and starts as DEFAULT_INCLUDED, which is
 * false.
 */
#nullable enable
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("Rest", "OptionalQueryParameterUsage", SdkName = "Rest$OptionalQueryParameterUsage")]
    public sealed class OptionalQueryParameterUsage : QueryParameterUsage
    {
        [ModelProperty("Included", RetentionType.Persistent, SdkName = "included")]
        public bool Included
        {
            get => _included.Value;
            set => _included.Value = value;
        }

        public const bool DEFAULT_INCLUDED = false;

        private readonly UndoAware<bool> _included;

        /// <summary>
        /// The usage is owned by a QueryParameter, and the base constructor receives the same
        /// container.
        /// </summary>
        public OptionalQueryParameterUsage(QueryParameter container) : base(container)
        {
            _included = new UndoAware<bool>(this, DEFAULT_INCLUDED);
        }

        public override string GetHelpPageName() => "consumed-rest-service";
    }
}
