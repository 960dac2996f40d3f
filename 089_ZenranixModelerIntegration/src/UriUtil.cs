/*
 * Helpers for building and parsing URIs. They join path segments with single slashes, turn a
 * string into a Uri wrapped in a Result instead of an exception, and read a local path from a file
 * URI.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public static class UriUtil
    {
        public static string Combine(params string[] parts)
        {
            var Combine2 = new Func<string, string, string>((part1, part2) =>
            {
                if (String.IsNullOrEmpty(part1))
                {
                    return part2;
                }
                else if (String.IsNullOrEmpty(part2))
                {
                    return part1;
                }
                else
                {
                    return part1.TrimEnd('/') + '/' + part2.TrimStart('/');
                }
            });

            // Folding from an empty seed returns a lone part unchanged, and no parts give an empty
            // string.
            return parts.Aggregate("", Combine2);
        }

        public static Result<Uri> FromString(string url)
        {
            if (String.IsNullOrEmpty(url))
            {
                return Result.Failure<Uri>("Invalid URI: The URI is empty.");
            }

            try
            {
                return Result.Success(new Uri(url));
            }
            catch (UriFormatException err)
            {
                // Only format errors are caught and returned as failures.
                return Result.Failure<Uri>(err);
            }
        }

        public static string ToFilePath(Uri uri)
        {
            // A URI that is not a file URI gives null.
            return uri.IsFile ? uri.LocalPath : null;
        }
    }
}
