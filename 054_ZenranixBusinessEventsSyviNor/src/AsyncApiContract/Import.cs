/*
 * Reads a contract file's whole text. A null or empty path returns false and leaves the contract
 * null; any other path returns the text and true.
 */
using System.ComponentModel.Composition;
using System.IO;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiContract
{
    /// <summary>
    /// export
    /// </summary>
    [Export(typeof(IImport))]
    public class Import : IImport
    {
        public bool TryImportContractFromFile(string? filePath, out string? contract)
        {
            contract = null;
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }
            // A missing or unreadable file makes StreamReader throw, so the method does not return
            // false in that case.
            using (var sr = new StreamReader(filePath))
            {
                contract = sr.ReadToEnd();
                return true;
            }
        }
    }
}
