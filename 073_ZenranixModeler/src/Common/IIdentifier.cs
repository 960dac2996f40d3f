using System;
using System.Collections.Generic;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
#nullable enable
namespace Zenranix.Modeler.Common
{
	/// <summary>
	/// Marker interface for classes which can act as a reference to an <see cref="IIdentifiable"/>.
	/// </summary>
	public interface IIdentifier
    {
        /// <summary>
        /// NOTE: only for debugging purpose.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The type of the object being referred to. This type should be of type IIdentifiable
        /// </summary>
        Type ResolvedType { get; }

		/// <summary>
		/// NOTE: only for debugging purpose.
		/// </summary>
		string FullName { get; }

		/// <summary>
		/// NOTE: only for debugging purpose.
		/// </summary>
		string DebuggerDisplay { get; }

        /// <summary>
        /// Makes this identifier refer to the same target as the given one.
        /// </summary>
        void MakeIdenticalTo(IIdentifier newIdentifier);
        IEnumerable<IIdentifier> GetAllIdentifiers();

		/// <summary>
		/// Resolves without caching. Failure comes back in the Result.
		/// </summary>
		Result<IIdentifiable> ResolveUntypedUncached(IHasContext context);

		Result<IDocument> GetDocument(IHasContext context);
    }

	/// <summary>
	/// The out parameter makes it covariant, so an identifier of a derived type counts as one of
	/// its base type.
	/// </summary>
	public interface IIdentifier<out TIdentifiable> : IIdentifier
		where TIdentifiable : class, IIdentifiable
	{
		IResult<TIdentifiable> ResolveUncached(IHasContext context);
	}
}
