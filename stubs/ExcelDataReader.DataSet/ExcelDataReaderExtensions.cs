// Stands in for the ExcelDataReader.DataSet package (not served by the registry here): the
// AsDataSet extension the service (014) and the portal (009) call, without a configuration. Each
// worksheet becomes a DataTable named after the sheet, with columns Column0, Column1, ... and
// every row of the sheet, header rows included.
using System;
using System.Data;

namespace ExcelDataReader
{
    public static class ExcelDataReaderExtensions
    {
        public static DataSet AsDataSet(this IExcelDataReader reader)
        {
            DataSet dataSet = new DataSet();
            reader.Reset();
            do
            {
                DataTable table = new DataTable(reader.Name);
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    table.Columns.Add("Column" + i, typeof(object));
                }

                while (reader.Read())
                {
                    object[] values = new object[reader.FieldCount];
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        values[i] = reader.GetValue(i) ?? DBNull.Value;
                    }

                    table.Rows.Add(values);
                }

                dataSet.Tables.Add(table);
            }
            while (reader.NextResult());

            return dataSet;
        }
    }
}
