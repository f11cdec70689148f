/*
 * Reads the binary list file into rows of sixteen uppercase two-digit hex strings, finds and
 * removes rows matching DLC patterns, and decodes the leftover bytes into zero-terminated strings.
 * Handler calls ReadDpFileAsHex, RemoveLines, GetLatestDlc, RemoveLines again, then HexToString,
 * with each step changing or reading the same row list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DpFileList_Generator.Utils
{
    class DpFileListReaderProgram
    {
        /// <summary>
        /// Removes every row matching each pattern. Walking backwards keeps indexes valid after a
        /// removal.
        /// </summary>
        public void RemoveLines(List<CsvDlc> removeLinesList, List<List<string>> fileContent)
        {
            foreach (var csvDlc in removeLinesList)
            {
                for (int i = fileContent.Count - 1; i >= 0; i--)
                {
                    var row = fileContent.ElementAt(i);
                    bool lineFound = RowsAreEqual(csvDlc.CharsUsed, row);

                    if (lineFound)
                    {
                        fileContent.Remove(row);
                    }
                }
            }
        }

        /// <summary>
        /// Tries DLCs from the end of the list, so the last listed DLC with any matching row wins;
        /// null if none matches.
        /// </summary>
        public CsvDlc GetLatestDlc(List<CsvDlc> dlcList, List<List<string>> fileContent)
        {
            for (int i = dlcList.Count - 1; i >= 0; i--)
            {
                var dlc = dlcList.ElementAt(i);
                for (int j = fileContent.Count - 1; j >= 0; j--)
                {
                    List<string> row = fileContent.ElementAt(j);
                    bool lineFound = RowsAreEqual(dlc.CharsUsed, row);

                    if (lineFound)
                    {
                        return dlc;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Index 4 is skipped because the generated file puts a file number there. A short final
        /// row never matches a sixteen-entry pattern.
        /// </summary>
        private bool RowsAreEqual(List<string> charsUsed, List<string> row)
        {
            if (charsUsed.Count != row.Count)
            {
                return false;
            }
            for (int i = 0; i < charsUsed.Count; i++)
            {
                if (i != 4 && !charsUsed.ElementAt(i).Equals(row.ElementAt(i)))
                {
                    return false;
                }
            }
            return true;
        }

        public List<List<string>> ReadDpFileAsHex(string fileName)
        {
            List<List<string>> baseList = new List<List<string>>();
            if (!File.Exists(fileName))
            {
                // A missing file gives an empty list, so nothing is matched or checked.
                return baseList;
            }

            var reader = new BinaryReader(File.OpenRead(fileName));
            int count = 0;
            List<string> list = new List<string>();
            while (reader.BaseStream.Position != reader.BaseStream.Length)
            {
                // The first pass adds the still-empty list, so the result starts with an empty
                // row. A 32-byte file gives an empty row and two full rows; an empty file gives
                // one empty row.
                if (count % 16 == 0)
                {
                    baseList.Add(list);
                    list = new List<string>();
                }

                list.Add(reader.ReadByte().ToString("X2"));
                count++;
            }
            baseList.Add(list);
            reader.Close();
            return baseList;
        }

        /// <summary>
        /// Bytes are read across rows in order; each nonzero byte becomes the char with that code,
        /// for example 0x41 to 'A', and a zero byte ends the current string. Empty strings are
        /// skipped, and text after the last zero byte is not returned.
        /// </summary>
        public List<string> HexToString(List<List<string>> fileContent)
        {
            List<string> stringList = new List<string>();

            string line = "";
            foreach (var list in fileContent)
            {
                foreach (var hex in list)
                {
                    int i = Convert.ToInt32(hex, 16);
                    if (i == 0)
                    {
                        if (!string.IsNullOrEmpty(line))
                        {
                            stringList.Add(line);
                        }
                        line = "";
                    }
                    else
                    {
                        line += (char)i;
                    }
                }
            }
            return stringList;
        }
    }
}
