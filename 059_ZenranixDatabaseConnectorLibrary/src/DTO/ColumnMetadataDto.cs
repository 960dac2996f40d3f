namespace Zenranix.DatabaseConnector.Library.DTO
{
    /// <summary>
    /// One column of a result set or table: its name, attribute type name, SQL type and size.
    /// </summary>
    public class ColumnMetadataDto
    {
        public string Name { get; set; }

        public string DataType { get; set; }

        public string SqlDataType { get; set; }

        public int ColumnSize { get; set; }

        public ColumnMetadataDto()
        {
        }

        public ColumnMetadataDto(string aName, string aDataType, string aSqlDataType, int aColumnSize)
        {
            Name = aName;
            DataType = aDataType;
            SqlDataType = aSqlDataType;
            ColumnSize = aColumnSize;
        }
    }
}
