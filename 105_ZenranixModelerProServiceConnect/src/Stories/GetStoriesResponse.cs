/*
 * Shape of one page from the stories endpoint: the stories on that page plus pagination data. The
 * connector reads only Pagination.Limit, both to decide whether another page is needed and to
 * advance the offset; the other pagination fields go unused. Stories and their tasks are ordered
 * by their SortId values when mapped.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.ProServiceConnector.Stories
{
    internal class GetStoriesResponse
    {
        public PaginationResponse Pagination { get; set; }

        public List<StoryResponse> Items { get; set; }

        public class PaginationResponse
        {
            public string Self { get; set; }

            public int Size { get; set; }

            public int Limit { get; set; }

            public int Total { get; set; }

            public int Offset { get; set; }

            public string Filter { get; set; }
        }

        public class StoryResponse
        {
            public string StoryId { get; set; }

            public string StoryKey { get; set; }

            public string Title { get; set; }

            public string Description { get; set; }

            public string StoryType { get; set; }

            public string StatusId { get; set; }

            public int StoryPoints { get; set; }

            public int SortId { get; set; }

            /// <summary>
            /// Each story's tasks are mapped to task objects ordered by SortId.
            /// </summary>
            public List<TaskResponse> Tasks { get; set; }
        }

        public class TaskResponse
        {
            public string TaskId { get; set; }

            public string Title { get; set; }

            public bool IsDone { get; set; }

            public int SortId { get; set; }
        }
    }
}
