/*
 * Computes a lowercase hex SHA-256 string for a path, hashing a file directly and a directory as
 * the joined hashes of its files.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Extensibility
{
    [Service]
    internal class HashingService : IHashingService
    {
        private readonly IFileSystem _fileSystem;

        public HashingService(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        /// <summary>
        /// Chooses the branch by the path's Directory attribute.
        /// </summary>
        public string CreateSha256Hash(string path)
        {
            if (!_fileSystem.GetAttributes(path).HasFlag(FileAttributes.Directory))
            {
                return CreateSha256HashOfFile(path);
            }

            return CreateSha256HashOfDirectory(path);
        }

        private string CreateSha256HashOfFile(string filePath)
        {
            using (var stream = _fileSystem.OpenFileForReading(filePath))
            {
                var sha256 = SHA256.Create();
                // Gives 64 lowercase hex characters with the dashes of BitConverter removed.
                return BitConverter.ToString(sha256.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
            }
        }

        /// <summary>
        /// Hashes are joined without separators in enumeration order, including subfolders: three
        /// files give 192 characters, an empty directory gives "".
        /// </summary>
        private string CreateSha256HashOfDirectory(string directory)
        {
            var builder = new StringBuilder();
            foreach (var file in _fileSystem.GetFilesInDirectory(directory, "*", SearchOption.AllDirectories))
            {
                builder.Append(CreateSha256HashOfFile(file));
            }

            return builder.ToString();
        }
    }
}
