/*
 * Output formats for document generation, each with a Description attribute that gives a readable
 * name and a file extension, such as "PDF (.pdf)".
 */
using System.ComponentModel;

namespace Zenranix.Modeler.DocumentTemplates.GenerateDocumentAction
{
    public enum TargetDocumentType
    {
        [Description("HTML (.html)")]
        HTML,

        [Description("PDF (.pdf)")]
        PDF,

        [Description("Word 2007 (.docx)")]
        DOCX,

        [Description("Word 2003 (.doc)")]
        DOC,

        [Description("Rich-text format (.rtf)")]
        RTF,

        [Description("Open Office (.odt)")]
        ODT
    }
}
