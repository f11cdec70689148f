using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DpFileList_Generator.Model;

namespace DpFileList_Generator.Utils
{
    /// <summary>
    /// Writes the list file. Each checked file gets a 16-byte DLC row, then its name padded with
    /// NULs to a multiple of 16, then zero padding up to DP_FILE_SIZE.
    /// </summary>
    class Generator
    {
        private const int DP_FILE_SIZE = 2900;
        private readonly System.Collections.ObjectModel.ObservableCollection<NewCBLI> fileList;
        private readonly string path;
        private readonly CsvDlc selectedDlc;
        private readonly List<CsvDlc> dlcCsvList;

        public Generator(System.Collections.ObjectModel.ObservableCollection<NewCBLI> fileList, string path, CsvDlc selectedDlc, List<CsvDlc> dlcCsvList)
        {
            this.fileList = fileList;
            this.path = path;
            this.selectedDlc = selectedDlc;
            this.dlcCsvList = dlcCsvList;
        }

        public void generateDpFileList()
        {
            // Any existing file is copied to ".BACKUP", replacing an older backup, before
            // File.Create truncates it.
            string backupPath = path + ".BACKUP";
            if (File.Exists(path))
            {
                File.Copy(path, backupPath, true);
            }

            FileStream fs = File.Create(path);
            BinaryWriter bw = new BinaryWriter(fs);

            StringBuilder result = new StringBuilder();

            // The number written is fileNumber + 1, counting down. With 3 files they get 3, 2, 1.
            int fileNumber = fileList.Count - 1;
            List<CsvDlc> dlcs = new List<CsvDlc>();
            // Only entries with Id up to the selected one are used, in CSV order. selectedDlc must
            // not be null here.
            dlcs.AddRange(dlcCsvList.Where(csvDlc => csvDlc.Id <= selectedDlc.Id));
            CsvDlc dlc = null;
            foreach (var cpk in fileList)
            {
                // Each file takes the next DLC entry. Once they run out, dlc keeps the last one,
                // so later files reuse it. If no entry qualifies, nothing is written for any file.
                if (dlcs.Count != 0)
                {
                    dlc = dlcs.ElementAt(0);
                    dlcs.Remove(dlc);
                }

                if (dlc != null)
                {
                    // The number is stored as the char with that code and placed at index 4 of the
                    // DLC row.
                    string fileNumberChar = Convert.ToString((char)(fileNumber + 1));
                    // Converting dlc values to string
                    string dlcCharsUsed = convertToString(dlc.CharsUsed, fileNumberChar);

                    // Appending for output
                    result.Append(dlcCharsUsed);

                    // Writing to file, each char as the byte with its code
                    writeBinaryFile(bw, dlcCharsUsed, false);

                    int length = 16;
                    bool isSameLine = true;
                    string cpkFileName = cpk.Name;
                    // Gives the smallest multiple of 16 that fits the name, at least 16, e.g. 20
                    // chars gives 32. isSameLine stays true only for names of up to 16 chars.
                    while (cpkFileName.Length > length)
                    {
                        isSameLine = false;
                        length += 16;
                    }

                    string cpkChars = fixLengthTo(cpkFileName, length);

                    // Appending for output
                    result.Append(cpkChars);

                    // Writing to file, fill it up to line with "\0"
                    writeBinaryFile(bw, cpkChars, false);
                    if (isSameLine)
                    {
                        // A name that fits in one row is followed by a full zero row.
                        result.Append("0000000000000000");
                        writeBinaryFile(bw, "0000000000000000", true);
                    }
                    fileNumber--;
                }
            }

            // Each char in result becomes one byte, so its length is the byte count so far. Past
            // 2900 the padding count is negative and no padding is written.
            // Placeholders from actual length of chars to 2900 length to fill it up with ASCII chars 0
            string restToFillUp = makeStringNTimes("0", DP_FILE_SIZE - result.Length);
            writeBinaryFile(bw, restToFillUp, true);

            bw.Close();
            fs.Close();
        }

        /// <summary>
        /// "00" becomes the NUL char. Other entries become the char with that code. Index 4 always
        /// carries the file number.
        /// </summary>
        private string convertToString(List<string> charsUsed, string fileNumber)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < charsUsed.Count; i++)
            {
                var usedChar = charsUsed.ElementAt(i);
                if (i == 4)
                {
                    sb.Append(fileNumber);
                }
                else if ("00".Equals(usedChar))
                {
                    sb.Append("\0");
                }
                else
                {
                    int input = Convert.ToInt32(usedChar, 16);
                    sb.Append((char)input);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Pads with NUL chars up to length. If length is below str.Length, str is returned
        /// unchanged.
        /// </summary>
        private static string fixLengthTo(string str, int length)
        {
            int additionalChars = length - str.Length;

            StringBuilder sb = new StringBuilder(str);
            string additional = makeStringNTimes("\0", additionalChars);
            sb.Append(additional);

            return sb.ToString();
        }

        /// <summary>
        /// A zero or negative count gives an empty string.
        /// </summary>
        private static string makeStringNTimes(string str, int times)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < times; i++)
            {
                sb.Append(str);
            }
            return sb.ToString();
        }

        /// <summary>
        /// With convertNumber, each digit char is written as its numeric value, e.g. '7' is written
        /// as byte 7. Other chars go through Convert.ToByte, which throws for codes above 255.
        /// </summary>
        private static void writeBinaryFile(BinaryWriter bw, string content, bool convertNumber)
        {
            foreach (char c in content)
            {
                if (convertNumber && Char.IsDigit(c))
                {
                    int num = Int32.Parse(Convert.ToString(c), System.Globalization.NumberStyles.HexNumber);
                    bw.Write(Convert.ToChar(num));
                }
                else
                {
                    bw.Write(Convert.ToByte(c));
                }
            }
        }
    }
}
