/*
 * Describes one kind of control bar item and hides its generic types behind untyped delegates.
 * Create takes typed factory functions and wraps them in lambdas that cast the IControlBar,
 * IControlBarView and item arguments to the concrete types. Many ItemTypes can therefore sit in
 * one collection, and callers use CreateItem and CreateView without knowing those types. IsTypeOf
 * matches items against the stored item class.
 */
using System;
using System.Drawing;

namespace Zenranix.Modeler.WebUI.Forms.ControlBars
{
    /// <summary>
    /// A kind of item a control bar offers (e.g. "Save" on a data view, "Add" on a grid): its name
    /// and image in the toolbox, and how an item and its view are made.
    /// </summary>
    public sealed class ItemType
    {
        /// <summary>
        /// These are the untyped wrappers built by Create; the casts inside them throw
        /// InvalidCastException when given a container, view or item of another type.
        /// </summary>
        private readonly Func<IControlBar, ControlBarItem> createItem;
        private readonly Func<IControlBarView, ControlBarItem, IControlBarItemView> createView;

        private ItemType(Type itemClass, string name, Image image, Func<IControlBar, ControlBarItem> createItem, Func<IControlBarView, ControlBarItem, IControlBarItemView> createView)
        {
            ItemClass = itemClass;
            Name = name;
            Image = image;
            this.createItem = createItem;
            this.createView = createView;
        }

        public Type ItemClass { get; }

        public string Name { get; }

        public Image Image { get; }

        public ControlBarItem CreateItem(IControlBar container) => createItem(container);

        public IControlBarItemView CreateView(IControlBarView containerView, ControlBarItem item) => createView(containerView, item);

        /// <summary>
        /// Compares exact types, so an instance of a subclass of ItemClass does not match, and null
        /// never matches.
        /// </summary>
        public bool IsTypeOf(ControlBarItem item) => item != null && item.GetType() == ItemClass;

        public static ItemType Create<TItem, TView, TContainer, TContainerView>(string name, Func<TContainer, TItem> createItem, Func<TContainerView, TItem, TView> createView)
            where TItem : ControlBarItem
            where TView : IControlBarItemView
            where TContainer : class, IControlBar
            where TContainerView : class, IControlBarView
        {
            // Delegates to the overload below with a null image.
            return Create(name, null, createItem, createView);
        }

        public static ItemType Create<TItem, TView, TContainer, TContainerView>(string name, Image image, Func<TContainer, TItem> createItem, Func<TContainerView, TItem, TView> createView)
            where TItem : ControlBarItem
            where TView : IControlBarItemView
            where TContainer : class, IControlBar
            where TContainerView : class, IControlBarView
        {
            return new ItemType(typeof(TItem), name, image,
                container => createItem((TContainer)container),
                (containerView, item) => createView((TContainerView)containerView, (TItem)item));
        }

        public override string ToString() => Name;
    }
}
