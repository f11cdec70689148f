/*
 * Holds the user settings that XMLHandler saves and loads: the CPK folder, the list file path, the
 * last selection and its flag, each raising PropertyChanged on set.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace DpFileList_Generator.Model
{
    public class MySettings : INotifyPropertyChanged
    {
        private string _cpkDirectory;
        private bool _saveLastSelection;
        private ObservableCollection<NewCBLI> _lastSelectedFiles;
        private string _dpFileListBinPath;

        /// <summary>
        /// These defaults apply whenever no settings file can be read. The list path starts as the
        /// desktop folder, not a file, which is why Handler checks Directory.Exists before using it
        /// as a dialog folder.
        /// </summary>
        public MySettings()
        {
            _cpkDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            _saveLastSelection = false;
            _lastSelectedFiles = new ObservableCollection<NewCBLI>();
            _dpFileListBinPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        }

        public string CpkDirectory
        {
            get { return _cpkDirectory; }
            set
            {
                _cpkDirectory = value;
                NotifyPropertyChanged("CpkDirectory");
            }
        }

        public bool SaveLastSelection
        {
            get { return _saveLastSelection; }
            set
            {
                _saveLastSelection = value;
                NotifyPropertyChanged("SaveLastSelection");
            }
        }

        public ObservableCollection<NewCBLI> LastSelectedFiles
        {
            get { return _lastSelectedFiles; }
            set
            {
                _lastSelectedFiles = value;
                NotifyPropertyChanged("LastSelectedFiles");
            }
        }

        public string DpFileListBinPath
        {
            get { return _dpFileListBinPath; }
            set
            {
                _dpFileListBinPath = value;
                NotifyPropertyChanged("DpFileListBinPath");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Each change also raises "DisplayMember" after the property's own name.
        /// </summary>
        private void NotifyPropertyChanged(String property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
                PropertyChanged(this, new PropertyChangedEventArgs("DisplayMember"));
            }
        }
    }
}
