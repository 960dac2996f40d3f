/*
 * Registers the microflow document type as a service, giving its name, icons, sort weight and
 * category. It creates and initialises new Microflow documents and builds MicroflowIdentifier
 * values from a module and a name. Its find-documents entry adds a three-way radio filter on
 * ApplyEntityAccess.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
		/// <summary>
		/// MicroflowDocumentType is the document type whose instances are of the "Microflow" document type.
		/// </summary>
		[Service]
		public class MicroflowDocumentType : ServerSideMicroflowDocumentType<Microflow>
		{
			public override Type InterfaceType => typeof(IMicroflow);

			public override Zenranix.Modeler.Internationalization.LocalizableString Name => "Microflow";

			public override Eto.Drawing.Image EtoIcon => EtoIcons.Microflow;

			public override System.Drawing.Image Icon => Icons.Microflow;

			public override float Weight => 2;

			public override INamedDocumentCategory Category => DocumentTypeRegistry.CommonCategory;

			protected override Option<Microflow> CreateDocument(IFolder container, string suggestedName)
			{
				// Init runs only when the base actually created a document; an empty option is
				// returned unchanged.
				var optFlow = base.CreateDocument(container, suggestedName);
				if (optFlow.HasValue)
				{
					optFlow.Value.Init();
				}

				return optFlow;
			}

			public override Identifier CreateIdentifier(Core.IModule module, string name)
			{
				return new MicroflowIdentifier(module.Identifier, name);
			}

			public override IFindDocumentsEntry GetFindDocumentsEntry()
			{
				return new MicroflowEntry("microflows", GetFindDocumentColumns());
			}

			private class MicroflowEntry : TypedDocumentEntry<Microflow>
			{
				/// <summary>
				/// Starts at Both, so the filter matches every microflow until the user picks Yes
				/// or No.
				/// </summary>
				private Trool applyEntityAccess = Trool.Both;

				public MicroflowEntry(string name, IEnumerable<FindDocumentColumn> columns) : base(name, columns)
				{
				}

				protected override bool Match(Microflow microflow)
				{
					return MatchesTrool(applyEntityAccess, microflow.ApplyEntityAccess);
				}

				private static bool MatchesTrool(Trool expected, bool actual)
				{
					// Yes needs actual true, No needs actual false, and Both accepts either: for
					// expected No and actual true the second clause is false, so the microflow is
					// left out.
					return (expected != Trool.Yes || actual) && !(expected == Trool.No && actual);
				}

				public override void CollectControls(IGroup grp)
				{
					// The radio buttons read and write this entry's own field, which Match then
					// uses for each microflow.
					grp.AddRadioButtonsEnum<Trool>("Apply entity access").Get(() => applyEntityAccess).Set(v => applyEntityAccess = v);
				}
			}
		}
}
