using System;
#nullable enable

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Identifiers which refer to objects by their local name in the parent document (like microflow parameter names or caption names) should implement this interface.
    /// </summary>
    public interface ILocalIdentifier
	{
		/// <summary>
		/// Name of the referred item as encoded in the parent document.
		/// NOTE: only here for debugging purpose.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Type of the object being referred to, as encoded in the parent document.
		/// NOTE: only here for debugging purpose.
		/// </summary>
		/// <remarks>
		/// E.g. if 'this' is a <see cref="NullIdentifier"/> and the referredObject's type is <see cref="MicroflowParameterObject"/>,
		/// then the <see cref="ReferredType"/> should be <see cref="MicroflowParameterType"/>.
		/// </remarks>
		Type ReferredType { get; }

		/// <summary>
		/// This method is triggered when the name of the referred item changes, so the identifier can be updated.
		/// The referredObject is NOT yet updated when this is triggered, so the given parameters should be used.
		/// </summary>
		/// <param name="referredObject">The object whose name is being changed.</param>
		/// <param name="oldName">The previous name of the object.</param>
		/// <param name="newName">The new name of the object.</param>
		void UpdateName(IDocumentObject referredObject, string oldName, string newName);
	}
}
