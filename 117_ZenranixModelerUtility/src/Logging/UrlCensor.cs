namespace Zenranix.Modeler.Utility.Logging
{
    /// <summary>
    /// Keeps the names of a URL's query parameters and puts a mask in place of their values, which
    /// may hold tokens or personal data.
    /// </summary>
    [Service]
    public class UrlCensor : IUrlCensor
    {
        private const string mask = "***";

        public string CensorParameters(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return url;
            }

            var queryStart = url.IndexOf('?');
            if (queryStart < 0)
            {
                return url;
            }

            var fragmentStart = url.IndexOf('#', queryStart);
            var query = fragmentStart < 0 ? url.Substring(queryStart + 1) : url.Substring(queryStart + 1, fragmentStart - queryStart - 1);
            var censored = query.Split('&').Select(parameter =>
            {
                var separator = parameter.IndexOf('=');
                return separator < 0 ? parameter : parameter.Substring(0, separator + 1) + mask;
            });

            // The fragment can carry parameters as well (sign-in redirects), so it goes too.
            return url.Substring(0, queryStart + 1) + string.Join("&", censored);
        }
    }
}
