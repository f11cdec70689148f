/*
 * Runs the window's commands against the shared ModelView and the settings object it held at
 * construction. Opening a list file reads it as 16-byte rows, drops all-zero rows, picks the DLC
 * whose pattern appears, drops every DLC pattern row and turns the remaining bytes into names that
 * re-check matching CPKs. Generating checks three preconditions before a Generator writes the
 * file. About shows a modal window.
 */
using System;
using System.Linq;
using System.Windows;
using DpFileList_Generator.Model;
using DpFileList_Generator.Utils;

namespace DpFileList_Generator
{
    class Handler
    {
        private readonly ModelView modelView;
        private readonly MySettings settings;

        public Handler(ModelView modelView)
        {
            this.modelView = modelView;
            // The settings reference is copied once, so if ModelView.Settings is later given a new
            // object, this handler keeps changing the old one.
            this.settings = modelView.Settings;
        }

        public void handleManageDLCs(Object obj)
        {
           
        }

        public void handleAbout(Object obj)
        {
            WindowAbout wa = new WindowAbout();
            wa.ShowDialog();
        }

        public void handleOpenDpFileListBin(Object obj)
        {
            // A stored value that is an existing folder is used as is; otherwise its parent folder
            // is used, as for a stored file path.
            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog {InitialDirectory = System.IO.Directory.Exists(settings.DpFileListBinPath) ? settings.DpFileListBinPath : System.IO.Path.GetDirectoryName(settings.DpFileListBinPath), Filter = "bin files (*.bin)|*.bin", RestoreDirectory = true };

            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                settings.DpFileListBinPath = ofd.FileName;
                string dpFileListBinDirectory = System.IO.Path.GetDirectoryName(settings.DpFileListBinPath);
                // The CPK list is rebuilt only when the folder changes, and the new list starts
                // unchecked. With the same folder, the current checks stay and matches below only
                // add to them.
                if (dpFileListBinDirectory != null && !dpFileListBinDirectory.Equals(settings.CpkDirectory))
                {
                    settings.CpkDirectory = dpFileListBinDirectory;
                    modelView.ListAllCPKs = Helper.getAllCpkFilesV2("cpk", dpFileListBinDirectory);
                }

                DpFileListReaderProgram dpFileListReaderProgram = new DpFileListReaderProgram();
                var fileContent = dpFileListReaderProgram.ReadDpFileAsHex(settings.DpFileListBinPath);
                // A new CsvDlc holds sixteen "00" entries, so this removes all-zero rows. Index 4
                // is not compared, so a row that is zero except at index 4 also goes.
                var zeroRow = new CsvDlc();
                var removeLinesList = new System.Collections.Generic.List<CsvDlc> { zeroRow };
                dpFileListReaderProgram.RemoveLines(removeLinesList, fileContent);

                var dlcList = modelView.DlcCsvList;
                // Must run before the DLC rows are removed on the next line, or no pattern could
                // be found.
                modelView.SelectedDlc = dpFileListReaderProgram.GetLatestDlc(dlcList, fileContent);
                dpFileListReaderProgram.RemoveLines(dlcList, fileContent);

                var content = dpFileListReaderProgram.HexToString(fileContent);
                // Each name is checked against CPKs by exact, case-sensitive match, and only the
                // first matching CPK is checked.
                foreach (var line in content)
                {
                    foreach (var cpk in modelView.ListAllCPKs)
                    {
                        if (cpk != null && cpk.Name.Equals(line))
                        {
                            cpk.IsChecked = true;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the list file from the checked CPKs, in list order, and the selected DLC. Nothing
        /// is written unless a CPK is checked, a DLC is selected and the list file lies in the CPK
        /// folder.
        /// </summary>
        public void handleGenerateDpFileListBin(Object obj)
        {
            var checkedCpks = new System.Collections.ObjectModel.ObservableCollection<NewCBLI>(modelView.ListAllCPKs.Where(cpk => cpk.IsChecked));
            if (checkedCpks.Count == 0)
            {
                MessageBox.Show(Constants.MSG_EMPTY_LIST, Constants.MSG_EMPTY_LIST_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            if (modelView.SelectedDlc == null)
            {
                MessageBox.Show(Constants.MSG_DLC_LIST_ONE_ITEM_REQUIRED, Constants.MSG_DLC_LIST_ONE_ITEM_REQUIRED_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            // The comparison is ordinal and case-sensitive, so a differing letter case or a
            // trailing separator also blocks generation.
            if (!settings.CpkDirectory.Equals(System.IO.Path.GetDirectoryName(settings.DpFileListBinPath)))
            {
                MessageBox.Show(Constants.MSG_NOT_EQUAL_CPKDIR_AND_DPFILELIST_PATH, Constants.MSG_NOT_EQUAL_CPKDIR_AND_DPFILELIST_PATH_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            Generator generator = new Generator(checkedCpks, settings.DpFileListBinPath, modelView.SelectedDlc, modelView.DlcCsvList);
            generator.generateDpFileList();
            MessageBox.Show(string.Format(Constants.MSG_SUCCESS, settings.DpFileListBinPath), Constants.MSG_SUCCESS_TITLE, MessageBoxButton.OK, MessageBoxImage.Information);
        }
    }
}
