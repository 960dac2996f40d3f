using System.Collections.Generic;
using System.Security;
using System.Text;
using System.Xml;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// A small XML element tree used to build request templates from parameter paths: children are
	/// found or added by qualified name, and each element renders itself with its text or children.
	/// The root made by the parameterless constructor has no name and is only a container.
	/// </summary>
	public class MxXmlNode
	{
		private readonly List<MxXmlNode> children = new List<MxXmlNode>();

		public MxXmlNode()
		{
		}

		private MxXmlNode(XmlQualifiedName name, MxXmlNode parent)
		{
			Name = name;
			Parent = parent;
		}

		public XmlQualifiedName Name { get; }

		public MxXmlNode Parent { get; }

		public string Text { get; set; }

		public IEnumerable<MxXmlNode> Children => children;

		/// <summary>
		/// Returns the child with the given name, adding it at the end when there is none yet.
		/// </summary>
		public MxXmlNode GetChild(XmlQualifiedName name)
		{
			foreach (var child in children)
			{
				if (child.Name == name)
					return child;
			}

			var newChild = new MxXmlNode(name, this);
			children.Add(newChild);
			return newChild;
		}

		/// <summary>
		/// Writes this element; the namespace is declared where it differs from the parent's.
		/// </summary>
		public void Render(StringBuilder builder)
		{
			var ns = Name.Namespace ?? string.Empty;
			var parentNs = Parent?.Name?.Namespace ?? string.Empty;
			builder.Append('<').Append(Name.Name);
			if (ns != parentNs)
				builder.Append(" xmlns=\"").Append(SecurityElement.Escape(ns)).Append('"');
			builder.Append('>');
			if (Text != null)
				builder.Append(SecurityElement.Escape(Text));
			foreach (var child in children)
				child.Render(builder);
			builder.Append("</").Append(Name.Name).Append('>');
		}
	}
}
