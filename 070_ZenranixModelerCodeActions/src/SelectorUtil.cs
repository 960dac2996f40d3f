using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Controls.Tree;

namespace Zenranix.Modeler.CodeActions
{
    /// <summary>
    /// Contains utility methods for selecting MxTypes such as entities.
    /// </summary>
    public static class SelectorUtil
    {
        /// <summary>
        /// Opens an entity selector for the specified EntityType.
        /// </summary>
        /// <param name="codeAction">The code action that's being edited.</param>
        /// <param name="currentEntityType">The entity type (if any) for preselection.</param>
        /// <returns>The selected <see cref="EntityType"/>.</returns>
        public static SelectorResult<EntityType> SelectEntityType(ICodeAction codeAction, EntityType currentEntityType)
        {
            var nodes = Projects.Trees.Entities(codeAction, false, false);

            // A code action can contain generic type parameters for which an entity type can be selected
            if (codeAction.TypeParameters.Any())
            {
                // The type parameter group is placed before the entity tree, and Union removes
                // duplicate nodes.
                nodes = GetTypeParameterNodes(codeAction).Union(nodes).ToList();
            }

            object defaultSelection = null;

            if (currentEntityType != null)
            {
                var concreteEntity = currentEntityType as ConcreteEntityType;
                if (concreteEntity != null)
                {
                    defaultSelection = concreteEntity.EntityId.Resolve(codeAction);
                }
                else
                {
                    // Anything not concrete is cast to ParameterizedEntityType, and an entity type
                    // of any other kind throws here.
                    defaultSelection = ((ParameterizedEntityType) currentEntityType).TypeParameter;
                }
            }

            // Only entities and type parameters can be confirmed. The other tree nodes only group
            // them.
            var newType = CommonSelectors.Select<object>("Select Type", nodes, defaultSelection, false, o => o is Entity || o is TypeParameter);
            if (!newType.HasValue)
            {
                return SelectorResult.Cancel<EntityType>();
            }

            var value = newType.Value;

            // Selector values are either entities or type parameters, so anything that is not an
            // entity is cast to TypeParameter.
            if (value is IEntity)
            {
                return SelectorResult.New((EntityType) new ConcreteEntityType(null, ((IEntity) value).Identifier));
            }

            return SelectorResult.New((EntityType) new ParameterizedEntityType(null, (TypeParameter) value));
        }

        /// <summary>
        /// Builds one expanded root node named "Type parameters", with a child for each of the
        /// action's type parameters.
        /// </summary>
        private static List<Node> GetTypeParameterNodes(ICodeAction codeAction)
        {
            var nodes = new List<Node>();
            var typeParamNode = new Node(codeAction, "Type parameters", Modeler.Utility.ImageRegistry.GetEto(codeAction), false,
                true, false, null);
            typeParamNode.InitiallyExpanded = true;
            foreach (var typeParam in codeAction.TypeParameters)
            {
                typeParamNode.Add(
                    new Node(typeParam, typeParam.Name, Theming.EtoIcons.TypeParameter, false, true, false, null));
            }

            nodes.Add(typeParamNode);
            return nodes;
        }
    }
}
