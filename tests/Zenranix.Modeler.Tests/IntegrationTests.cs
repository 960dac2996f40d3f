using System.Collections.Generic;
using System.Linq;
using Xunit;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration;

namespace Zenranix.Modeler.Tests
{
    public class IntegrationTests
    {
        [Fact]
        public void AJsonSnippetGivesItsElementTreeAndAnInvalidSnippetTheCodesError()
        {
            Program.CreateContainer(new LoadableTypesProvider(typeof(Program).Assembly));
            var structure = new JsonStructure(null, "Order", false)
            {
                JsonSnippet = "{\"id\": 7, \"customer\": {\"name\": \"Ann\", \"vip\": true}, \"lines\": [{\"price\": 2.5}]}"
            };
            structure.RefreshElements();

            var root = structure.RootElement;
            Assert.Equal(ElementType.Object, root.ElementType);
            var children = root.CachedChildren.ToDictionary(element => element.LocalName);
            Assert.Equal(PrimitiveType.Integer, children["id"].PrimitiveType);
            Assert.Equal(ElementType.Object, children["customer"].ElementType);
            Assert.Equal(PrimitiveType.Boolean, children["customer"].CachedChildren.Single(element => element.LocalName == "vip").PrimitiveType);
            Assert.Equal(ElementType.Array, children["lines"].ElementType);
            var line = children["lines"].CachedChildren.Single();
            Assert.Equal(ElementType.Object, line.ElementType);
            Assert.Equal(PrimitiveType.Decimal, line.CachedChildren.Single().PrimitiveType);
            Assert.True(structure.CheckSnippetConsistency());

            structure.JsonSnippet = "{\"id\": 7,";
            var messages = new List<ProblemDescription>();
            Assert.False(structure.ValidateJsonSnippet(messages));
            Assert.Equal("CE6533", messages.Single().ErrorCode);
            // The element tree of the last readable snippet stays.
            structure.RefreshElements();
            Assert.Same(root, structure.RootElement);
        }
    }
}
