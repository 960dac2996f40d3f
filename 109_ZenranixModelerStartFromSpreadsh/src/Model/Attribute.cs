/*
 * Holds an attribute whose name is fixed at construction and whose type can be given then or
 * assigned later.
 */
using System;

namespace Zenranix.Modeler.StartFromSpreadsheet.Model
{
    public class Attribute
    {
        /// <summary>
        /// Leaves Type null until it is set.
        /// </summary>
        public Attribute(string name)
        {
            Name = name;
        }

        public Attribute(string name, IAttributeType type)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; }

        public IAttributeType Type
        {
            get; set;
        }
    }
}
