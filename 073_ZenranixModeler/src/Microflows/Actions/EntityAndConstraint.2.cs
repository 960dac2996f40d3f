/*
 * Pairs an entity with an XPath string as the value carried by the entity selection tree and
 * compared against the current selection. Comparison and hashing treat a null XPath and an empty
 * XPath as the same value.
 */
using Eto.Drawing;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.XPathConstraints;
using System;
using LightIcons = Zenranix.Modeler.Theming.EtoIcons;

namespace Zenranix.Modeler.Microflows.Actions
{
	public class EntityAndConstraint
	{
		private readonly IEntity entity;
		private readonly string xPath;


		internal EntityAndConstraint(IEntity entity, XPathConstraint xPath)
			: this(entity, ObjectUtil.Apply(xPath, x => x.ToString(), null))
		{

		}

		internal EntityAndConstraint(IEntity entity, string xPath)
		{
			this.entity = entity;
			this.xPath = xPath;
		}

		internal IEntity Entity => entity;

		internal string XPath => xPath;

		/// <summary>
		/// For example, (E, null) equals (E, ""), while (E, "[x]") differs from (E, ""). Two null
		/// entities match, but a null entity never matches a non-null one.
		/// </summary>
		public override bool Equals(object obj)
		{
			EntityAndConstraint other = obj as EntityAndConstraint;
			if (other == null) return false;
			if (other.Entity == null)
			{
				if (Entity != null) return false;
			}
			else if (!other.Entity.Equals(Entity)) return false;

			if (String.IsNullOrEmpty(other.XPath))
			{
				if (!String.IsNullOrEmpty(XPath)) return false;
			}
			else if (!other.XPath.Equals(XPath)) return false;

			return true;
		}

		/// <summary>
		/// A null entity and a null or empty XPath add nothing to the hash, which keeps it
		/// consistent with Equals.
		/// </summary>
		public override int GetHashCode()
		{
			int hc = 0;
			if (Entity != null) hc ^= Entity.GetHashCode();
			if (!String.IsNullOrEmpty(XPath)) hc ^= XPath.GetHashCode();
			return hc;
		}
	}
}
