using Zenranix.Modeler.Storage.Caches;

namespace Zenranix.Modeler.Storage.Mpr.Storage
{
	/// <summary>
	/// Holds the versions and schema hash written to a file's metadata.
	/// </summary>
	internal interface IMetadataStore
	{
		/// <summary>
		/// Initializes new object.
		/// </summary>
		/// <param name="productVersion">The current product version.</param>
		/// <param name="buildVersion">The types build version.</param>
		/// <param name="typeCache">Type cache</param>
		void Init(string productVersion, string buildVersion, ITypeCache typeCache);

		/// <summary>
		/// Gets the used type cache.
		/// </summary>
		/// <value>
		/// The type cache.
		/// </value>
		ITypeCache TypeCache { get; }

		/// <summary>
		/// Gets the product version.
		/// </summary>
		/// <value>
		/// The product version.
		/// </value>
		string ProductVersion { get; }

		/// <summary>
		/// Gets the build version.
		/// </summary>
		/// <value>
		/// The build version.
		/// </value>
		string BuildVersion { get; }

		/// <summary>
		/// Gets the calculated schema hash.
		/// </summary>
		/// <value>
		/// The schema hash.
		/// </value>
		string SchemaHash { get; }
	}
}
