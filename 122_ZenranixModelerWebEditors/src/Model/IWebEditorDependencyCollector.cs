/*
 * Collectors keyed by a Type return the model dependencies of a document; includeUnit defaults to
 * true.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebEditors.Model;

[RegisterAll]
public interface IWebEditorDependencyCollector
{
    Type Type { get; }

    ICollection<ModelDependency> GetDependencies(IDocument unit, bool includeUnit = true);
}
