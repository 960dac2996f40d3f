/*
 * Generates a JavaScript module for a page from its layout call. Write first pairs each layout
 * placeholder with the matching layout-call argument and renders that argument's widgets to
 * markup. It then emits imports, images, instantiations and enumeration registration, one region
 * per placeholder, and the $$title, $$style, $$parameters, $$page and $$sidebar exports. The
 * header placeholder named by the resolved layout is kept out of the region list passed to the
 * layout functions. All output goes to the writer given to the constructor, in the order Write
 * calls its helpers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Deployment.Native;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues.Native;
using Zenranix.Modeler.WebUI.Visitors;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Export.Native
{
    public class NativePageWriter : NativeDocumentWriter<Page>
    {
        public NativePageWriter(Page document, string shortId, TextWriter writer) : base(document, shortId, writer)
        {
        }

        public override void Write()
        {
            // Keyed by placeholder name, so two placeholders with the same name make ToDictionary
            // throw. SingleOrDefault also throws if two arguments share a parameter name, and a
            // placeholder with no argument gets an empty widget array.
            var regions = document.LayoutCall.Layout
                .GetAllStorageObjects<Placeholder>()
                .Select(placeholder => new
                {
                    placeholder,
                    argument = document.LayoutCall.Arguments.SingleOrDefault(lc => lc.ParameterName == placeholder.Name)
                })
                .Select(b => new
                {
                    b.placeholder,
                    widgets = b.argument?.Widgets ?? new Widget[] {}
                })
                .Select(b => new
                {
                    name = b.placeholder.Name,
                    b.widgets,
                    xml = WriteWidgetsToString(ToPluginWidgets(b.widgets))
                })
                .ToDictionary(x => x.name, x => x);

            WritePreamble();

            WriteDynamicPropertyImports();
            WriteWidgetImports();
            WriteLayoutImport();
            WriteStyleImports();
            WriteImages();
            WriteInstantiations();
            WriteEnumerationsRegistration();

            var headerRegionName = GetHeaderRegionName();
            // The order SortRegions gives the body regions is kept through to WriteLayoutCalls,
            // where the first region is handled differently from the rest.
            var bodyRegions = SortRegions(regions.Keys.Where(region => region != headerRegionName)).ToList();

            bodyRegions.ForEach(region => WriteRegion($"placeholder${region}", regions[region].widgets, regions[region].xml));
            // The header region is written after the body regions; it is left
            // out of the layout calls below, so only body regions reach mainContent and sidebar.
            Zenranix.Modeler.Utility.EnumerableUtil.ForEach(SortRegions(headerRegionName == null ? new string[] { } : new[] {headerRegionName}), region => WriteRegion($"placeholder${region}", regions[region].widgets, regions[region].xml));

            WritePageTitle();
            WritePageStyle();
            WritePageParameters();
            WriteLayoutCalls(bodyRegions.Select(region => $"placeholder${region}"));
        }

        /// <summary>
        /// Returns null when the resolved layout has no right header placeholder, and Write then
        /// writes no header region.
        /// </summary>
        private string GetHeaderRegionName()
        {
            return (document.LayoutCall.LayoutId.Resolve<Layout>(document).Content)
                .RightHeaderPlaceholder?.Name;
        }

        private void WriteLayoutImport()
        {
            var folder = NativeUILocations.GetLayoutsDirectory(document.GetProject()).Replace("\\", "/");
            var name = document.LayoutCall.LayoutId.FullName;

            // The layout module must export mainContent and sidebar, which WriteLayoutCalls calls.
            // The doubled braces keep them literal in the interpolated string.
            writer.WriteLine($"import {{ mainContent, sidebar }} from \"{folder}/{name}.js\";");
            writer.WriteLine();
        }

        private void WritePageTitle()
        {
            var jsonWriter = new JsonTextWriter(writer) { Indentation = 4, Formatting = Formatting.Indented };

            writer.Write("export const $$title = ");
            // WriteTranslatable receives a callback that writes the title text for a given
            // language code as a JSON value.
            topLevelContext.WriteTranslatable(jsonWriter, languageCode => jsonWriter.WriteValue(document.TitleText.Get(languageCode)));
            writer.WriteLine(";");
            writer.WriteLine();
        }

        private void WritePageStyle()
        {
            // Layout classes come before page classes, e.g. "Layout x Page y" for layout class x
            // and page class y; the built layout has no class of its own.
            var style = NativeClassValue.ToStylesJs(string.Concat("Layout ", " Page ", document.Class));
            writer.WriteLine($"export const $$style = {style};");
            writer.WriteLine();
        }


        private void WritePageParameters()
        {
            writer.Write("export const $$parameters = ");
            var jsonWriter = new JsonTextWriter(writer);

            jsonWriter.WriteStartArray();
            // Emits only the names, as a JSON array: parameters id and mode give ["id","mode"].
            document.Parameters.ForEach(p => jsonWriter.WriteValue(p.Name));
            jsonWriter.WriteEndArray();

            writer.WriteLine(";");
        }

        private void WriteLayoutCalls(IEnumerable<string> regions)
        {
            // Every body region goes to mainContent, while sidebar gets all but the first. For
            // placeholder$a, placeholder$b and placeholder$c, sidebar receives b and c; with one
            // region or none it is called with no arguments.
            var regionList = regions.CommaSeparated();
            var sidebar = "";
            if (regions.FirstOrDefault() != null && regions.Count() > 1)
            {
                sidebar = regions.Skip(1).CommaSeparated();
            }

            writer.WriteLine("export const $$page = () => mainContent(" + regionList + ");");
            writer.WriteLine();
            writer.WriteLine("export const $$sidebar = () => sidebar(" + sidebar + ");");
            writer.WriteLine();
        }
    }
}
