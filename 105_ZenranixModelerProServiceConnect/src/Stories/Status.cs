/*
 * Immutable record pairing a status identifier with its name, exposed as IStatus.
 */
using Zenranix.Modeler.Sprintr.Api;

namespace Zenranix.Modeler.ProServiceConnector.Stories;

public record Status(string Id, string Name) : IStatus;
