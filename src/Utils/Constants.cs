/*
 * Gathers shared values: file and folder names, paths built from the running assembly's folder,
 * message texts with format placeholders, the name part marking DLC CPKs, and the window title.
 * Messages with placeholders are filled through string.Format by their callers, for example the
 * success text with the written list path.
 */
using System.IO;
using System.Reflection;

namespace DpFileList_Generator.Utils
{
    internal class Constants
    {
        public static object XAML_MODEL_VIEW = "MyModel";

        // Filenames
        public static string FILE_SETTINGS_XML = "settings.xml";
        public static string FILE_DPFILELIST_BIN = "DpFileList.bin";
        public static string FILE_DLC_DB_CSV = "DlcDb.csv";

        public static string FOLDER_NAME = "DpFileListGeneratorData";

        // Paths
        public static string PATH_EXECUTION = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        /// <summary>
        /// Resolved once when the class is first used, for example as the assembly folder followed
        /// by DpFileListGeneratorData\settings.xml, joined with backslashes.
        /// </summary>
        public static string PATH_SETTINGS_XML = $"{PATH_EXECUTION}\\{FOLDER_NAME}\\{FILE_SETTINGS_XML}";
        public static string PATH_DLC_DB_CSV = $"{PATH_EXECUTION}\\{FOLDER_NAME}\\{FILE_DLC_DB_CSV}";

        // Messages
        public static string MSG_SUCCESS_TITLE = "Success";
        public static string MSG_SUCCESS = "Generated {0} successfully!";
        public static string MSG_EMPTY_LIST_TITLE = "Empty List";
        public static string MSG_EMPTY_LIST = "No CPK files are checked!";
        public static string MSG_DIRECTORY_NOT_EXISTING_TITLE = "Directory does not exist anymore";
        /// <summary>
        /// The placeholder takes the configured CPK folder that no longer exists.
        /// </summary>
        public static string MSG_DIRECTORY_NOT_EXISTING = "Directory {0} does not exist anymore";
        public static string MSG_DLC_ERROR_TITLE = "Wrong DLC format";
        /// <summary>
        /// The placeholders are the DLC, then the first line and its length, then the other line
        /// and its length.
        /// </summary>
        public static string MSG_DLC_ERROR = "Wrong format for DLC {0}! It must be 16 characters long!\n\nFirstLine={1} (length={2})\nOtherLine={3} (length={4})\n";
        public static string MSG_CONFIRM_DELETE_DLC_TITLE = "Delete Confirmation";
        public static string MSG_CONFIRM_DELETE_DLC = "Do you really want to delete DLC {0}?";
        public static string MSG_CONFIRM_RESET_DLCS_TITLE = "Reset DLCs";
        public static string MSG_CONFIRM_RESET_DLCS = "Do you really want to reset DLCs do default?";
        public static string MSG_DLC_LIST_ONE_ITEM_REQUIRED_TITLE = "DLC is required";
        public static string MSG_DLC_LIST_ONE_ITEM_REQUIRED = "Please choose a DLC version!";
        public static string MSG_CSV_NOT_EXISTING_TITLE = "CSV missing!";
        /// <summary>
        /// The placeholder takes the full CSV path.
        /// </summary>
        public static string MSG_CSV_NOT_EXISTING = "{0} not found!";

        public static string MSG_NOT_EQUAL_CPKDIR_AND_DPFILELIST_PATH_TITLE = "Different paths found!";
        public static string MSG_NOT_EQUAL_CPKDIR_AND_DPFILELIST_PATH = "Cpk path and directory of DpFileList.bin should be the same!";
        public static string MSG_NO_CPKS_FOUND = "No CPKs found in given folder";

        /// <summary>
        /// Helper gives files whose name contains this text a firebrick color.
        /// </summary>
        public static string DLC_CPK_NAME = "dt80_";

        public const string WINDOW_TITLE = "PES 2017 - DpFileListGenerator v1.8 © by Talterix";

        public const bool IS_PROD = true;
    }
}
