/*
 * Parses the semicolon-separated DLC table into CsvDlc rows in file order. Lines starting with "#"
 * are skipped; a line with the wrong field count or a non-numeric Id is recorded in ErrorList and
 * left out, while reading goes on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace DpFileList_Generator.Utils
{
    class DlcReader
    {
        /// <summary>
        /// Replaced on each read, holding one message per rejected line.
        /// </summary>
        public List<string> ErrorList { get; set; }

        private readonly string csvPath;

        public DlcReader(string csvPath)
        {
            this.csvPath = csvPath;
        }

        public List<CsvDlc> readCsv()
        {
            List<CsvDlc> result = new List<CsvDlc>();

            ErrorList = new List<string>();
            // A missing file gives a warning and an empty list, so ModelView preselects no DLC.
            if (!File.Exists(csvPath))
            {
                MessageBox.Show(string.Format(Constants.MSG_CSV_NOT_EXISTING, csvPath), Constants.MSG_CSV_NOT_EXISTING_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning);
                return result;
            }

            var fileStream = File.Open(csvPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            var reader = new StreamReader(fileStream);
            // Counts every line, comments included, so messages give 1-based file line numbers.
            int count = 0;
            while (!reader.EndOfStream)
            {
                count++;
                var line = reader.ReadLine();
                if (line != null && !line.StartsWith("#"))
                {
                    string[] values = line.Split(';');
                    // Nineteen fields are the Id, display name, CPK file name and sixteen byte
                    // fields.
                    if (values.Length != 19)
                    {
                        ErrorList.Add($"Error - 19 values needed (line {count})={line}");
                        continue;
                    }

                    string id = values[0];

                    int idNum;
                    try
                    {
                        idNum = Convert.ToInt32(id);
                    }
                    catch (FormatException)
                    {
                        ErrorList.Add($"Error - Not a valid number (line {count})={id}");
                        continue;
                    }

                    CsvDlc csvDlc = new CsvDlc { Id = idNum, DisplayName = values[1], CpkFileName = values[2] };
                    int i = 0;
                    // Fields 3 to 18 fill CharsUsed[0] to CharsUsed[15].
                    for (int j = 3; j < values.Length; j++)
                    {
                        var usedChar = values[j];
                        // A single leading zero makes odd-length values two digits, for example
                        // "A" to "0A". Matching elsewhere is case-sensitive against uppercase hex,
                        // so "0a" never matches a row.
                        if (usedChar.Length % 2 > 0)
                        {
                            usedChar = '0' + usedChar;
                        }
                        csvDlc.CharsUsed[i] = usedChar;
                        i++;
                    }

                    result.Add(csvDlc);
                }
            }
            reader.Close();
            return result;
        }
    }
}
