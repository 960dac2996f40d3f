/*
 * Describes one toolbox entry: its caption, its icons, and a factory that creates the object the
 * tool inserts. CreateObject runs that factory, and the generic overload casts the result to the
 * type the caller wants.
 */
using System;
using Zenranix.Modeler.Internationalization;
using Image = Eto.Drawing.Image;

namespace Zenranix.Modeler.Common
{
    public class ToolboxTool : IToolboxElement
    {
        public ToolboxTool(LocalizableString caption, Image icon, Image tileImage, Func<object> createObject)
            : this(caption, icon, tileImage, null, createObject)
        {
            // no-op
        }

        /// <summary>
        /// Each instance gets a new Guid, so two tools with identical arguments still have
        /// different ids.
        /// </summary>
        public Guid Id { get; } = Guid.NewGuid();

        public ToolboxTool(LocalizableString caption, Image icon, Image tileImage, System.Drawing.Image? legacyIcon,
            Func<object> createObject)
        {
            Caption = caption;
            Icon = icon;
            LegacyIcon = legacyIcon;
            TileImage = tileImage;
            CreateObjectFunc = createObject;
        }

        public Image            Icon               { get; }
        public Zenranix.Modeler.Utility.Option<Image> TileImage          { get; }
        public System.Drawing.Image? LegacyIcon { get; }
        public LocalizableString  Caption            { get; }
        public Func<object>?     CreateObjectFunc   { get; }

        /// <summary>
        /// Gives null when no factory was supplied.
        /// </summary>
        public object? CreateObject() => CreateObjectFunc?.Invoke();

        /// <summary>
        /// A result of the wrong type makes the cast throw. For reference types a null result stays
        /// null.
        /// </summary>
        public T? CreateObject<T>()
            => (T?)CreateObject();
    }
}
