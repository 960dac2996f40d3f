/*
 * Creates property editor instances by type through their parameterless constructor.
 */
using System;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    [Service]
    class PropertyEditorFactory : IPropertyEditorFactory
    {
        public object CreateInstance(Type type) => Activator.CreateInstance(type);
    }
}
