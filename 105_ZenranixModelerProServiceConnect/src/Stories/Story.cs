/*
 * Immutable story record exposed as IStory; its generated equality compares the Tasks sequence by
 * reference, not by contents.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Sprintr.Api;

namespace Zenranix.Modeler.ProServiceConnector.Stories;

public record Story(string Id, string Key, string Title, string Description, string Type, string StatusId, int StoryPoints, IEnumerable<ITask> Tasks) : IStory;
