// Written from the callers of IExternalReferenceCleaner (TemplateFormBase.ClearExternalReferences, the "Clear
// references" task, and FormsElementUtil.PostInsertWidget for widgets inserted into a template), which nothing
// implemented.
using System.Linq;
using System.Reflection;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates
{
    /// <summary>
    /// A template holds no documents of its own, so each model property of the object, or of an object inside it,
    /// that points at a model element by identifier (entity, attribute, microflow, page...) refers outside it and is
    /// cleared.
    /// </summary>
    [Service]
    internal class ExternalReferenceCleaner : IExternalReferenceCleaner
    {
        public void CleanReferences(IStorageObject widget)
        {
            foreach (var storageObject in widget.GetAllStorageObjects<IStorageObject>().ToList())
            {
                var properties = storageObject.GetType()
                    .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => typeof(IIdentifier).IsAssignableFrom(p.PropertyType)
                                && p.IsDefined(typeof(ModelPropertyAttribute), true)
                                && p.GetIndexParameters().Length == 0);
                foreach (var property in properties)
                {
                    var setter = property.GetSetMethod(true);
                    if (setter != null && property.GetValue(storageObject) != null)
                        setter.Invoke(storageObject, new object[] { null });
                }
            }
        }
    }
}
