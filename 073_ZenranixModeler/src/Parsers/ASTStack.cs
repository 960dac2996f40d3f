using System;
using System.Collections.Generic;
using System.Linq;
using Antlr4.Runtime;

#nullable enable

namespace Zenranix.Modeler.Parsers
{
    /// <summary>
    /// Builds AST nodes while a parse tree is walked. Entering a rule opens a level; exiting it
    /// closes the level, builds the rule's node from the nodes the level collected, gives it the
    /// rule's range and adds it to the enclosing level. A rule that opens no level (its condition
    /// is false) lets its children flow straight into the enclosing level.
    /// </summary>
    public class ASTStack
    {
        private readonly Action<ParserRuleContext, IParsedNode> applyRange;
        private readonly Stack<Item> items = new();

        public ASTStack(Action<ParserRuleContext, IParsedNode> applyRange)
        {
            this.applyRange = applyRange;
            // The bottom level collects whatever is built outside any opened level.
            items.Push(new Item(null));
        }

        public void EnterItem<TContext>(TContext context, Action<TContext> enter) where TContext : ParserRuleContext
        {
            EnterItem(true, context, enter);
        }

        public void EnterItem<TContext>(bool condition, TContext context, Action<TContext> enter) where TContext : ParserRuleContext
        {
            if (!condition)
            {
                return;
            }
            items.Push(new Item(context));
            enter(context);
        }

        /// <summary>
        /// Closes the level of the rule and returns what it collected, building no node (used for
        /// the top-level rule, whose caller reads the children).
        /// </summary>
        public Item ExitItem(ParserRuleContext context)
        {
            return items.Pop();
        }

        public void ExitItem<TContext, TNode>(TContext context, Func<Item, TNode> build, Action<TContext, TNode> exit)
            where TContext : ParserRuleContext
            where TNode : IParsedNode
        {
            ExitItem(true, context, _ => true, build, exit);
        }

        public void ExitItem<TContext, TNode>(bool condition, TContext context, Func<Item, TNode> build, Action<TContext, TNode> exit)
            where TContext : ParserRuleContext
            where TNode : IParsedNode
        {
            ExitItem(condition, context, _ => true, build, exit);
        }

        public void ExitItem<TContext, TNode>(TContext context, Func<Item, bool> shouldBuild, Func<Item, TNode> build, Action<TContext, TNode> exit)
            where TContext : ParserRuleContext
            where TNode : IParsedNode
        {
            ExitItem(true, context, shouldBuild, build, exit);
        }

        /// <summary>
        /// condition must be the one the rule was entered with. When shouldBuild says no, the
        /// level is dropped without a node and the exit listener is not called.
        /// </summary>
        public void ExitItem<TContext, TNode>(bool condition, TContext context, Func<Item, bool> shouldBuild, Func<Item, TNode> build, Action<TContext, TNode> exit)
            where TContext : ParserRuleContext
            where TNode : IParsedNode
        {
            if (!condition)
            {
                return;
            }
            var item = items.Pop();
            if (!shouldBuild(item))
            {
                return;
            }
            var node = build(item);
            if (node != null)
            {
                applyRange(context, node);
                items.Peek().Add(context, node);
            }
            exit(context, node!);
        }

        /// <summary>
        /// The nodes built inside one rule, in parse order, each with the context it was built
        /// from.
        /// </summary>
        public class Item
        {
            private readonly List<(ParserRuleContext Context, IParsedNode Element)> children = new();

            public Item(ParserRuleContext? context)
            {
                Context = context;
            }

            public ParserRuleContext? Context { get; }

            internal void Add(ParserRuleContext context, IParsedNode node)
            {
                children.Add((context, node));
            }

            public List<T> GetChildren<T>()
            {
                return children.Select(c => c.Element).OfType<T>().ToList();
            }

            public List<(ParserRuleContext Context, T Element)> GetChildrenWithContext<T>()
            {
                return children.Where(c => c.Element is T).Select(c => (c.Context, (T)c.Element)).ToList();
            }

            /// <summary>
            /// The first child of the type, or null when there is none.
            /// </summary>
            public T? GetChild<T>() where T : class
            {
                return GetChildren<T>().FirstOrDefault();
            }

            public T? GetChild<T>(Func<T, bool> predicate) where T : class
            {
                return GetChildren<T>().FirstOrDefault(predicate);
            }
        }
    }
}
