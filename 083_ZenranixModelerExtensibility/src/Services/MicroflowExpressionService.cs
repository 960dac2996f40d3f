using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Extensibility.Model;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.MicroflowExpressions;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using DataType = Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes.DataType;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// Microflow expressions as extensions see them: the IDE's microflow expressions, whose type is
    /// computed over the variables of the microflow that holds them.
    /// </summary>
    [Service]
    public class MicroflowExpressionService : IMicroflowExpressionService
    {
        public IMicroflowExpression CreateFromString(string value) => new MicroflowExpression(Microflows.Expressions.MicroflowExpression.FromString(value), null);

        public bool TryGetComputedType(IModel model, IMicroflowExpression microflowExpression, out DataType dataType)
        {
            dataType = null;
            if (!(microflowExpression is MicroflowExpression expression) || expression.Original == null || !((expression.Owner as IDocumentObject)?.GetDocument() is MicroflowBase microflow))
            {
                return false;
            }

            // Every variable of the microflow: the predefined ones, its parameters and those its objects define.
            var variables = microflow.PredefinedVariables.Concat(microflow.GetAllMicroflowObjects(true)
                .Select(VariableSourceUtil.GetVariableDefinition).Where(variable => variable != null)
                .Select(variable => new Variable(variable.Name, variable.DataType, true))).ToList();
            var context = microflow.CreateExpressionContext(variables);
            // A copy of the expression takes the context (its variables looked up), as the IDE's postprocessing does.
            var copy = Microflows.Expressions.MicroflowExpression.FromString(expression.Text);
            copy.PostProcess(context);
            var type = copy.GetExpressionType(context);
            dataType = ((ExtensionModel)model).ApiDataTypeOf(type);
            return dataType != null;
        }

        /// <summary>
        /// An IDE microflow expression given to an extension, with the model object that holds it (none for
        /// one made from text).
        /// </summary>
        public sealed class MicroflowExpression : IMicroflowExpression
        {
            public MicroflowExpression(Microflows.Expressions.MicroflowExpression original, object owner)
            {
                Original = original;
                Owner = owner;
            }

            public Microflows.Expressions.MicroflowExpression Original { get; }

            public object Owner { get; }

            public string Text => Original?.ToString() ?? "";
        }
    }
}
