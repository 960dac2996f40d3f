/*
 * An internal check that returns whether a string is a valid model-share URL.
 */
using System.Diagnostics.CodeAnalysis;

namespace Zenranix.Modeler.Sharing.Import
{
    internal interface IModelShareUrlRecognizer
    {
        bool IsValidUrl(string url);
    }
}
