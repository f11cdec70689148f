using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using DpFileList_Generator.Model;
using DpFileList_Generator.Utils;

namespace DpFileList_Generator
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Saves the settings. The checked CPKs are kept only when SaveLastSelection is on.
        /// </summary>
        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            ModelView modelView = (ModelView)FindResource(Constants.XAML_MODEL_VIEW);
            MySettings settings = modelView.Settings;
            settings.LastSelectedFiles = settings.SaveLastSelection ? new ObservableCollection<NewCBLI>(modelView.ListAllCPKs.Where(cpk => cpk.IsChecked)) : new ObservableCollection<NewCBLI>();
            new XMLHandler().WriteXML(settings, Constants.PATH_SETTINGS_XML);
        }
    }
}
