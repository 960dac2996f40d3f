using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Named values handed to a view builder, e.g. "MappingDocument" → the document to show.
    /// </summary>
    public class ViewParameters
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void AddParameter(string name, object value)
        {
            parameters[name] = value;
        }

        /// <summary>
        /// Returns the default of T when no parameter of that name was added.
        /// </summary>
        public T GetParameter<T>(string name)
        {
            return parameters.TryGetValue(name, out var value) ? (T)value : default;
        }
    }

    /// <summary>
    /// Lets the integration model open its editors and forms without knowing the UI: the view
    /// layer registers a builder per <see cref="ViewType"/> at start-up, the model asks for a view.
    /// </summary>
    public static class ViewFactory
    {
        private static readonly Dictionary<ViewType, Func<ViewParameters, object>> builders = new Dictionary<ViewType, Func<ViewParameters, object>>();

        public static void RegisterView(ViewType viewType, Func<ViewParameters, object> builder)
        {
            builders[viewType] = builder;
        }

        public static object CreateView(ViewType viewType, ViewParameters viewParameters)
        {
            if (!builders.TryGetValue(viewType, out var builder))
            {
                throw new InvalidOperationException("No view is registered for " + viewType + ".");
            }
            return builder(viewParameters);
        }
    }
}
