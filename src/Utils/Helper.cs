/*
 * Lists the files in a folder whose path ends with the given text as unchecked entries, sorted,
 * with names containing the DLC marker colored firebrick. A null or empty folder gives an empty
 * list.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using DpFileList_Generator.Model;

namespace DpFileList_Generator.Utils
{
    class Helper
    {
        public static ObservableCollection<NewCBLI> getAllCpkFilesV2(string extension, string directory)
        {
            ObservableCollection<NewCBLI> list = new ObservableCollection<NewCBLI>();

            if (String.IsNullOrEmpty(directory))
            {
                return list;
            }

            var paths = Directory.GetFiles(directory);
            foreach (var path in paths)
            {
                // The ending test is case-sensitive and needs no dot, so with "cpk" a file named
                // "x.CPK" is left out and "xcpk" is included.
                if (path.EndsWith(extension))
                {
                    string fileName = Path.GetFileName(path);
                    NewCBLI cbli = new NewCBLI { Name = fileName, IsChecked = false };
                    if (fileName.Contains(Constants.DLC_CPK_NAME))
                    {
                        cbli.FontColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Firebrick);
                    }
                    list.Add(cbli);
                }
            }

            // After ordering by name, List.Sort uses NewCBLI's own default comparison, so the
            // final order follows that comparison.
            var sortedList = list.OrderBy(cbli => cbli.Name).ToList();
            sortedList.Sort();
            list = new ObservableCollection<NewCBLI>(sortedList);
            return list;
        }
    }
}
