/*
 * Model interface for mapping one request parameter, registered as
 * Integration/RequestParameterMapping. It pairs a stored parameter name with read-only XML schema
 * facets.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	[ModelInterface("Integration", "RequestParameterMapping")]
	public interface IRequestParameterMapping : IDocumentObject, IHasUsages
	{
		/// <summary>
		/// ParameterName is the only settable member, and it is stored with the module.
		/// </summary>
		[ModelProperty("ParameterName", RetentionType.WithModule)]
		string ParameterName { get; set; }

		/// <summary>
		/// This facet and the ones below have only getters and are marked NonStorable, so
		/// implementations supply them rather than loading them from storage.
		/// </summary>
		[ModelProperty("XmlPrimitiveType", RetentionType.NonStorable)]
		XmlPrimitiveType XmlPrimitiveType { get; }

		[ModelProperty("Nillable", RetentionType.NonStorable)]
		bool Nillable { get; }

		[ModelProperty("IsOptional", RetentionType.NonStorable)]
		bool IsOptional { get; }

		[ModelProperty("IsXmlAttribute", RetentionType.NonStorable)]
		bool IsXmlAttribute { get; }

		[ModelProperty("MaxLength", RetentionType.NonStorable)]
		int MaxLength { get; }

		[ModelProperty("FractionDigits", RetentionType.NonStorable)]
		int FractionDigits { get; }

		[ModelProperty("TotalDigits", RetentionType.NonStorable)]
		int TotalDigits { get; }
	}
}
