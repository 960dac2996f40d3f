/*
 * Attaches a Type to a field as metadata, readable through reflection; each field can carry at
 * most one.
 */
using System;

namespace Zenranix.DataImporter.Implementations.PostMessageProcessor
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    class CommandExecutorClassAttribute : Attribute
    {
        public Type Type { get; set; }

        public CommandExecutorClassAttribute(Type type)
        {
            Type = type;
        }
    }
}
