using System;
using System.Collections.Generic;
using Zenranix.Modeler.UIFramework.Properties;

namespace Zenranix.Modeler.UIFramework;

/// <summary>
/// Instructs <see cref="IPropertyViewBinder"/> to treat the associated view component as a single value choice property.
/// </summary>
public record ChoicePropertyViewState(
    IEnumerable<object> AllowedValues,
    Func<object, string> GetCaption,
    bool AllowTyping) : IPropertyViewState;
