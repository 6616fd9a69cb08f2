/*
 * Keeps the list of PhotoCopy configurations in memory and reads or writes it as UTF-8 XML, by
 * default in data.xml beside the program. LoadXml replaces the whole list and leaves it unchanged
 * when the file is missing. SaveXml overwrites the file with the current list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace PhotoCopyTool
{
    class XmlData
    {
        public static string XmlFile { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.xml");
        public static List<PhotoCopy> PhotoCopyList { get; set; } = new List<PhotoCopy>();

        public static void LoadXml()
        {
            LoadXml(XmlFile);
        }
        public static void LoadXml(string filename)
        {
            if (File.Exists(filename))
            {
                // DTD processing is prohibited and no resolver is set, so a DTD in the file makes
                // loading throw and external references are not fetched.
                using (StreamReader sr = new StreamReader(filename, System.Text.Encoding.UTF8))
                using (var reader = XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    var serializer = new XmlSerializer(PhotoCopyList.GetType());
                    PhotoCopyList = serializer.Deserialize(reader) as List<PhotoCopy>;
                }
            }
        }

        public static void SaveXml()
        {
            SaveXml(XmlFile);
        }
        public static void SaveXml(string filename)
        {
            using (TextWriter writer = new StreamWriter(filename, false, System.Text.Encoding.UTF8))
            {
                var serializer = new XmlSerializer(PhotoCopyList.GetType());
                var ns = new XmlSerializerNamespaces();
                // Declares the prefix "Name" for the namespace "PhotoCopy" on the root element.
                ns.Add("Name", "PhotoCopy");
                serializer.Serialize(writer, PhotoCopyList, ns);
            }
        }
    }
}
