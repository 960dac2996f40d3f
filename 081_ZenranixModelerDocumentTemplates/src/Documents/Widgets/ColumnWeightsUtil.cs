/*
 * Keeps a list of integer column weights: one helper overwrites it from a semicolon-separated
 * string, the other refills it with near-equal shares that add up to 100 inside one undoable step.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets
{
    public static class ColumnWeightsUtil
    {
        public static void UpdateWithString(IList<int> columnWeights, string text)
        {
            // int.Parse throws on any part that is not a number, such as "30;x". A count that
            // differs from the list leaves it unchanged, e.g. "50;50" for three columns.
            var weights = text.Split(';').Select(int.Parse).ToList();
            if (weights.Count != columnWeights.Count)
            {
                return;
            }

            for (int w = 0; w < weights.Count; w++)
            {
                columnWeights[w] = weights[w];
            }
        }

        public static void ResetWeights(IDocumentObject getDocument, IList<int> weights, int nrOfColumns)
        {
            UndoManager.Do(getDocument, (LocalizableString)"reset column widths", () =>
            {
                weights.Clear();
                // Integer division rounds down and the last column takes the rest, so the sum is
                // exactly 100: three columns give 33, 33 and 34.
                int columnWeight = 100 / nrOfColumns;
                int sum = 0;
                for (int i = 0; i < nrOfColumns; i++)
                {
                    if (i == nrOfColumns - 1)
                    {
                        weights.Add(100 - sum);
                    }
                    else
                    {
                        weights.Add(columnWeight);
                        sum += columnWeight;
                    }
                }
            });
        }
    }
}
