/*
 * Builds XPath constraint contexts for page data sources, exposing the page, parameter and local
 * variables visible from the source as XPath variables. ForDataSource collects those variables,
 * keeps one per name, and picks client-only or client-to-server handling. The With methods copy a
 * context with a single part changed, keeping the same variables and current object type.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
    public class PageXPathConstraintContext : XPathConstraintContext
    {
        public IReadOnlyCollection<PageVariable> PageVariables { get; }

        /// <summary>
        /// The base receives the variables as name/type XPathVariable pairs, while PageVariables
        /// keeps the original page variables for the copies.
        /// </summary>
        private PageXPathConstraintContext(IHasContext container, IEntity? entity, XPathHandlingType handlingType, IReadOnlyCollection<PageVariable> variables, DataType? currentObjectDataType = null) : base(container, entity, true, variables.Select(x => new XPathVariable(x.Name, x.Type)), handlingType, currentObjectDataType)
        {
            PageVariables = variables;
        }

        public static PageXPathConstraintContext ForDataSource(IEntityContainer dataSource, bool clientSideHandling = false)
        {
            var variables = PageVariable.GetAllAvailable(dataSource.GetExpressionScope().GetUntypedContainer(),
                pv => pv.Source is PageVariableSource.Page or PageVariableSource.Parameter or PageVariableSource.LocalVariable).ToArray();

            // distinct variables with same name
            var namedVariables = new List<PageVariable>();
            // The first variable with a given name wins; for two variables named "x" only the
            // earlier is kept.
            variables.ForEach(variable =>
            {
                string name = variable.Name;

                if (namedVariables.All(x => x.Name != name))
                {
                    namedVariables.Add(variable);
                }
            });

            // The current object type comes from the first default variable in the unfiltered list
            // and is null when there is none.
            return new(dataSource, dataSource.GetEntity(), clientSideHandling ? XPathHandlingType.ClientOnly : XPathHandlingType.ClientToServer, namedVariables, variables.FirstOrDefault(pv => pv.IsDefault)?.Type);
        }

        public override IXPathConstraintContext WithHandlingType(XPathHandlingType newHandlingType)
        {
            return new PageXPathConstraintContext(container, Entity, newHandlingType, PageVariables, CurrentObjectDataType);
        }

        public override IXPathConstraintContext WithEntity(IEntity? newEntity)
        {
            return new PageXPathConstraintContext(container, newEntity, handlingType, PageVariables, CurrentObjectDataType);
        }
    }
}
