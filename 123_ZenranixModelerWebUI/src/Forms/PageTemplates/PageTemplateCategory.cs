/*
 * Groups page templates under a name. The sequence is stored exactly as given, so a lazy query is
 * re-run each time a caller enumerates it.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates
{
    class PageTemplateCategory
    {
        public string Name { get; private set; }
        public IEnumerable<PageTemplate> Templates { get; private set; }

        public PageTemplateCategory(string name, IEnumerable<PageTemplate> templates)
        {
            Name = name;
            Templates = templates;
        }
    }
}
