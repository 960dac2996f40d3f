/*
 * Describes one argument that a mapping microflow call can receive: its name, level, JSON and XML
 * element paths, data type, and whether it is checked. ToString returns the name.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration
{
    public class MappingArgumentItem : IMappingArgumentItem
    {
        public string Name { get; }

        [UsedImplicitly]
        public int LevelOfParent { get; }

        /// <summary>
        /// Prefers XmlPath when it is not empty and otherwise falls back to JsonPath.
        /// </summary>
        public IElementPath Path
        {
            get
            {
                if (!XmlPath.IsNullOrEmpty())
                {
                    return XmlPath;
                }
                return JsonPath;
            }
        }

        [UsedImplicitly]
        public IElementPath JsonPath { get; }

        [UsedImplicitly]
        public IElementPath XmlPath { get; }

        [UsedImplicitly]
        public DataType Type { get; }

        [UsedImplicitly]
        public bool IsChecked { get; set; }

        /// <summary>
        /// This constructor leaves Name, JsonPath and XmlPath unset, so ToString returns null for
        /// items built this way.
        /// </summary>
        public MappingArgumentItem(int levelOfParent, DataType type)
        {
            LevelOfParent = levelOfParent;
            Type = type;
        }

        public MappingArgumentItem(
            string name,
            int levelOfParent,
            IElementPath jsonPath,
            IElementPath xmlPath,
            DataType type)
            : this(levelOfParent, type)
        {
            Name = name;
            JsonPath = jsonPath;
            XmlPath = xmlPath;
        }

        public override string ToString() => Name;
    }
}
