/*
 * Wraps one operation parameter, exposing its name, a type reference wrapped by the
 * EdmxTypeReferenceV4.Create factory, its nullability and its documentation.
 */
using Microsoft.OData.Edm;
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData.V4;

internal class EdmxOperationParameterV4 : EdmxElementV4, IEdmxOperationParameter
{
    private readonly IEdmOperationParameter operationParameter;

    public EdmxOperationParameterV4([NotNull] IEdmModel model, [NotNull] IEdmOperationParameter operationParameter) : base(model)
    {
        this.operationParameter = operationParameter;
    }

    public string Name => operationParameter.Name;

    public IEdmxTypeReference Type => EdmxTypeReferenceV4.Create(model, operationParameter.Type);

    /// <summary>
    /// Nullability comes from the parameter's type reference, not from the parameter itself.
    /// </summary>
    public bool Nullable => operationParameter.Type.IsNullable;

    public ElementDocumentation? Documentation => GetDocumentation(operationParameter);
}
