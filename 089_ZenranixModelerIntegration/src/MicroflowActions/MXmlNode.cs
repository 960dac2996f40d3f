/*
 * Builds a small XML tree in memory and renders it as indented text. GetChild finds or creates a
 * child by qualified name, so repeated calls with the same name return the same node. Render
 * collects every distinct non-empty namespace in depth-first order and declares each one on the
 * root as nsN. It then writes the tags recursively with those prefixes, indenting four spaces per
 * level.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.MicroflowActions
{
	internal class MXmlNode
	{
		private readonly XmlQualifiedName qualifiedName;
		private readonly List<MXmlNode> children;
		/// <summary>
		/// Text is written only for nodes without children; once a node has children, its text is
		/// not rendered.
		/// </summary>
		private string text;

		public ReadOnlyList<MXmlNode> Children => EnumerableUtil.ReadOnly(children);

		public string Text
		{
			set
			{
				this.text = value;
			}
		}

		XmlQualifiedName QualifiedName => qualifiedName;

		public MXmlNode()
		{
			this.children = new List<MXmlNode>();
			this.text = "";
		}

		private MXmlNode(XmlQualifiedName qualifiedName)
			: this()
		{
			this.qualifiedName = qualifiedName;
		}

		internal MXmlNode GetChild(XmlQualifiedName childQname)
		{
			MXmlNode mxmlNode = children.Find(delegate(MXmlNode node)
			{
				return childQname.Equals(node.QualifiedName);
			});
			if (mxmlNode == null)
			{
				mxmlNode = new MXmlNode(childQname);
				children.Add(mxmlNode);
			}
			return mxmlNode;
		}

		private void CollectNamespaces(List<string> namespaces)
		{
			if (this.qualifiedName.Namespace != "" && !namespaces.Contains(this.qualifiedName.Namespace))
			{
				namespaces.Add(this.qualifiedName.Namespace);
			}
			foreach (MXmlNode child in children)
			{
				child.CollectNamespaces(namespaces);
			}
		}

		private string GetNamespaceAlias(List<string> namespaces, string ns)
		{
			// Aliases are one-based in collection order: the first namespace becomes ns1, the
			// second ns2.
			return "ns" + (namespaces.IndexOf(ns) + 1);
		}

		private string GetNamespacePrefix(List<string> namespaces, string ns)
		{
			// A node with an empty namespace is written with a bare tag and no prefix.
			if (!(ns == ""))
			{
				return GetNamespaceAlias(namespaces, ns) + ":";
			}
			return "";
		}

		internal void Render(StringBuilder sb)
		{
			List<string> list = new List<string>();
			CollectNamespaces(list);
			sb.Append("<");
			RenderTag(sb, list);
			foreach (string item in list)
			{
				// Each declaration goes on its own indented line inside the root's opening tag;
				// for example, one namespace urn:a adds xmlns:ns1="urn:a".
				sb.AppendLine().Append("    xmlns:").Append(GetNamespaceAlias(list, item)).Append("=\"")
					.Append(item)
					.Append("\"");
			}
			sb.Append(">");
			RenderContents(sb, "", list);
			sb.Append("</");
			RenderTag(sb, list);
			sb.AppendLine(">");
		}

		private void RenderRecursively(StringBuilder sb, string indent, List<string> namespaces)
		{
			sb.Append(indent);
			sb.Append("<");
			RenderTag(sb, namespaces);
			sb.Append(">");
			RenderContents(sb, indent, namespaces);
			sb.Append("</");
			RenderTag(sb, namespaces);
			sb.AppendLine(">");
		}

		private void RenderTag(StringBuilder sb, List<string> namespaces)
		{
			sb.Append(GetNamespacePrefix(namespaces, this.qualifiedName.Namespace)).Append(this.qualifiedName.Name);
		}

		private void RenderContents(StringBuilder sb, string indent, List<string> namespaces)
		{
			// With children, each child goes on its own line one level deeper and the closing tag
			// is indented back to this node's level; a leaf instead writes its text inline between
			// its tags.
			if (children.Count > 0)
			{
				sb.AppendLine();
				foreach (MXmlNode child in children)
				{
					child.RenderRecursively(sb, indent + "    ", namespaces);
				}
				sb.Append(indent);
			}
			else
			{
				sb.Append(this.text);
			}
		}
	}
}
