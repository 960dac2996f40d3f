using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Pages
{
    /// <summary>
    /// One variable in scope before it is chosen: the widget or parameter it comes from, its
    /// source and type, and the element within which it can be used.
    /// </summary>
    public sealed class PageVariableDef
    {
        public PageVariableDef([CanBeNull] Widget widget, [CanBeNull] INamedElement parameter, bool useAllPages, PageVariableSource source, DataType type, IDocumentObject scope)
        {
            Widget = widget;
            Parameter = parameter;
            UseAllPages = useAllPages;
            Source = source;
            Type = type;
            Scope = scope;
        }

        [CanBeNull]
        public Widget Widget { get; }

        /// <summary>
        /// The page or snippet parameter or the local variable, when it is one of those.
        /// </summary>
        [CanBeNull]
        public INamedElement Parameter { get; }

        public bool UseAllPages { get; }

        public PageVariableSource Source { get; }

        public DataType Type { get; }

        public IDocumentObject Scope { get; }
    }
}
