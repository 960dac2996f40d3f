/*
 * A project-settings model element that pairs an action activity type name with a default
 * background color, plus a property-path step renderer for that element. Both values sit in
 * UndoAware wrappers created with this object as owner, and the public properties read and write
 * through them. The describable implementation builds a display text from the type and, depending
 * on the requested detail, the color and the resolved action type. The renderer accepts only
 * ActionActivityDefaultColor and produces no text for any step.
 */
using System.Text;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Microflows;
using Zenranix.Common.Util;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Database;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.UndoStack;
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Diffing;
using Zenranix.Modeler.Main.Versioning;

namespace Zenranix.Modeler.Settings
{
	[ModelClass("Settings", "ActionActivityDefaultColor", SdkName = "Settings$ActionActivityDefaultColor")]
	[UINameAttribute("Default color")]
	public sealed class ActionActivityDefaultColor : DocumentObject<ModelerProjectSettings>, IDescribable
	{
		public const string DEFAULT_ACTION_ACTIVITY_TYPE = "";
		public const ActionActivityColor DEFAULT_BACKGROUND_COLOR = ActionActivityColor.LightBlue;

		private readonly UndoAware<string> _actionActivityType;
		private readonly UndoAware<ActionActivityColor> _backgroundColor;

		/// <summary>
		/// Always starts with the element's type description. The color caption is added only for
		/// exactly Detailed. The action type is added for every DescriptionType that compares at or
		/// above Specified.
		/// </summary>
		string IDescribable.GetCustomDescription(DescriptionType descriptionType)
		{
			var result = new StringBuilder();
			result.Append(Description.Type(GetType()));
			if (descriptionType == DescriptionType.Detailed)
			{
				result.Append(" '" + EnumUtil.GetCaption(BackgroundColor).DeCamelCase() + "'");
			}
			if (descriptionType >= DescriptionType.Specified)
			{
				// The stored type name is resolved through TypeCache, and its description is what
				// appears in quotes, not the raw string.
				var type = TypeCache.GetCachedType(ActionActivityType).Type;
				result.Append(" for '" + Description.Type(type) + "'");
			}
			return result.ToString();
		}

		/// <summary>
		/// The color always starts at DEFAULT_BACKGROUND_COLOR, whatever action type is passed.
		/// </summary>
		public ActionActivityDefaultColor(ModelerProjectSettings container, string actionActivityType) : base(container)
		{
			_actionActivityType = new UndoAware<string>(this, actionActivityType);
			_backgroundColor = new UndoAware<ActionActivityColor>(this, DEFAULT_BACKGROUND_COLOR);
		}

		/// <summary>
		/// Delegates with DEFAULT_ACTION_ACTIVITY_TYPE, so an instance built this way also gets the
		/// default color.
		/// </summary>
		[UsedImplicitly]
		private ActionActivityDefaultColor(ModelerProjectSettings container) : this(container, DEFAULT_ACTION_ACTIVITY_TYPE)
		{
		}

		[ModelProperty("ActionActivityType", RetentionType.ModelUnitOutputPersisted, SdkName = "actionActivityType")]
		public string ActionActivityType
		{
			get { return _actionActivityType.Value; }
			set { _actionActivityType.Value = value; }
		}

		[ModelProperty("BackgroundColor", RetentionType.ModelUnitOutputPersisted, SdkName = "backgroundColor")]
		public ActionActivityColor BackgroundColor
		{
			get { return _backgroundColor.Value; }
			set { _backgroundColor.Value = value; }
		}
	}

	[Service]
	public class ActionActivityDefaultColorPropertyPathStepRenderer : IPropertyPathStepRenderer
	{
		/// <summary>
		/// Exact type comparison. The step name and the next step type are ignored.
		/// </summary>
		public bool IsApplicable(Type type, string storagePropertyName, Option<Type> nextStepType)
		{
			return type == typeof(ActionActivityDefaultColor);
		}

		public Option<string> Render(IPropertyPathStep step)
		{
			// Returns Option.None for every step, so this renderer supplies no text of its own.
			return Option.None;
		}
	}
}
