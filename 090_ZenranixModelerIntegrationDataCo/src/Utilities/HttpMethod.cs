namespace Zenranix.Modeler.Integration.DataContract.Utilities
{
    /// <summary>
    /// To avoid having to reference System.Net.HttpMethod, we encode the methods as constant int.
    /// And because our GrpcApi (only supporting Proto3) cannot encode attributes, we cannot make an enum.
    /// </summary>
    public static class HttpMethod
    {
        /// <summary>
        /// Only PATCH is defined, and 2 is the value callers must send and match.
        /// </summary>
        public const int PATCH = 2;
    }
}
