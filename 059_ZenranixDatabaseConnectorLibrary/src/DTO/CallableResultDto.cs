namespace Zenranix.DatabaseConnector.Library.DTO
{
    /// <summary>
    /// Result of a callable run in live preview: an optional result set, the row count and the
    /// output parameters.
    /// </summary>
    public class CallableResultDto
    {
        public ResultSetDto ResultSet { get; set; }

        public int RowsAffected { get; set; }

        public CallableParameterResultDto CallableParameterResult { get; set; } = new CallableParameterResultDto();
    }
}
