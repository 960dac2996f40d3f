/*
 * Fills Handlebars templates with a data object and optionally writes the result to a file through
 * the injected file system; WriteTemplate is FillTemplate followed by a single write.
 */
using System;
using HandlebarsDotNet;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeGeneration
{
	[Service]
	internal sealed class TemplateWriter : ITemplateWriter
	{
		// Code is written as is: no HTML escaping of the filled-in values.
		private static readonly IHandlebars handlebars = Handlebars.Create(new HandlebarsConfiguration { NoEscape = true });

		private readonly IFileSystem fileSystem;

		public TemplateWriter(IFileSystem fileSystem)
		{
			this.fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
		}

		public string FillTemplate(object data, string template)
		{
			if (template == null)
				throw new ArgumentNullException(nameof(template));
			// The template is compiled again on every call; a null template throws before
			// compiling, while null data is passed on to the compiled template.
			return handlebars.Compile(template)(data);
		}

		public void WriteTemplate(string filePath, object data, string template)
		{
			fileSystem.WriteAllText(filePath, FillTemplate(data, template));
		}
	}
}
