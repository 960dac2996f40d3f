// Stand-in for Nustache.Core (not served): a named Mustache template, loaded from text and rendered
// with data, partials found by name through a locator and an HTML encoder, through Handlebars.Net.
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using HandlebarsDotNet;

namespace Nustache.Core
{
    public delegate Template TemplateLocator(string name);

    public static class Encoders
    {
        public delegate string HtmlEncoder(string text);

        public static HtmlEncoder HtmlEncode = DefaultHtmlEncode;

        public static string DefaultHtmlEncode(string text) => System.Net.WebUtility.HtmlEncode(text);
    }

    public class RenderContextBehaviour
    {
        public Encoders.HtmlEncoder HtmlEncoder { get; set; }
    }

    public class Template
    {
        private static readonly Regex PartialPattern = new Regex(@"{{>\s*([^}\s]+)\s*}}");

        public Template(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public string Text { get; private set; } = "";

        public void Load(TextReader reader)
        {
            Text = reader.ReadToEnd();
        }

        public void Render(object data, TextWriter writer, TemplateLocator templateLocator, RenderContextBehaviour renderContextBehaviour = null)
        {
            var encoder = renderContextBehaviour?.HtmlEncoder ?? Encoders.HtmlEncode;
            var handlebars = Handlebars.Create(new HandlebarsConfiguration { TextEncoder = new DelegateTextEncoder(encoder) });
            RegisterPartials(handlebars, Text, templateLocator, new HashSet<string>());
            // The text is compiled by Handlebars.Net, which has no Mustache delimiter-changing tag
            // such as {{=<% %>=}}, a tag that Nustache supports.
            handlebars.Compile(new StringReader(Text))(writer, data);
        }

        // The partials the text names, and theirs, each registered once under its name.
        private static void RegisterPartials(IHandlebars handlebars, string text, TemplateLocator templateLocator, ISet<string> registered)
        {
            foreach (Match match in PartialPattern.Matches(text))
            {
                var name = match.Groups[1].Value;
                if (templateLocator == null || !registered.Add(name))
                    continue;
                var partial = templateLocator(name);
                handlebars.RegisterTemplate(name, partial.Text);
                RegisterPartials(handlebars, partial.Text, templateLocator, registered);
            }
        }

        private sealed class DelegateTextEncoder : ITextEncoder
        {
            private readonly Encoders.HtmlEncoder encoder;

            public DelegateTextEncoder(Encoders.HtmlEncoder encoder)
            {
                this.encoder = encoder;
            }

            public void Encode(StringBuilder text, TextWriter target) => target.Write(encoder(text.ToString()));

            public void Encode(string text, TextWriter target) => target.Write(encoder(text));

            public void Encode<T>(T text, TextWriter target) where T : IEnumerator<char>
            {
                var builder = new StringBuilder();
                while (text.MoveNext())
                    builder.Append(text.Current);
                Encode(builder, target);
            }
        }
    }
}
