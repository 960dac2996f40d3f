/*
 * Supplies the names offered when the cursor sits in a path identifier that points at an entity. A
 * position object is built with that entity and a flag. On request it appends items to a list the
 * caller owns: the ID column first, then the entity's attributes that allow OQL use, then its
 * associations if the flag is set. Each item's inserted text passes through
 * PathIdentifier.ValidName while its display text keeps the raw name, so the shown and inserted
 * forms can differ.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.DataStorage.Oql.Ast;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using AutoCompleteViewModel = Zenranix.Modeler.Controls.TextEditors.AutoCompleteViewModel;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.DataStorage.Oql.AutoCompletion
{
	/// <summary>
	/// Represents a position at which auto-completion can take place.
	/// </summary>
	/// <remarks>
	/// E.g., if a MetaObjectPart is in a path identifier, then all attributes and associations 
	/// of the current MetaObjectPart are possible auto-completions.
	/// </remarks>
	internal abstract class AutoCompletionPosition
	{
		/// <summary>
		/// Static icons shared by all subclasses, created once when the type is first used.
		/// </summary>
		internal static readonly Eto.Drawing.Image tableIcon = EtoIcons.Table;
		internal static readonly Eto.Drawing.Image columnIcon = EtoIcons.Attribute;
		internal static readonly Eto.Drawing.Image associationIcon = EtoIcons.Association;

		protected AutoCompletionPosition()
		{			
		}

		/// <summary>
		/// Implementations append to the caller's list instead of returning a new one, so the
		/// caller decides the order and can merge several sources.
		/// </summary>
		internal abstract void AddAutoCompletionItems(IHasContext context, List<AutoCompleteViewModel> items, bool inFromClause);		
	}

	internal class MetaObjectMemberPosition : AutoCompletionPosition
	{
		private readonly IEntity contextObject;
		/// <summary>
		/// When false, only ID and the attributes are offered.
		/// </summary>
		private readonly bool addAssociations;

		internal MetaObjectMemberPosition(IEntity contextObject, bool addAssociations)
		{
			this.contextObject = contextObject;
			this.addAssociations = addAssociations;
		}

		internal override void AddAutoCompletionItems(IHasContext context, List<AutoCompleteViewModel> items, bool inFromClause)
		{
			// Add ID
			items.Add(new AutoCompleteViewModel("ID", columnIcon));

			// Add attributes
			IEnumerable<AutoCompleteViewModel> attributeItems = from attribute in contextObject.GetAttributes(true, true, true)
			                                                    where attribute.Capabilities.CanBeUsedInOql
			                                                    select new AutoCompleteViewModel(PathIdentifier.ValidName(attribute.Name), attribute.NameAndType, columnIcon);
			items.AddRange(attributeItems);

			// Add associations
			if (addAssociations)
			{
				// The association's full identifier name is shown as it is and inserted in its
				// ValidName form.
				IEnumerable<AutoCompleteViewModel> associationItems = from association in contextObject.GetAssociations(true, AssociationDirection.Both, AllowedAssociationType.All, false)
				                                                      select new AutoCompleteViewModel(PathIdentifier.ValidName(association.Identifier.FullName), association.Identifier.FullName, associationIcon);
				items.AddRange(associationItems);
			}
		}
	}
}
