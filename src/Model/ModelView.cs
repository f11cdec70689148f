/*
 * Builds the window's bound state in a fixed order: settings are loaded, a missing CPK folder
 * falls back to the desktop, the folder is scanned for CPKs, saved checks are restored, the DLC
 * table is read with its last row preselected, and the commands are bound to a Handler. The
 * Handler comes last because it copies the Settings reference when constructed. Changes to the CPK
 * list, checked list and selected DLC raise PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using DpFileList_Generator.Utils;

namespace DpFileList_Generator.Model
{
    public class ModelView : INotifyPropertyChanged
    {
        private MySettings _settings;
        private ObservableCollection<NewCBLI> _listAllCPKs;
        private ObservableCollection<NewCBLI> _listCheckedCPKs;
        public List<CsvDlc> DlcCsvList { get; set; }
        public System.Windows.Input.ICommand CommandOpenDpFileListBin { get; set; }
        public System.Windows.Input.ICommand CommandAbout { get; set; }
        public System.Windows.Input.ICommand CommandGenerateDpFileListBin { get; set; }

        public ModelView()
        {
            XMLHandler xmlHandler = new XMLHandler();
            _settings = xmlHandler.ReadXML(Constants.PATH_SETTINGS_XML);
            if (!Directory.Exists(_settings.CpkDirectory))
            {
                // The message shows the missing path because the fallback is assigned only after
                // it.
                MessageBox.Show(string.Format(Constants.MSG_DIRECTORY_NOT_EXISTING, Settings.CpkDirectory), Constants.MSG_DIRECTORY_NOT_EXISTING_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                _settings.CpkDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            }
            _listAllCPKs = Helper.getAllCpkFilesV2("cpk", _settings.CpkDirectory);
            _listCheckedCPKs = new ObservableCollection<NewCBLI>();
            checkLastSelectedItems();


            DlcReader dlcReader = new DlcReader(Constants.PATH_DLC_DB_CSV);
            DlcCsvList = dlcReader.readCsv();
            if (DlcCsvList.Count != 0)
            {
                // The preselection is the last row in file order, not the highest Id.
                SelectedDlc = DlcCsvList.ElementAt(DlcCsvList.Count - 1);
            }

            Handler h = new Handler(this);
            CommandAbout = new RelayCommand(h.handleAbout);
            CommandOpenDpFileListBin = new RelayCommand(h.handleOpenDpFileListBin);
            CommandGenerateDpFileListBin = new RelayCommand(h.handleGenerateDpFileListBin);
        }

        #region Getter/Setter

        /// <summary>
        /// Replacing the settings raises no notification, and a Handler already built keeps the
        /// previous object.
        /// </summary>
        public MySettings Settings
        {
            get { return _settings; }
            set
            {
                _settings = value;
            }
        }

        public ObservableCollection<NewCBLI> ListAllCPKs
        {
            get { return _listAllCPKs; }
            set
            {
                _listAllCPKs = value;
                NotifyPropertyChanged("ListAllCPKs");
            }
        }

        public ObservableCollection<NewCBLI> ListCheckedCPKs
        {
            get { return _listCheckedCPKs; }
            set
            {
                _listCheckedCPKs = value;
                NotifyPropertyChanged("ListCheckedCPKs");
            }
        }

        /// <summary>
        /// Setting this directly skips the notification raised by SelectedDlc.
        /// </summary>
        public CsvDlc _selectedDlc { get; set; }

        public CsvDlc SelectedDlc
        {
            get { return _selectedDlc; }
            set
            {
                _selectedDlc = value;
                NotifyPropertyChanged("SelectedDlc");
            }
        }

        #endregion

        /// <summary>
        /// Restores checks by exact, case-sensitive name. A name saved twice adds the same CPK
        /// twice to the checked list, and names not in the folder are ignored.
        /// </summary>
        private void checkLastSelectedItems()
        {
            ObservableCollection<NewCBLI> lastSelectedFiles = _settings.LastSelectedFiles;
            if (lastSelectedFiles == null)
            {
                return;
            }
            foreach (var lastSelectedFile in lastSelectedFiles)
            {
                foreach (var cpk in _listAllCPKs)
                {
                    if (cpk.Name.Equals(lastSelectedFile.Name))
                    {
                        cpk.IsChecked = true;
                        _listCheckedCPKs.Add(cpk);
                    }
                }
            }
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every change also raises "DisplayMember", so bindings on that name refresh on any
        /// property change.
        /// </summary>
        private void NotifyPropertyChanged(String property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
                PropertyChanged(this, new PropertyChangedEventArgs("DisplayMember"));
            }
        }

        #endregion
    }
}
