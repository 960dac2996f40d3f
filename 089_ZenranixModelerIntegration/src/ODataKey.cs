/*
 * Models the key of an OData entity source as an undo-aware list of key parts, checks it and turns
 * it into a domain entity key. Each read of EntityKey builds a new EntityKey from the parts as
 * they are at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("Rest", "ODataKey", SdkName="Rest$ODataKey", IndependentProperties=true)]
	public sealed class ODataKey : DocumentObject<IODataEntitySource>, ICheckable
	{
		private readonly UndoAwareList<ODataKeyPart> parts;

		/// <summary>
		/// Checks this document object for any problems and adds them to the specified <paramref name="problems"/> collection.
		/// </summary>
		/// <param name="problems">The collection to add problems to.</param>
		public void Check(IProblems problems)
		{
			// Names are compared ignoring case, so parts named "Id" and "ID" count as duplicates,
			// and every duplicated name goes into a single error.
			var duplicateNames = Parts.Duplicates(p => p.EntityKeyPartName, StringComparer.InvariantCultureIgnoreCase).ToArray();
			if (duplicateNames.Any())
			{
				problems.AddError(ProblemDescriptions.CE6741__DUPLICATE_KEY_NAME(string.Join(", ", duplicateNames))).At(this);
			}
		}
		
		public EntityKey EntityKey 
		{
			get
			{
				// With no parts there is no key, so the result is null rather than an empty
				// EntityKey.
				if (!Parts.Any())
					return null;
				var entityKey = new EntityKey(null);
				entityKey.Parts.AddRange(Parts.Select(part => part.EntityKeyPart(entityKey)));
				return entityKey;
			}
		}
		public ODataKey(IODataEntitySource container) : base(container)
		{
			parts = new UndoAwareList<ODataKeyPart>(this);
		}

		[ModelProperty("Parts", RetentionType.List, SdkName="parts", IsPublic=true)]
		public IList<ODataKeyPart> Parts
		{
			get
			{
				return parts;
			}
		}
	}
}
