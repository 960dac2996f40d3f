/*
 * Record holding a text box property's optional maximum length as view state, compared by value.
 */
using System;
using Zenranix.Modeler.UIFramework.Properties;

namespace Zenranix.Modeler.UIFramework;

public record TextBoxPropertyViewState(Nullable<int> MaxLength) : IPropertyViewState;
