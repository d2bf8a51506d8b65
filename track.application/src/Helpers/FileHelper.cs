/*
 * Provides file-system and CSV utilities: creating the directory for a path, reading a text file
 * into a list of lines, and turning those lines into a DataTable of string columns. The lines from
 * ReadCSVText are the input of GetCsvData, which splits each line on semicolons. Errors in
 * EnsureDirectoryExists and ReadCSVText are logged through AppLog rather than thrown.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using track.infrastructure.logging;

namespace track.application.Helpers
{
    public static class FileHelper
    {
        public static void EnsureDirectoryExists(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                AppLog.Log.Debug("Path is null or empty");
                return;
            }

            // A path with an extension is treated as a file, and its parent directory is created
            // instead, so a folder with a dot in its name, such as "logs.old", is never created
            // itself.
            if (Path.HasExtension(path))
            {
                path = Path.GetDirectoryName(path);
            }

            try
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
            }
            catch (Exception exception)
            {
                AppLog.Log.Error("", exception);
            }
        }

        /// <summary>
        ///     Read a txt file and return a collection with the content
        /// </summary>
        /// <returns>An array list with de lines of text inside the file</returns>
        public static ArrayList ReadCSVText(string filePath)
        {
            // On any read error the reader is closed, the error is logged and the lines read so
            // far are returned, so a missing file gives an empty list. Encoding.Default depends on
            // the runtime and the system.
            ArrayList retorno = new ArrayList();
            StreamReader reader = null;
            try
            {
                reader = new StreamReader(filePath, Encoding.Default);

                string lineContent = null;

                while ((lineContent = reader.ReadLine()) != null)
                {
                    retorno.Add(lineContent);
                }

                reader.Close();
            }
            catch (Exception exception)
            {
                if (reader != null)
                {
                    reader.Close();
                }

                AppLog.Log.Error("FileREWR (readCSVText) - error reading data.", exception);
            }

            return retorno;
        }

        /// <summary>
        /// The first columnHeaderCount lines are headers, joined field by field: the header lines
        /// "Na;Ci" and "me;ty" give the columns "Name" and "City", with spaces removed. The lines
        /// after them become rows. Fields are split on every semicolon with no quote handling, and
        /// empty fields are kept. Each later header line needs at least as many fields as the
        /// first, and no data line may have more fields than there are columns.
        /// </summary>
        public static DataTable GetCsvData(ArrayList readedLines, int columnHeaderCount)
        {
            DataTable csvData = new DataTable();
            int currentLine = 0;
            string[] columnHeaders = new string[0];

            foreach (string lineContent in readedLines)
            {
                string[] lineColumns = lineContent.Split(new string[] { ";" }, StringSplitOptions.None);

                if (currentLine != columnHeaderCount)
                {
                    if (columnHeaders.Length == 0)
                    {
                        columnHeaders = lineColumns;
                    }
                    else
                    {
                        for (int i = 0; i < columnHeaders.Length; i++)
                        {
                            columnHeaders[i] += lineColumns[i];
                        }
                    }
                    currentLine++;

                    if (currentLine == columnHeaderCount)
                    {
                        // Columns are created only once the last header line has been read; two
                        // names that become equal after spaces are removed cannot both be added.
                        for (int i = 0; i < columnHeaders.Length; i++)
                        {
                            string columnName = columnHeaders[i].Replace(" ", "");
                            csvData.Columns.Add(columnName, typeof(string));
                        }
                    }
                }
                else
                {
                    csvData.Rows.Add(lineColumns);
                }
            }

            return csvData;
        }
    }
}
