/*
 * A document object that can throw errors and provides an undo manager. It exposes its current,
 * default and allowed error handling types, and whether it throws a custom error.
 */
using System.Collections.Generic;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows
{
    public interface ICanThrowError : IDocumentObject, IUndoManagerProvider
    {
        bool ThrowsCustomError { get; }
        ErrorHandlingType ErrorHandlingType { get; set; }
        ErrorHandlingType DefaultErrorHandlingType { get; }
        IReadOnlyList<ErrorHandlingType> GetAllowedErrorHandlingTypes();
    }
}
