/*
 * Records one reference from a document object to another object, given either as a single
 * identifier or as a path of identifiers, together with the property that holds it. The document,
 * the selectable element, the property name and the identifier lists are computed on first read
 * and then kept. Flags set through the fluent methods decide whether the reference is shown to the
 * user, skipped in checks, or marks its identifiers as needing module roles. Two usages are equal
 * when their document, origin and property name match, whatever they refer to.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
	[DebuggerDisplay("{DebuggerDisplay, nq}")]
	public class Usage : IEquatable<Usage>
	{
		private readonly Lazy<string> getPropertyName;
		private readonly Lazy<IDocument> cachedDocument;
		private readonly Lazy<IDocumentObject> cachedFocusableOrigin;
		private readonly Lazy<IList<IIdentifier>> cachedIdentifiers;
		private readonly Lazy<IList<IIdentifier>> cachedToplevelIdentifiers;

		[UsedImplicitly]
		public string DebuggerDisplay {
			get {
				var objDisplay = HasPath ? Path.ToString() : Identifier.DebuggerDisplay;
				return "Document = " + Document.DebuggerDisplay + ", Identifier = " + objDisplay;
			}
		}

		#region Constructors

		/// <summary>
		/// Each public constructor sets one of Identifier and Path and leaves the other null;
		/// HasPath then chooses between them.
		/// </summary>
		private Usage(IDocumentObject origin, Func<string> getPropertyName)
		{
			Origin = origin;
			IsRelevantToUser = true;
			IsIgnoredInChecks = false;
			this.getPropertyName = new Lazy<string>(getPropertyName);
			cachedDocument = new Lazy<IDocument>(() => Origin.GetDocument());
			cachedFocusableOrigin = new Lazy<IDocumentObject>(() => Origin.GetSelectableElement());
		}

		public Usage(IDocumentObject origin, IIdentifier identifier, [NotNull] Func<string> getPropertyName)
			: this(origin, getPropertyName)
		{
			Identifier = identifier;
			// Identifiers holds the whole chain from GetAllIdentifiers, for example the module and
			// then the document, while ToplevelIdentifiers holds only the identifier itself.
			cachedIdentifiers = new Lazy<IList<IIdentifier>>(() => identifier.GetAllIdentifiers().ToList());
			cachedToplevelIdentifiers = new Lazy<IList<IIdentifier>>(() => identifier.Singleton().ToList());
		}

		public Usage(IDocumentObject origin, IPath path, [NotNull] Func<string> getPropertyName)
			: this(origin, getPropertyName)
		{
			Path = path;
			// Every step of the path adds its full chain to Identifiers but only itself to
			// ToplevelIdentifiers.
			cachedIdentifiers = new Lazy<IList<IIdentifier>>(() => path.Identifiers.SelectMany(id => id.GetAllIdentifiers()).ToList());
			cachedToplevelIdentifiers = new Lazy<IList<IIdentifier>>(() => path.Identifiers.ToList());
		}

		#endregion

		[PublicAPI]
		public IIdentifier Identifier { get; private set; }

		[PublicAPI]
		public IPath Path { get; private set; }
		public IDocumentObject Origin { get; private set; }
		public IDocument Document { get { return cachedDocument.Value; } }
		public IDocumentObject FocusableOrigin { get { return cachedFocusableOrigin.Value; } }
		public bool IsRelevantToUser { get; private set; }
		public bool IsIgnoredInChecks { get; private set; }
		public bool IsPublicUse { get; private set; }
		public string PropertyName { get { return getPropertyName.Value; } }

		public IList<IIdentifier> Identifiers => cachedIdentifiers.Value;
		public IList<IIdentifier> ToplevelIdentifiers => cachedToplevelIdentifiers.Value;

		private bool HasPath { get { return Path != null; } }
		public string Description { get { return HasPath ? Path.TypeAndName() : Identifier.TypeAndName(); } }

		[PublicAPI]
		public Usage RelevantToUser(bool isRelevantToUser)
		{
			IsRelevantToUser = isRelevantToUser;
			return this;
		}
		
		[PublicAPI]
		public Usage NeedsModuleRoles(bool needsModuleRoles)
		{
			// Passing false leaves an earlier true in place, and a usage without an identifier is
			// never marked.
			Validate.Precondition(!HasPath, "Paths cannot need module roles");
			if (Identifier != null)
			{
				if (needsModuleRoles)
				{
					IsPublicUse = true;
				}
			}
			return this;
		}

		[PublicAPI]
		public Usage IgnoreInChecks(bool isIgnoredInChecks)
		{
			IsIgnoredInChecks = isIgnoredInChecks;
			return this;
		}

		public bool Equals(Usage other)
		{
			if (other == null)
			{
				return false;
			}
			// Identifier and Path are not compared, so Distinct merges references from the same
			// property of the same origin.
			return other.Document == Document && other.Origin == Origin && other.PropertyName == PropertyName;
		}

		public override int GetHashCode()
		{
			return Document.GetHashCode() ^ Origin.GetHashCode() ^ PropertyName.GetHashCode();
		}
	}
}
