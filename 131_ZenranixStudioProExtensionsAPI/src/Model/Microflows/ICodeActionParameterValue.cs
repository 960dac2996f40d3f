namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

/// <summary>
/// The value passed to one parameter of a code action (Java action) call.
/// </summary>
public interface ICodeActionParameterValue : IElement
{
}

/// <summary>
/// A parameter value given by a microflow expression.
/// </summary>
public interface IExpressionBasedCodeActionParameterValue : ICodeActionParameterValue
{
}

/// <summary>
/// A parameter value given by an expression, e.g. a variable or a literal.
/// </summary>
public interface IBasicCodeActionParameterValue : IExpressionBasedCodeActionParameterValue
{
    MicroflowExpressions.IMicroflowExpression Argument { get; set; }
}

/// <summary>
/// A parameter value that names an entity (for type parameters).
/// </summary>
public interface IEntityTypeCodeActionParameterValue : ICodeActionParameterValue
{
    IQualifiedName<DomainModels.IEntity> Entity { get; set; }
}

/// <summary>
/// Maps one parameter of a code action call to its value.
/// </summary>
public interface ICodeActionParameterMapping : IElement
{
}
