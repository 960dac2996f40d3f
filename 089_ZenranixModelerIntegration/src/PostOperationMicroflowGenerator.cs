using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Creates the handler of a generated POST operation: it takes the new object as the "body"
    /// parameter (filled by the operation's import mapping), commits it, and returns the value of
    /// its key attribute.
    /// </summary>
    public class PostOperationMicroflowGenerator : MicroflowGenerator
    {
        private readonly IEntity entity;
        private readonly IAttr keyAttribute;

        public PostOperationMicroflowGenerator(PublishedRestServiceResource resource, IEntity entity, IAttr keyAttribute,
            string keyParameterName) : base(resource?.Container?.Container)
        {
            this.entity = entity ?? throw new ArgumentNullException(nameof(entity));
            this.keyAttribute = keyAttribute ?? throw new ArgumentNullException(nameof(keyAttribute));

            suggestedName = $"{this.entity.Name}_Post";
        }

        public override Microflow Generate()
        {
            base.Generate();

            microflowParameters.Add(new NameAndType("body", DataType.Object(entity)));
            microflowParameters.Add(new NameAndType("httpResponse", SystemModuleDataTypes.HttpResponseType));
            microflow.InitParametersAndReturnType(microflowParameters, keyAttribute.Type.GetDataType());

            // The operation itself does not commit (Commit = No), so the handler commits the body.
            StartEvent.InsertMicroflowAction<CommitAction>(commitAction => commitAction.CommitVariableName = "body");

            SetReturnValue(MicroflowExpression.FromString($"$body/{keyAttribute.Name}"));
            return microflow;
        }
    }
}
