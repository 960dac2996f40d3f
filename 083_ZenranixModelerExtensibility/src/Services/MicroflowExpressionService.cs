using System;
using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes;
using Zenranix.StudioPro.ExtensionsAPI.Model.MicroflowExpressions;
using Zenranix.StudioPro.ExtensionsAPI.Services;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// Microflow expressions as extensions see them: their text. The IDE hands extensions no app
    /// model (nothing in it implements the Extensions API's IModel), so an expression's type over a
    /// model can't be computed for them.
    /// </summary>
    [Service]
    public class MicroflowExpressionService : IMicroflowExpressionService
    {
        public IMicroflowExpression CreateFromString(string value) => new MicroflowExpression(value);

        public bool TryGetComputedType(IModel model, IMicroflowExpression microflowExpression, out DataType dataType) =>
            throw ExtensionServices.NoAppModel();

        private sealed class MicroflowExpression : IMicroflowExpression
        {
            public MicroflowExpression(string text)
            {
                Text = text;
            }

            public string Text { get; }
        }
    }
}
