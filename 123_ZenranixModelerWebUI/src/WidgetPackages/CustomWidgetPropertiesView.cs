// The properties a pluggable widget's properties pane shows, written from its callers (the widget's visibility script, the updater, the widget view).
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;

namespace Zenranix.Modeler.WebUI.WidgetPackages
{
    /// <summary>
    /// The property groups of one widget object as they are shown: what the widget's
    /// configuration script returns, or the defaults of the widget type.
    /// </summary>
    public sealed class CustomWidgetPropertiesView
    {
        public CustomWidgetPropertiesView(IEnumerable<CustomWidgetPropertyGroupView> propertyGroups)
        {
            PropertyGroups = propertyGroups.ToList();
        }

        public IList<CustomWidgetPropertyGroupView> PropertyGroups { get; }

        /// <summary>
        /// Every property of the groups and their subgroups, in the order they are shown.
        /// </summary>
        public IEnumerable<CustomWidgetPropertyView> AllProperties()
        {
            return PropertyGroups.SelectMany(group => group.AllProperties());
        }

        public IEnumerable<string> AllPropertyKeys()
        {
            return AllProperties().Select(property => property.Key);
        }

        public bool HasProperty(string key)
        {
            return AllProperties().Any(property => property.Key == key);
        }

        public Option<CustomWidgetPropertyView> FindProperty(string key)
        {
            return Option.From(AllProperties().FirstOrDefault(property => property.Key == key));
        }

        /// <summary>
        /// The view of an object nested in rootObject: the object properties its containing
        /// property shows for it, found through each property that holds the objects on the way.
        /// An object the view has no entry for gets the defaults of its type.
        /// </summary>
        public CustomWidgetPropertiesView GetPropertiesForObject(WidgetObject rootObject, WidgetObject widgetObject)
        {
            if (widgetObject == null || widgetObject == rootObject)
            {
                return this;
            }

            var value = widgetObject.Container as WidgetValue;
            var property = value?.Container;
            var parentObject = property?.Container;
            if (parentObject == null || property.Type == null)
            {
                return widgetObject.GenerateDefaultProperties();
            }

            var parentView = GetPropertiesForObject(rootObject, parentObject);
            var index = value.Objects.IndexOf(widgetObject);
            return parentView.FindProperty(property.Type.Key)
                .Select(view => view.ObjectProperties.ElementAtOrDefault(index)?.Properties)
                .ValueOrElse(() => null) ?? widgetObject.GenerateDefaultProperties();
        }
    }

    /// <summary>
    /// A group of properties with a caption; a top-level group may hold subgroups.
    /// </summary>
    public sealed class CustomWidgetPropertyGroupView
    {
        public CustomWidgetPropertyGroupView(string caption)
        {
            Caption = caption;
        }

        public string Caption { get; }

        public IList<CustomWidgetPropertyView> Properties { get; } = new List<CustomWidgetPropertyView>();

        public IList<CustomWidgetPropertyGroupView> PropertyGroups { get; } = new List<CustomWidgetPropertyGroupView>();

        public IEnumerable<CustomWidgetPropertyView> AllProperties()
        {
            return Properties.Concat(PropertyGroups.SelectMany(group => group.AllProperties()));
        }
    }

    /// <summary>
    /// One shown property: its key, caption and description, and for an object list the view of
    /// each of its objects with the headers of their columns.
    /// </summary>
    public sealed class CustomWidgetPropertyView
    {
        public CustomWidgetPropertyView(string key, string caption, string description, IEnumerable<CustomWidgetObjectPropertiesView> objectProperties, IEnumerable<string> objectCaptions)
        {
            Key = key;
            Caption = caption;
            Description = description;
            ObjectProperties = objectProperties.ToList();
            ObjectCaptions = objectCaptions.ToList();
        }

        public string Key { get; }

        public string Caption { get; }

        public string Description { get; }

        public IList<CustomWidgetObjectPropertiesView> ObjectProperties { get; }

        public IList<string> ObjectCaptions { get; }
    }

    /// <summary>
    /// The view of one object of an object list: its own property groups and, when given, the
    /// captions it shows in the list's columns.
    /// </summary>
    public sealed class CustomWidgetObjectPropertiesView
    {
        public CustomWidgetObjectPropertiesView(CustomWidgetPropertiesView properties, IEnumerable<string> captions)
        {
            Properties = properties;
            Captions = captions?.ToList() ?? new List<string>();
        }

        public CustomWidgetPropertiesView Properties { get; }

        public IList<string> Captions { get; }
    }

    /// <summary>
    /// The properties shown in either editor; a property hidden in both may be cleared.
    /// </summary>
    public sealed class CustomWidgetPropertyVisibility
    {
        public CustomWidgetPropertyVisibility(CustomWidgetPropertiesView visibleInDesktop, CustomWidgetPropertiesView visibleInWeb)
        {
            VisibleInDesktop = visibleInDesktop;
            VisibleInWeb = visibleInWeb;
        }

        public CustomWidgetPropertiesView VisibleInDesktop { get; }

        public CustomWidgetPropertiesView VisibleInWeb { get; }

        /// <summary>
        /// The keys of the properties of widgetObject shown in either editor.
        /// </summary>
        public IEnumerable<string> VisiblePropertyKeys(WidgetObject rootObject, WidgetObject widgetObject)
        {
            return VisibleInDesktop.GetPropertiesForObject(rootObject, widgetObject).AllPropertyKeys()
                .Union(VisibleInWeb.GetPropertiesForObject(rootObject, widgetObject).AllPropertyKeys());
        }
    }

    /// <summary>
    /// The default view of a widget object: its property types grouped by their category
    /// ("Group::Subgroup"), in the order the type declares them.
    /// </summary>
    public static class CustomWidgetPropertyViewHelpers
    {
        private const string CATEGORY_SEPARATOR = "::";

        public static CustomWidgetPropertiesView GenerateDefaultProperties(this WidgetObject widgetObject)
        {
            var groups = new List<CustomWidgetPropertyGroupView>();
            if (widgetObject?.Type == null)
            {
                return new CustomWidgetPropertiesView(groups);
            }

            foreach (var propertyType in widgetObject.Type.PropertyTypes)
            {
                var path = (propertyType.Category ?? "").Split(new[] { CATEGORY_SEPARATOR }, System.StringSplitOptions.None);
                var group = groups.FirstOrDefault(g => g.Caption == path[0]);
                if (group == null)
                {
                    group = new CustomWidgetPropertyGroupView(path[0]);
                    groups.Add(group);
                }
                if (path.Length > 1)
                {
                    var subgroupCaption = string.Join(CATEGORY_SEPARATOR, path.Skip(1));
                    var subgroup = group.PropertyGroups.FirstOrDefault(g => g.Caption == subgroupCaption);
                    if (subgroup == null)
                    {
                        subgroup = new CustomWidgetPropertyGroupView(subgroupCaption);
                        group.PropertyGroups.Add(subgroup);
                    }
                    group = subgroup;
                }

                var objects = widgetObject.ResolveProperty(propertyType.Key)?.Value?.Objects ?? new List<WidgetObject>();
                group.Properties.Add(new CustomWidgetPropertyView(
                    propertyType.Key,
                    propertyType.Caption,
                    propertyType.Description ?? "",
                    objects.Select(o => new CustomWidgetObjectPropertiesView(o.GenerateDefaultProperties(), null)),
                    new string[0]));
            }

            return new CustomWidgetPropertiesView(groups);
        }
    }
}
