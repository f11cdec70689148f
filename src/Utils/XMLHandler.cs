/*
 * Saves and loads MySettings as XML with XmlSerializer. Loading returns default settings when the
 * folder or file is missing or the content cannot be deserialized, so callers always receive an
 * object.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using DpFileList_Generator.Model;

namespace DpFileList_Generator.Utils
{
    class XMLHandler
    {
        public void WriteXML(MySettings settings, string path)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(MySettings));
            string directory = Path.GetDirectoryName(path);
            // The folder is created first so File.Create works on the first save.
            if (directory != null) Directory.CreateDirectory(directory);
            FileStream fs = File.Create(path);
            serializer.Serialize(fs, settings);
            fs.Close();
        }

        public MySettings ReadXML(string path)
        {
            string directory = Path.GetDirectoryName(path);
            if (directory == null)
            {
                return new MySettings();
            }

            if (!Directory.Exists(directory))
            {
                return new MySettings();
            }

            if (!File.Exists(path))
            {
                return new MySettings();
            }

            var sr = new StreamReader(path);

            try
            {
                var ser = new XmlSerializer(typeof(MySettings));
                // A document with a DTD is rejected under this setting, and that failure falls
                // into the catch below.
                var xmlReader = XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
                return (MySettings)ser.Deserialize(xmlReader);
            }
            catch
            {
                return new MySettings();
            }
            finally
            {
                // Closes the reader on every path, including a successful return.
                sr.Close();
            }
        }
    }
}
