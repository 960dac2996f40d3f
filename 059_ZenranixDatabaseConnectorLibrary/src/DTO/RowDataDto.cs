/*
 * One row's cell values as objects, kept in list order.
 */
using System.Collections.Generic;

namespace Zenranix.DatabaseConnector.Library.DTO
{
    public class RowDataDto
    {
        public IList<object> RowList { get; set; } = new List<object>();
    }
}
