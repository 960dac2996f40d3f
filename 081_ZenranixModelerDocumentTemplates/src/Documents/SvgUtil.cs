/*
 * Reports an error when a document-template element shows an enumeration attribute as images and
 * that enumeration has a value with an SVG image. The check stops without a problem whenever the
 * format is not image, the path or attribute does not resolve, or the attribute is not of
 * enumeration type.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.WebUI.Forms.Common;

namespace Zenranix.Modeler.DocumentTemplates.Documents
{
    internal static class SvgUtil
    {
        public static void CheckEnumerationForSvg(IProblems problems, IDocumentObject origin, FormattingInfo formattingInfo, AttributePath attributePath)
        {
            if (formattingInfo.EnumFormat != EnumFormat.Image)
            {
                return;
            }

            var attribute = attributePath != null ? IdentifierUtil.Resolve(attributePath.AttributeId, origin) : null;
            if (attribute == null)
            {
                return;
            }

            if (!(attribute.Type is EnumerationAttributeType enumerationAttributeType))
            {
                return;
            }

            var enumeration = IdentifierUtil.Resolve(enumerationAttributeType.EnumerationId, origin);
            // A value whose image does not resolve is treated as not SVG.
            if (enumeration != null && enumeration.Values.Any(v => IdentifierUtil.Resolve(v.ImageId, origin)?.ImageFormat == Images.MxImageFormat.Svg))
            {
                problems.AddError(ProblemDescriptions.CE6006__ENUMERATIONS_WITH_SVG_IMAGES_ARE_NOT_SUPPORTED_IN_DOCUMENT_TEMPLATES).At(origin);
            }
        }
    }
}
