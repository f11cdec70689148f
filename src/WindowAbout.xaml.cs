using System.Windows;

namespace DpFileList_Generator
{
    /// <summary>
    /// Interaction logic for WindowAbout.xaml
    /// </summary>
    public partial class WindowAbout : Window
    {
        /// <summary>
        /// InitializeComponent loads the layout defined in WindowAbout.xaml.
        /// </summary>
        public WindowAbout()
        {
            InitializeComponent();
        }
    }
}
