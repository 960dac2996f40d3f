/*
 * Holds named columns of values and gives them back as rows. Each row is an array with one cell
 * per column, in the dictionary's key order. Rows can be enumerated only when every column has the
 * same number of values.
 */
namespace Zenranix.Modeler.Utility.CsvExport
{
    public class CsvExportTable<T> : IEnumerable<IEnumerable<T>>
    {
        /// <summary>
        /// Keyed by title, so calling AddColumn with a title that is already present throws from
        /// Dictionary.Add.
        /// </summary>
        private readonly Dictionary<string, List<T>> columns = new();

        public void AddColumn(string title, IEnumerable<T> values)
        {
            columns.Add(title, values.ToList());
        }

        public IEnumerable<string> GetTitles()
        {
            return columns.Keys;
        }

        public bool IsRectangular()
        {
            return TryGetLength(out _);
        }

        private bool TryGetLength(out int length)
        {
            length = -1;
            // With no columns the length is 0, so an empty table counts as rectangular and yields
            // no rows.
            int columnLength = columns.Count == 0 ? 0 : columns.First().Value.Count;
            // Example: columns of 3, 3 and 2 values make this false, and length stays -1.
            bool isRectangular = columns.All(keyValue => keyValue.Value.Count == columnLength);

            if (isRectangular)
            {
                length = columnLength;
            }

            return isRectangular;
        }

        public IEnumerator<IEnumerable<T>> GetEnumerator()
        {
            // GetEnumerator is an iterator, so this check and its exception run on the first
            // MoveNext, not when GetEnumerator is called.
            if (!TryGetLength(out int length))
            {
                throw new InvalidOperationException("Csv grid is not rectangular");
            }

            // Keys are read once, so each row's cells follow the same key order that GetTitles
            // reports for the header.
            var keys = columns.Keys.ToList();
            for (int i = 0; i < length; i++)
            {
                var row = new T[keys.Count];
                for (int j = 0; j < keys.Count; j++)
                {
                    row[j] = columns[keys[j]][i];
                }

                yield return row;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
