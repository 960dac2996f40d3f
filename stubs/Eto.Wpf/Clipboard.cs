// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): a plain stand-in clipboard with no system clipboard
// behind it: what is copied is held in memory, one entry per format, for the life of the process.
namespace Eto.Wpf.Forms
{
    public class ClipboardHandler : Eto.WidgetHandler<object, Eto.Forms.Clipboard, Eto.Widget.ICallback>, Eto.Forms.Clipboard.IHandler
    {
        private const string TextType = "Text";
        private const string HtmlType = "HTML Format";
        private const string ImageType = "Bitmap";
        private const string UrisType = "FileDrop";

        private static readonly global::System.Collections.Generic.Dictionary<string, object> contents = new global::System.Collections.Generic.Dictionary<string, object>();

        private static object Get(string type)
        {
            lock (contents)
                return contents.TryGetValue(type, out var value) ? value : null;
        }

        private static void Set(string type, object value)
        {
            lock (contents)
            {
                if (value == null)
                    contents.Remove(type);
                else
                    contents[type] = value;
            }
        }

        public string[] Types
        {
            get { lock (contents) return new global::System.Collections.Generic.List<string>(contents.Keys).ToArray(); }
        }

        public bool ContainsText => Contains(TextType);
        public bool ContainsHtml => Contains(HtmlType);
        public bool ContainsImage => Contains(ImageType);
        public bool ContainsUris => Contains(UrisType);

        public string Text { get => Get(TextType) as string; set => Set(TextType, value); }
        public string Html { get => Get(HtmlType) as string; set => Set(HtmlType, value); }
        public global::Eto.Drawing.Image Image { get => Get(ImageType) as global::Eto.Drawing.Image; set => Set(ImageType, value); }
        public global::System.Uri[] Uris { get => Get(UrisType) as global::System.Uri[]; set => Set(UrisType, value); }

        public void SetString(string value, string type) => Set(type, value);
        public string GetString(string type) => Get(type) as string;

        // Bytes are held as a copy, as the system clipboard keeps its own.
        public void SetData(byte[] value, string type) => Set(type, value?.Clone());
        public byte[] GetData(string type) => (Get(type) as byte[])?.Clone() as byte[];

        public bool Contains(string type) => Get(type) != null;

        public void Clear()
        {
            lock (contents)
                contents.Clear();
        }

        public void SetObject(object value, string type) => Set(type, value);
        public T GetObject<T>(string type) => Get(type) is T value ? value : default;
        public object GetObject(string type) => Get(type);
        public object GetObject(string type, global::System.Type objectType)
        {
            var value = Get(type);
            return value != null && objectType.IsInstanceOfType(value) ? value : null;
        }

        public bool TrySetObject(object value, string type)
        {
            Set(type, value);
            return true;
        }

        public bool TryGetObject(string type, global::System.Type objectType, out object value)
        {
            value = GetObject(type, objectType);
            return value != null;
        }
    }
}
