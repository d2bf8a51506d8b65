using System;
using System.Collections;
using System.IO;
using System.Linq;

namespace DataLayer
{
    /// <summary>
    /// Reads and writes a text file line by line (the desktop's settings file of configFile).
    /// </summary>
    public class FileREWR
    {
        public FileREWR(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public ArrayList Read()
        {
            return File.Exists(Path) ? new ArrayList(File.ReadAllLines(Path)) : new ArrayList();
        }

        public void Write(ArrayList lines)
        {
            File.WriteAllLines(Path, lines.Cast<object>().Select(l => Convert.ToString(l)));
        }
    }

    /// <summary>
    /// The desktop's settings of the terminal-log import, one value a line in configFile.txt beside the
    /// program (entry 6 the start of the filter period, 7 its end, 9 whether the period filters, 11
    /// whether only records not yet imported are read). GetConfig gives at least Entries lines, empty
    /// where the file has none; UpdateConfig writes them back.
    /// </summary>
    public static class configFile
    {
        public const int Entries = 12;

        public static string FilePath { get; set; } = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "configFile.txt");

        public static ArrayList GetConfig()
        {
            ArrayList lines = new FileREWR(FilePath).Read();
            while (lines.Count < Entries)
            {
                lines.Add(string.Empty);
            }
            return lines;
        }

        public static void UpdateConfig(ArrayList lines)
        {
            new FileREWR(FilePath).Write(lines);
        }
    }
}
