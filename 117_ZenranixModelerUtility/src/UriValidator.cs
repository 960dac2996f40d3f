/*
 * Checks that a string is a well-formed absolute URI whose scheme is in a set chosen by three
 * flags for http, https and file. GetValidUri allows only http and https and throws
 * NotSupportedException otherwise, while IsAllowed lets the caller pick the schemes and returns a
 * bool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;

namespace Zenranix.Modeler.Utility;

[Service]
internal class UriValidator : IUriValidator
{
    public Uri GetValidUri(string uri)
    {
        return GetValidUri(uri, true, true, false);
    }

    private static Uri GetValidUri(string uri, bool allowHttp, bool allowHttps, bool allowFile)
    {
        var validatedUri = ValidateUri(uri, allowHttp, allowHttps, allowFile);
        if (!validatedUri.HasValue)
        {
            throw new NotSupportedException("Specified uri is invalid.");
        }

        return validatedUri.Value;
    }

    public bool IsAllowed(string uri, bool allowHttp, bool allowHttps, bool allowFile)
    {
        var validatedUri = ValidateUri(uri, allowHttp, allowHttps, allowFile);
        return validatedUri.HasValue;
    }

    private static Option<Uri> ValidateUri(string uri, bool allowHttp, bool allowHttps, bool allowFile)
    {
        Uri result = null;
        // Both checks are needed: IsWellFormedUriString screens the text, and TryCreate supplies
        // the Uri whose Scheme is compared. For example, a file URI fails unless allowFile is set.
        return (Uri.IsWellFormedUriString(uri, UriKind.Absolute)
                && Uri.TryCreate(uri, UriKind.Absolute, out result)
                && AllowedSchemes(allowHttp, allowHttps, allowFile).Contains(result.Scheme))
            ? Option.Some(result)
            : Option.None;
    }

    private static IEnumerable<string> AllowedSchemes(bool allowHttp, bool allowHttps, bool allowFile)
    {
        if (allowHttp)
        {
            yield return Uri.UriSchemeHttp;
        }

        if (allowHttps)
        {
            yield return Uri.UriSchemeHttps;
        }

        if (allowFile)
        {
            yield return Uri.UriSchemeFile;
        }
    }
}
