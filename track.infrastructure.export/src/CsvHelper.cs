using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;

namespace track.infrastructure.export.Helpers
{
    public static class CsvHelper
    {
        // Metoda pre čítanie CSV dát z textového súboru.
        public static ArrayList ReadCSVText(string filePath)
        {
            // Vytvorenie kolekcie, ktorá bude obsahovať prečítané dáta z CSV súboru.
            ArrayList readedLines = new ArrayList();
            // Premenná pre čítač súboru.
            StreamReader readedFile = null;
            // Errors are logged and swallowed, so the caller gets whatever lines were read before
            // the failure, or an empty list.
            try
            {
                // Otvorenie CSV súboru s textovým formátom.
                readedFile = new StreamReader(filePath, Encoding.Default);
                // Čítanie riadkov zo súboru a pridávanie ich do ArrayList.
                string line = null;

                // Encoding.Default is the system code page on .NET Framework but UTF-8 on .NET
                // Core, so the decoding depends on the runtime.
                while ((line = readedFile.ReadLine()) != null)
                {
                    readedLines.Add(line);
                }

                // Zatvorenie streamu súboru.
                readedFile.Close();
            }
            catch (Exception ex)
            {
                // Zatvorenie streamu súboru.
                if (readedFile != null)
                {
                    readedFile.Close();
                }

                // Zaznamenanie informácií o chybe v prípade neúspešného čítania CSV súboru.
                track.infrastructure.logging.AppLog.Log.Error("FileREWR (readCSVText) - error reading data.", ex);
            }
            // Návrat prečítaných dát.
            return readedLines;
        }

        // Metoda pre získanie dát z CSV súboru a ich konverzia do DataTable.
        public static DataTable GetCsvData(ArrayList readedLines, int columnHeaderCount)
        {
            // Vytvorenie DataTable pre uchovanie dát z CSV súboru.
            DataTable CSVTable = new DataTable();
            // Premenná na sledovanie aktuálneho riadka v CSV súbore.
            int adjustVariable = 0;
            // Vytvorenie pomocného poľa pre spracovanie dát v riadkoch.
            string[] helpArray = new string[0];
            // Prechádzanie jednotlivých riadkov prečítaných z CSV súboru.
            foreach (string item in readedLines)
            {
                //oddelovač
                string[] delimiter = new string[] { ";" };

                // Rozdelenie riadka na polia.
                string[] lendsplitArray = item.Split(delimiter, StringSplitOptions.None);

                // Logika pre spracovanie hlavičiek CSV stĺpcov.
                if (adjustVariable != columnHeaderCount)
                {
                    // Ak je to prvý riadok, nastavíme pomocné pole na rozdelené hodnoty.
                    if (helpArray.Length == 0)
                    {
                        // The first header line's array is kept and later lines are appended to it
                        // in place. A later header line with fewer fields throws an
                        // IndexOutOfRangeException.
                        helpArray = lendsplitArray;
                    }
                    else
                    {
                        // Inak zlúčime hodnoty s existujúcimi hodnotami v pomocnom poli.
                        for (int i = 0; i < helpArray.Length; i++)
                        {
                            // Concatenation joins multi-line headers with no separator. For
                            // example, "Start" and " Date" become "Start Date" and then
                            // "StartDate" after spaces are removed.
                            helpArray[i] += lendsplitArray[i];
                        }
                    }

                    // Zvyšujeme premennú adjustVariable.
                    adjustVariable++;

                    // Ak sme dosiahli koniec hlavičky CSV, pridáme stĺpce do DataTable.
                    if (adjustVariable == columnHeaderCount)
                    {
                        // Columns are created only once all columnHeaderCount lines are read. With
                        // a count of 0, no columns are ever added and Rows.Add fails on the first
                        // line.
                        for (int i = 0; i < helpArray.Length; i++)
                        {
                            // Odstránime medzery z názvov stĺpcov.
                            string columnName = helpArray[i].Replace(" ", "");
                            // Duplicate names after space removal make Columns.Add throw, and that
                            // exception is not caught here.
                            CSVTable.Columns.Add(columnName, typeof(string));
                        }
                    }
                }
                else
                {
                    // Spracovanie riadkov CSV súboru a pridanie hodnôt do DataTable.
                    CSVTable.Rows.Add(lendsplitArray);
                }
            }
            // Návrat DataTable s dátami z CSV súboru.
            return CSVTable;
        }
    }
}
