/*
 * Builds a tree of XML elements keyed by qualified name and renders it as indented XML text.
 * Descendants are obtained or created through GetChild, and Text is set on leaves. Render first
 * walks the whole tree to gather each distinct non-empty namespace. It declares them all on the
 * outer tag as ns1, ns2 and so on, in first-seen order, then writes the elements with four spaces
 * of indentation per level.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.MicroflowActions.CallWebserviceAction
{
    internal class MXmlNode
    {
        private readonly XmlQualifiedName qualifiedName;
        private readonly List<MXmlNode> children;
        private string text;

        public MXmlNode()
        {
            children = new List<MXmlNode>();
            text = "";
        }

        private MXmlNode(XmlQualifiedName qualifiedName)
            : this()
        {
            this.qualifiedName = qualifiedName;
        }

        private XmlQualifiedName QualifiedName
        {
            get { return qualifiedName; }
        }

        public ReadOnlyList<MXmlNode> Children
        {
            get { return children.ReadOnly(); }
        }

        public string Text
        {
            set { text = value; }
        }

        /// <summary>
        /// Looks up or creates the child: the first child whose qualified name equals childQname is
        /// returned, otherwise a new one is appended. Asking twice for the same name therefore
        /// yields the same node and never a duplicate sibling, and the order of first requests sets
        /// the output order.
        /// </summary>
        internal MXmlNode GetChild(XmlQualifiedName childQname)
        {
            MXmlNode child = children.Find(node => childQname.Equals(node.QualifiedName));
            if (child == null)
            {
                child = new MXmlNode(childQname);
                children.Add(child);
            }
            return child;
        }

        /// <summary>
        /// Walks depth-first, parent before children, adding each namespace once; elements with an
        /// empty namespace need no declaration and are skipped.
        /// </summary>
        private void CollectNamespaces(List<string> namespaces)
        {
            if (qualifiedName.Namespace != "" && !namespaces.Contains(qualifiedName.Namespace))
                namespaces.Add(qualifiedName.Namespace);

            foreach (MXmlNode child in children)
                child.CollectNamespaces(namespaces);
        }

        /// <summary>
        /// The alias is the 1-based position in the collected list, so the second namespace found
        /// is written as "ns2".
        /// </summary>
        private string GetNamespaceAlias(List<string> namespaces, string ns)
        {
            return "ns" + (namespaces.IndexOf(ns) + 1);
        }

        /// <summary>
        /// Elements in no namespace are written without a prefix.
        /// </summary>
        private string GetNamespacePrefix(List<string> namespaces, string ns)
        {
            if (ns == "")
                return "";
            return GetNamespaceAlias(namespaces, ns) + ":";
        }

        /// <summary>
        /// The namespace list is built once here and passed down, so every descendant uses the same
        /// aliases and only the outermost tag carries xmlns declarations. Each declaration goes on
        /// its own line, indented four spaces. For example, an element a in "urn:x" with child b
        /// holding text t renders as an ns1:a start tag with the ns1 declaration, then an indented
        /// ns1:b element containing t, then the closing ns1:a tag.
        /// </summary>
        internal void Render(StringBuilder sb)
        {
            List<string> namespaces = new List<string>();
            CollectNamespaces(namespaces);

            sb.Append("<");
            RenderTag(sb, namespaces);
            foreach (string ns in namespaces)
                sb.AppendLine().Append("    xmlns:").Append(GetNamespaceAlias(namespaces, ns)).Append("=\"").Append(ns).Append("\"");
            sb.Append(">");

            RenderContents(sb, "", namespaces);

            sb.Append("</");
            RenderTag(sb, namespaces);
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
            sb.Append(GetNamespacePrefix(namespaces, qualifiedName.Namespace)).Append(qualifiedName.Name);
        }

        /// <summary>
        /// A node with children writes each child on its own line one level deeper, then indents
        /// its closing tag back to its own level. A leaf writes its text directly between its tags,
        /// so text set on a node that has children is not output.
        /// </summary>
        private void RenderContents(StringBuilder sb, string indent, List<string> namespaces)
        {
            if (children.Count > 0)
            {
                sb.AppendLine();
                foreach (MXmlNode child in children)
                    child.RenderRecursively(sb, indent + "    ", namespaces);
                sb.Append(indent);
            }
            else
            {
                sb.Append(text);
            }
        }
    }
}
