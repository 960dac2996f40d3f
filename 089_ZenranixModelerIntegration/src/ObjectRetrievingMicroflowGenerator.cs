/*
 * Base class for generators that retrieve an object of one entity. It holds that entity and the
 * variable name derived from it, and supplies two static and instance callbacks that subclasses
 * pass into the flow-building chain: a split on whether the retrieved variable is empty, and a
 * change action that sets the HTTP response to 404.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public abstract class ObjectRetrievingMicroflowGenerator: MicroflowGenerator
    {
        protected IEntity Entity { get; }

        /// <summary>
        /// The variable is named after the entity, e.g. Order gives "$Order", and is shared by the
        /// retrieve, the split expression and the return value.
        /// </summary>
        protected string RetrievedObjectParameterName => Entity.Name;

        protected ObjectRetrievingMicroflowGenerator(IFolder location, IEntity entity) : base(location)
        {
            this.Entity = entity ?? throw new ArgumentNullException("entity");
        }

        protected static void Set404NotFound(ChangeAction changeHttpResponse)
        {
            changeHttpResponse.ChangeVariableName = "httpResponse";

            // The items below read changeHttpResponse.Entity, so they are added only after the
            // variable name is set and Postprocess has run. First throws if the entity has no
            // StatusCode or ReasonPhrase attribute.
            changeHttpResponse.Postprocess();

            changeHttpResponse.Items.Add(new ChangeActionItem(changeHttpResponse)
            {
                Attribute = changeHttpResponse.Entity.Attributes.First(a => a.Name == "StatusCode"),
                Value = MicroflowExpression.FromString("404")
            });

            changeHttpResponse.Items.Add(new ChangeActionItem(changeHttpResponse)
            {
                Attribute = changeHttpResponse.Entity.Attributes.First(a => a.Name == "ReasonPhrase"),
                Value = MicroflowExpression.FromString("'Not Found'")
            });
        }

        protected void SplitOnObjectExists(ExclusiveSplit exclusiveSplit)
        {
            exclusiveSplit.Caption = "Exists?";

            var splitCondition = new ExpressionSplitCondition(exclusiveSplit)
            {
                Expression = MicroflowExpression.FromString("$" + RetrievedObjectParameterName + " != empty")
            };
            // Postprocess runs on the condition before it is assigned to the split.
            splitCondition.Postprocess();

            exclusiveSplit.SplitCondition = splitCondition;
            
            // The first outgoing flow takes the split's first case value. SetupEndEvent later
            // gives the other branch a case still uncovered. First throws if there is no flow or
            // no case.
            var falseFlow = exclusiveSplit.GetOutgoingSequenceFlows().First();

            var casesToResolve = exclusiveSplit.GetCaseValues();
            falseFlow.CaseValue = casesToResolve.First();
        }
    }
}
