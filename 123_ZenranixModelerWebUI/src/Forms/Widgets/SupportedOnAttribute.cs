using System;

namespace Zenranix.Modeler.WebUI.Forms.Widgets
{
    /// <summary>
    /// Marks the kinds of documents or contexts a widget or client action may be used in: either
    /// feature contexts or the document types (Page, Snippet, ...) themselves.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class SupportedOnAttribute : Attribute
    {
        public SupportedOnAttribute(params FeatureContext[] contexts)
        {
            Contexts = contexts ?? Array.Empty<FeatureContext>();
            DocumentTypes = Array.Empty<Type>();
        }

        public SupportedOnAttribute(params Type[] documentTypes)
        {
            Contexts = Array.Empty<FeatureContext>();
            DocumentTypes = documentTypes ?? Array.Empty<Type>();
        }

        public FeatureContext[] Contexts { get; }

        public Type[] DocumentTypes { get; }
    }
}
