namespace Zenranix.Modeler.Collaboration
{
    /// <summary>
    /// These are constants, so their values are compiled into callers; changing one needs a rebuild
    /// of every user.
    /// </summary>
    public static class ErrorCodes
    {
        /// <summary>
        /// Error code for Outdated Working Copy.
        /// Zenranix Modeler expects this specific error code, so we can not set it to some unused value just because it does not fit into some arbitrary categorization.
        /// The accompanying message is contructed from MFSR or Sprintr response
        /// </summary>
        public const string OUTDATED_WORKING_COPY = "RS004";

        /// <summary>
        /// Error code for invalid collaboration commit keep-alive tokens.
        /// </summary>
        public const string INVALID_KEEP_ALIVE_TOKEN = "RS010";
    }
}
