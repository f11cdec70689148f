/*
 * Checks the list file format by building the expected bytes by hand and comparing them with what
 * the reader finds and what Generator writes. Each entry is a DLC row from row followed by a
 * zero-padded name from name, and listFile joins the entries and fills the rest with zeros. Every
 * test works in its own temporary directory, created in the constructor and removed with its
 * contents in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using DpFileList_Generator.Model;
using DpFileList_Generator.Utils;
using Xunit;

namespace DpFileList_Generator.Tests
{
    /// <summary>
    /// The list file: read as Handler.handleOpenDpFileListBin reads it, written as Generator writes it.
    /// </summary>
    public class DpFileListTests : IDisposable
    {
        private const string SHORT_NAME = "dt80_short.cpk";
        /// <summary>
        /// This name is 24 characters, so name pads it to a 32-byte field, while the 14-character
        /// short name fits a 16-byte one.
        /// </summary>
        private const string LONG_NAME = "dt80_longer_name_x64.cpk";

        private readonly string directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly CsvDlc dlc1 = dlc(1, "01", "0A");
        /// <summary>
        /// The two DLCs differ at CharsUsed positions 0 and 8, so each row shows which DLC wrote
        /// it.
        /// </summary>
        private readonly CsvDlc dlc2 = dlc(2, "02", "35");

        public DpFileListTests()
        {
            Directory.CreateDirectory(directory);
        }

        public void Dispose()
        {
            Directory.Delete(directory, true);
        }

        private static CsvDlc dlc(int id, string first, string ninth)
        {
            CsvDlc csvDlc = new CsvDlc { Id = id, DisplayName = "DLC " + id };
            csvDlc.CharsUsed[0] = first;
            csvDlc.CharsUsed[8] = ninth;
            return csvDlc;
        }

        private static IEnumerable<byte> row(CsvDlc csvDlc, byte fileNumber)
        {
            // Byte 4 of every row is replaced by the file number, and the other positions are
            // parsed base 16, so "0A" becomes 10 and "35" becomes 53.
            return csvDlc.CharsUsed.Select((hex, i) => i == 4 ? fileNumber : Convert.ToByte(hex, 16));
        }

        private static IEnumerable<byte> name(string cpkName, int length)
        {
            return Encoding.ASCII.GetBytes(cpkName.PadRight(length, '\0'));
        }

        private static byte[] listFile(params IEnumerable<byte>[] parts)
        {
            List<byte> bytes = parts.SelectMany(part => part).ToList();
            // Fills with zeros up to exactly 2900 bytes.
            bytes.AddRange(new byte[2900 - bytes.Count]);
            return bytes.ToArray();
        }

        [Fact]
        public void OpenFindsDlcAndCheckedNames()
        {
            string path = Path.Combine(directory, "DpFileList.bin");
            // The short name's entry carries file number 2 and has 16 extra zero bytes after its
            // name, while the long name's entry carries 1.
            File.WriteAllBytes(path, listFile(row(dlc1, 2), name(SHORT_NAME, 16), new byte[16], row(dlc1, 1), name(LONG_NAME, 32)));
            List<CsvDlc> dlcList = new List<CsvDlc> { dlc1, dlc2 };

            DpFileListReaderProgram reader = new DpFileListReaderProgram();
            var fileContent = reader.ReadDpFileAsHex(path);
            // GetLatestDlc runs before the known DLC rows are removed, and after that removal only
            // the name lines are left for HexToString.
            reader.RemoveLines(new List<CsvDlc> { new CsvDlc() }, fileContent);
            CsvDlc selectedDlc = reader.GetLatestDlc(dlcList, fileContent);
            reader.RemoveLines(dlcList, fileContent);

            Assert.Same(dlc1, selectedDlc);
            Assert.Equal(new[] { SHORT_NAME, LONG_NAME }, reader.HexToString(fileContent));
            // A missing file gives an empty result instead of an exception.
            Assert.Empty(reader.ReadDpFileAsHex(Path.Combine(directory, "missing.bin")));
            // Generate then rewrites the file that was read.
            new Generator(new ObservableCollection<NewCBLI> { new NewCBLI { Name = SHORT_NAME, IsChecked = true } }, path, dlc1, dlcList).generateDpFileList();
        }

        [Fact]
        public void GenerateWritesRowsNamesAndPaddingAndKeepsBackup()
        {
            string path = Path.Combine(directory, "DpFileList.bin");
            File.WriteAllText(path, "earlier");
            ObservableCollection<NewCBLI> checkedCpks = new ObservableCollection<NewCBLI> { new NewCBLI { Name = SHORT_NAME, IsChecked = true }, new NewCBLI { Name = LONG_NAME, IsChecked = true } };

            new Generator(checkedCpks, path, dlc2, new List<CsvDlc> { dlc1, dlc2 }).generateDpFileList();

            // With dlc2 selected, only the long name's row uses dlc2, and the short name's row
            // keeps dlc1.
            Assert.Equal(listFile(row(dlc1, 2), name(SHORT_NAME, 16), new byte[16], row(dlc2, 1), name(LONG_NAME, 32)), File.ReadAllBytes(path));
            // The earlier content survives in path plus ".BACKUP".
            Assert.Equal("earlier", File.ReadAllText(path + ".BACKUP"));
        }

        [Fact]
        public void GenerateWithLowerSelectedDlcUsesItsRowForAllFiles()
        {
            string path = Path.Combine(directory, "DpFileList.bin");
            ObservableCollection<NewCBLI> checkedCpks = new ObservableCollection<NewCBLI> { new NewCBLI { Name = SHORT_NAME, IsChecked = true }, new NewCBLI { Name = LONG_NAME, IsChecked = true } };

            // No file exists at path here, so generation also works without a previous file to
            // back up.
            new Generator(checkedCpks, path, dlc1, new List<CsvDlc> { dlc1, dlc2 }).generateDpFileList();

            // Selecting the lower dlc1 puts its row on both entries.
            Assert.Equal(listFile(row(dlc1, 2), name(SHORT_NAME, 16), new byte[16], row(dlc1, 1), name(LONG_NAME, 32)), File.ReadAllBytes(path));
        }
    }
}
