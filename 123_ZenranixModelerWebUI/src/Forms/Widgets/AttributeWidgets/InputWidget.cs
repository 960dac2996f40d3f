/*
 * Models an input widget bound to an attribute. It stores whether input is required, a
 * translatable required message, and microflow settings for three events: change, enter and leave.
 * Editability follows from the attribute path: Fix and OnSetAttributePath force Editable to Never
 * when CheckMustBeReadOnlyFor fails, which happens when the attribute cannot be written or the
 * path crosses an association. Check validates the path, the consistency between the required flag
 * and its message, editability and the events. WriteWidgetProperties exports the required flag and
 * an events object as JSON. Subclasses supply the accepted attribute types, which the nested
 * AttributePathConfig passes on to path selection.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Util;
using Newtonsoft.Json;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets
{
	[ModelClass("Forms", "InputWidget")]
	public abstract class InputWidget : AttributeWidget
	{
		public const bool DEFAULT_REQUIRED = false;

		internal const string EVENTS_HAVE_NO_EFFECT_IN_A_NON_EDITABLE_CONTEXT = "Events have no effect inside a non-editable context.";

		private MicroflowSettings onLeaveMicroflowSettings;

		private MicroflowSettings onChangeMicroflowSettings;

		private MicroflowSettings onEnterMicroflowSettings;

		/// <summary>
		/// Held in an undo-aware wrapper; the Required setter changes it through UndoManager.PropDo
		/// so the change is recorded under "required".
		/// </summary>
		private readonly UndoAware<bool> _required;

		private Text requiredMessageText;

		/// <summary>
		/// Attribute types a concrete widget accepts; these are read through
		/// AttributePathConfig.AllowedTypes.
		/// </summary>
		protected abstract IEnumerable<Type> GetAllowedTypes();

		protected InputWidget(IWidgetContainer container) : base(container)
		{
			onLeaveMicroflowSettings = new MicroflowSettings(this, null);
			onChangeMicroflowSettings = new MicroflowSettings(this, null);
			onEnterMicroflowSettings = new MicroflowSettings(this, null);
			_required = new UndoAware<bool>(this, false);
			// The message starts empty in en_US, which Check accepts only while Required stays
			// false.
			requiredMessageText = new Text(this, "en_US", "");
		}

		[ModelProperty("Required", RetentionType.Normal)]
		public bool Required
		{
			get
			{
				return this._required.Value;
			}
			set
			{
				UndoManager.PropDo(this, "required", () => this._required.Value = value);
			}
		}

		[ModelProperty("RequiredMessage", RetentionType.Normal)]
		public Text RequiredMessageText
		{
			get
			{
				return this.requiredMessageText;
			}
			// Replaces the whole Text object. RequiredMessage below only edits the current text
			// inside it, through the undo manager.
			internal set
			{
				this.requiredMessageText = value;
			}
		}

		public string RequiredMessage
		{
			get
			{
				return this.RequiredMessageText.CurrentText;
			}
			set
			{
				UndoManager.PropDo(this, "required message", () => this.RequiredMessageText.CurrentText = value);
			}
		}

		/// <summary>
		/// Reapplies the same read-only rule as OnSetAttributePath. A widget whose attribute cannot
		/// be written ends up with Editable set to Never. A null path leaves Editable untouched.
		/// </summary>
		public override void Fix()
		{
			base.Fix();
			if (this.AttributePath != null && this.MustBeReadOnlyFor(this.AttributePath))
			{
				this.Editable = EditableEnum.Never;
			}
		}

		protected override void OnSetAttributePath()
		{
			base.OnSetAttributePath();
			if (this.AttributePath != null && this.MustBeReadOnlyFor(this.AttributePath))
			{
				this.Editable = EditableEnum.Never;
			}
		}

		[ModelProperty("OnChangeMicroflowSettings", RetentionType.Normal)]
		public MicroflowSettings OnChangeMicroflowSettings
		{
			get
			{
				return this.onChangeMicroflowSettings;
			}
			set
			{
				this.onChangeMicroflowSettings = value;
			}
		}

		[ModelProperty("OnEnterMicroflowSettings", RetentionType.Normal)]
		public MicroflowSettings OnEnterMicroflowSettings
		{
			get
			{
				return this.onEnterMicroflowSettings;
			}
			set
			{
				this.onEnterMicroflowSettings = value;
			}
		}

		[ModelProperty("OnLeaveMicroflowSettings", RetentionType.Normal)]
		public MicroflowSettings OnLeaveMicroflowSettings
		{
			get
			{
				return this.onLeaveMicroflowSettings;
			}
			set
			{
				this.onLeaveMicroflowSettings = value;
			}
		}

		public override void CollectTexts(TextOccurrences occurrences)
		{
			base.CollectTexts(occurrences);
			// Registers the required message so it is listed with the widget's other texts.
			occurrences.AddOccurrence(this, this.requiredMessageText);
		}

		public override void Check(IProblems problems)
		{
			base.Check(problems);
			// The remaining checks all use the attribute path, so they are skipped when the path
			// check fails.
			if (!this.CheckAttributePath(problems))
			{
				return;
			}
			// Two combinations warn: Required true with an empty message, and Required false with
			// a non-empty message. The other two combinations are silent.
			if (this.Required)
			{
				this.RequiredMessageText.WarningIfEmpty(problems, this, "Required message", "Empty required message while required is true", new object[0]);
			}
			else
			{
				this.RequiredMessageText.WarningIfNotEmpty(problems, this, "Required message", "Required message is set even though required is set to false", new object[0]);
			}
			this.CheckEditability(problems);
			this.CheckEvents(problems);
			this.WarnAboutEventsInNonEditableContexts(problems);
		}

		private void CheckEditability(IProblems problems)
		{
			Result result = this.CheckMustBeReadOnlyFor(this.AttributePath);
			// An error is added only when three conditions all hold: the widget is in an editable
			// context, the attribute must be read-only, and Editable is not Never. For example, a
			// widget on an unwritable attribute with an editable setting gets an error. The same
			// widget set to Never, or placed outside an editable context, gets none.
			if (EditableUtil.IsInEditableContext(this) && result.Failed && this.Editable != EditableEnum.Never)
			{
				problems.AddErrorIfFailed(result).At(this);
			}
		}

		private void CheckEvents(IProblems problems)
		{
			this.OnChangeMicroflowSettings.Check(problems, this, this.OnChangeMicroflowConfig);
			this.OnLeaveMicroflowSettings.Check(problems, this, this.OnLeaveMicroflowConfig);
			this.OnEnterMicroflowSettings.Check(problems, this, this.OnEnterMicroflowConfig);
		}

		private void WarnAboutEventsInNonEditableContexts(IProblems problems)
		{
			// Any one of the three microflows being set outside an editable context produces a
			// single warning, however many are set.
			if (!EditableUtil.IsInEditableContext(this) && (this.OnChangeMicroflowSettings.MicroflowId != null || this.OnLeaveMicroflowSettings.MicroflowId != null || this.OnEnterMicroflowSettings.MicroflowId != null))
			{
				problems.AddWarning("Events have no effect inside a non-editable context.").At(this);
			}
		}

		private bool MustBeReadOnlyFor(AttributePath attrPath)
		{
			// True when the attribute cannot be written or the path has steps. An attribute that
			// does not resolve counts as writable.
			return !this.CheckMustBeReadOnlyFor(attrPath).Successful;
		}

		protected override Text GetDefaultLabel()
		{
			// The label is the attribute name with its camel case split into words. When the chain
			// yields null, the caption falls back to "Label".
			string text = this.AttributePath.Apply((AttributePath path) => path.AttributeId.ApplyResolve(this)).Apply((IAttr attr) => attr.Name.DeCamelCase(false));
			return new Text(this).SetEnglishAndDefault(text ?? "Label");
		}

		private Result CheckMustBeReadOnlyFor(AttributePath attrPath)
		{
			IAttr attr = attrPath.AttributeId.ApplyResolve(this);
			if (attr == null)
			{
				// An attribute that does not resolve never forces read-only.
				return Result.Success();
			}
			Result result = attr.Capabilities.CanWrite;
			if (!result.Successful)
			{
				// The failure message combines the attribute's type and name with the error text
				// returned by its CanWrite capability.
				return Result.Failure("Widget must be read-only because it is connected to {0}, which {1}.", new object[]
				{
					attr.TypeAndName(true),
					result.ErrorMessage
				});
			}
			// An attribute reached through association steps forces read-only even when the
			// attribute itself is writable.
			if (attrPath.HasSteps)
			{
				return Result.Failure("Widget must be read-only because it is connected to an associated attribute.", new object[0]);
			}
			return Result.Success();
		}

		public MicroflowSettingsConfig OnChangeMicroflowConfig
		{
			get
			{
				return this.GetEventMicroflowConfig("On change");
			}
		}

		public MicroflowSettingsConfig OnEnterMicroflowConfig
		{
			get
			{
				return this.GetEventMicroflowConfig("On enter");
			}
		}

		public MicroflowSettingsConfig OnLeaveMicroflowConfig
		{
			get
			{
				return this.GetEventMicroflowConfig("On leave");
			}
		}

		/// <summary>
		/// The three events share one configuration apart from the property name, and a new object
		/// is built on every access. Entity is the widget's own enclosing entity. EnclosingEntity
		/// is the entity around the nearest enclosing EntityWidget, or null-propagated through
		/// Apply when there is none.
		/// </summary>
		private MicroflowSettingsConfig GetEventMicroflowConfig(string propertyName)
		{
			return new MicroflowSettingsConfig(propertyName)
			{
				SupportsValidation = true,
				SupportsWidgetValidation = true,
				SupportsProgress = true,
				SupportsAsynchronous = true,
				Entity = this.FindEnclosingEntity(),
				EnclosingEntity = this.FindEnclosingWidget<EntityWidget>().Apply((EntityWidget ew) => ew.FindEnclosingEntity())
			};
		}

		protected override void WriteWidgetProperties(JsonWriter writer, IExportContext context)
		{
			base.WriteWidgetProperties(writer, context);
			if (this.Required)
			{
				// "required" is written as the string "true" and only when Required is set. The
				// message is written in the export language.
				JsonWriterUtil.WriteProperty(writer, "required", "true");
				JsonWriterUtil.WriteProperty(writer, "requiredMsg", this.RequiredMessageText.Get(context.LanguageCode));
			}
			// With no event microflow set, no events object is written at all.
			if (this.OnChangeMicroflowSettings.MicroflowId == null && this.OnEnterMicroflowSettings.MicroflowId == null && this.OnLeaveMicroflowSettings.MicroflowId == null)
			{
				return;
			}
			JsonWriterUtil.WriteStartObjectProperty(writer, "events");
			// Client event names map on change to "change", on enter to "focus" and on leave to
			// "blur".
			this.OnChangeMicroflowSettings.WritePropertiesObject(writer, context.LanguageCode, "change", this.OnChangeMicroflowConfig);
			this.OnEnterMicroflowSettings.WritePropertiesObject(writer, context.LanguageCode, "focus", this.OnEnterMicroflowConfig);
			this.OnLeaveMicroflowSettings.WritePropertiesObject(writer, context.LanguageCode, "blur", this.OnLeaveMicroflowConfig);
			writer.WriteEndObject();
		}

		public override IAttributePathConfig GetAttributePathConfig()
		{
			return new AttributePathConfig(this);
		}

		/// <summary>
		/// Path rules for input widgets. Allowed types come back from the owning widget's
		/// GetAllowedTypes.
		/// </summary>
		private class AttributePathConfig : IAttributePathConfig
		{
			private readonly InputWidget container;

			public AttributePathConfig(InputWidget container)
			{
				this.container = container;
			}

			public IEnumerable<Type> AllowedTypes
			{
				get
				{
					return this.container.GetAllowedTypes();
				}
			}

			public Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association)
			{
				// Only Reference associations are accepted, and the entity at the path's end must
				// own the association. For example, a reference set is rejected, and so is a
				// reference owned by the other side.
				if (association.Type != AssociationType.Reference)
				{
					return Result.Failure("{0} should be of type 'Reference'.", new object[]
					{
						association.TypeAndName(false)
					});
				}
				IEntity entity = path.EndPointId.ApplyResolve(context);
				if (!entity.IsOwnerOf(association))
				{
					return Result.Failure("{0} has no {1}.", new object[]
					{
						entity.TypeAndName(false),
						association.TypeAndName(true)
					});
				}
				return Result.Success();
			}

			public Result IsValidAttributePath(IHasContext context, IEntity enclosingEntity, EntityPath entityPath)
			{
				// Every entity path is accepted.
				return Result.Success();
			}
		}
	}
}
