/*
 * One DLC table row: an Id, a display name, a CPK file name and sixteen two-digit hex byte
 * strings, all "00" until filled.
 */
using System.Collections.Generic;

namespace DpFileList_Generator.Utils
{
    public class CsvDlc
    {
        private const int BYTES_PER_LINE = 16;

        public int Id { get; set; }
        public string DisplayName { get; set; }
        public string CpkFileName { get; set; }
        public List<string> CharsUsed = new List<string>(BYTES_PER_LINE);


        public CsvDlc()
        {
            // Prefilled so DlcReader can assign by index and a fresh instance matches an all-zero
            // row.
            for (int i = 0; i < BYTES_PER_LINE; i++)
            {
                CharsUsed.Add("00");
            }
        }
    }
}
