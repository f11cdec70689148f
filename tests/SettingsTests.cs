/*
 * Writes settings to XML and reads them back through XMLHandler, and checks that a file that is
 * not settings, or is missing, gives the defaults of a new MySettings. The temporary directory is
 * created only by the tests that need it, so Dispose deletes it only if it exists.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using DpFileList_Generator.Model;
using DpFileList_Generator.Utils;
using Xunit;

namespace DpFileList_Generator.Tests
{
    /// <summary>
    /// The settings that the main window writes when it closes and ModelView reads at start.
    /// </summary>
    public class SettingsTests : IDisposable
    {
        private readonly string directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public void Dispose()
        {
            if (Directory.Exists(directory))
            {
                Directory.Delete(directory, true);
            }
        }

        [Fact]
        public void WrittenSettingsAreReadBack()
        {
            // The DpFileListGeneratorData folder does not exist yet, so WriteXML is expected to
            // create it before writing.
            string path = Path.Combine(directory, "DpFileListGeneratorData", "settings.xml");
            MySettings settings = new MySettings
            {
                CpkDirectory = directory,
                DpFileListBinPath = Path.Combine(directory, "DpFileList.bin"),
                SaveLastSelection = true,
                LastSelectedFiles = new ObservableCollection<NewCBLI> { new NewCBLI { Name = "a.cpk", IsChecked = true }, new NewCBLI { Name = "dt80_b.cpk", IsChecked = true } }
            };
            XMLHandler xmlHandler = new XMLHandler();

            xmlHandler.WriteXML(settings, path);
            MySettings read = xmlHandler.ReadXML(path);

            Assert.Equal(settings.CpkDirectory, read.CpkDirectory);
            Assert.Equal(settings.DpFileListBinPath, read.DpFileListBinPath);
            Assert.True(read.SaveLastSelection);
            // Names come back in the order they were written, and IsChecked is not compared.
            Assert.Equal(new[] { "a.cpk", "dt80_b.cpk" }, read.LastSelectedFiles.Select(cpk => cpk.Name));
        }

        [Fact]
        public void UnreadableOrMissingSettingsGiveDefaults()
        {
            Directory.CreateDirectory(directory);
            string path = Path.Combine(directory, "settings.xml");
            // This is well-formed XML whose root is not a settings element, so reading fails on
            // content rather than on syntax.
            File.WriteAllText(path, "<html>not settings</html>");
            MySettings defaults = new MySettings();
            XMLHandler xmlHandler = new XMLHandler();

            // Both the unreadable file and the missing path fall back to the defaults, including
            // an empty, non-null LastSelectedFiles.
            foreach (MySettings read in new[] { xmlHandler.ReadXML(path), xmlHandler.ReadXML(Path.Combine(directory, "missing.xml")) })
            {
                Assert.Equal(defaults.CpkDirectory, read.CpkDirectory);
                Assert.Equal(defaults.DpFileListBinPath, read.DpFileListBinPath);
                Assert.False(read.SaveLastSelection);
                Assert.Empty(read.LastSelectedFiles);
            }
        }
    }
}
