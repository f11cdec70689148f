using System;
using System.ComponentModel;
using System.Windows.Media;
using System.Xml.Serialization;

namespace DpFileList_Generator.Model
{
    /// <summary>
    /// One CPK file of the list, shown as a check box. The default order is by Name.
    /// </summary>
    public class NewCBLI : INotifyPropertyChanged, IComparable<NewCBLI>
    {
        private bool _isChecked;

        public string Name { get; set; }

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                NotifyPropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// Null shows the normal text color. It is not saved with the settings.
        /// </summary>
        [XmlIgnore]
        public Brush FontColor { get; set; }

        public int CompareTo(NewCBLI other)
        {
            return string.Compare(Name, other.Name);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
    }
}
