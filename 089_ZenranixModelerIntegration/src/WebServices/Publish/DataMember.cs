/*
 * Models one member of the data published for a parameter or operation, as an abstract base whose
 * subclasses supply validation, checking and usage collection. Members nest inside other members,
 * so the path is rebuilt by walking up the container chain, and the owning parameter or operation
 * is found by climbing until one appears. EqualTo matches a member against a tree node by
 * comparing the attribute or association they wrap.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.DomainModels;
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
	/// <summary>
    /// Represents a member of the data of a published parameter or operation.
	/// </summary>
	[ModelClass( "WebServices", "DataMember" )]
	public abstract class DataMember : DocumentObject<IDocumentObject>
	{
		protected DataMember(IDocumentObject container, string elementName, bool isOptional)
			: base(container)
		{
			ElementName = elementName;
			IsOptional = isOptional;
		}

		[ModelProperty("ElementName", RetentionType.Serializable)]
		public string ElementName { get; set; }

		[ModelProperty("IsOptional", RetentionType.Serializable)]
		public bool IsOptional { get; set; }

		/// <summary>
		/// Computed on every read from the container chain: a member "Name" inside a member
		/// "Customer" yields "Customer.Name".
		/// </summary>
		[ModelProperty("Path", RetentionType.Deserializable)]
		public string Path
		{
			get { return GetPath(); }
		}

		/// <summary>
		/// The base yields only this member; a subclass can override it to include members nested
		/// below it.
		/// </summary>
		public virtual IEnumerable<DataMember> AllMembers
		{
			get { yield return this; }
		}

		/// <summary>
		/// Matches only a DataAttribute against a DataAttributeNode, or a DataAssociation against a
		/// DataAssociationNode; any other pairing returns false.
		/// </summary>
		public bool EqualTo(DataMemberNode other)
		{
			DataAttribute attr = this as DataAttribute;
			if (attr != null)
			{
				DataAttributeNode sibling = other as DataAttributeNode;
				return sibling != null && object.Equals(sibling.Attribute, attr.Attribute);
			}

			DataAssociation assoc = this as DataAssociation;
			if (assoc != null)
			{
				DataAssociationNode sibling = other as DataAssociationNode;
				return sibling != null && object.Equals(sibling.Association, assoc.Association);
			}

			return false;
		}

		public abstract void CollectUsages(Usages usages);

		/// <summary>
		/// Returns null when the chain reaches a container that is neither a DataMember, a
		/// parameter nor an operation.
		/// </summary>
		protected IDocumentObject GetParameterOrOperation()
		{
			if (this.Container is PublishedParameter || this.Container is PublishedOperation)
			{
				return this.Container;
			}

			DataMember owner = this.Container as DataMember;
			if (owner != null)
			{
				return owner.GetParameterOrOperation();
			}

			return null;
		}

		private string GetPath()
		{
			string path = string.Empty;

			DataMember owner = this.Container as DataMember;
			if (owner != null)
			{
				path = owner.GetPath() + ".";
			}

			string result = path + this.ElementName;

			return result;
		}

		internal abstract bool IsValid(Entity entity);

		internal abstract void Check(Problems problems);
	}
}
