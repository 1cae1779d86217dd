using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace Veltetec
{
    /// <summary>
    /// XML settings file: one element per section under the root, one child element per key.
    /// Setting FilePath loads that file (an empty document when it doesn't exist); Save writes
    /// the document back to FilePath.
    /// </summary>
    public class ConfigManager
    {
        private XmlDocument mDoc;
        private string mFilePath;

        public ConfigManager(string filePath)
        {
            FilePath = filePath;
        }

        public string FilePath
        {
            get { return mFilePath; }
            set
            {
                mFilePath = value;
                mDoc = new XmlDocument();
                if (File.Exists(value))
                    mDoc.Load(value);
                else
                    mDoc.AppendChild(mDoc.CreateElement("configuration"));
            }
        }

        public XmlNode RootNode { get { return mDoc.DocumentElement; } }

        public string ReadKey(string section, string key)
        {
            return RootNode[section]?[key]?.InnerText ?? "";
        }

        /// <summary>
        /// Every key of the section with its value, in file order (empty when the section is
        /// missing).
        /// </summary>
        public Dictionary<string, string> ReadKeyAndValue(string section)
        {
            var result = new Dictionary<string, string>();
            XmlNode node = RootNode[section];
            if (node != null)
                foreach (XmlNode item in node.ChildNodes)
                    if (item.NodeType == XmlNodeType.Element)
                        result[item.Name] = item.InnerText;
            return result;
        }

        public void WriteKeyToSection(string section, string key, string value)
        {
            XmlElement node = RootNode[section] ?? (XmlElement)RootNode.AppendChild(mDoc.CreateElement(section));
            XmlElement item = node[key] ?? (XmlElement)node.AppendChild(mDoc.CreateElement(key));
            item.InnerText = value ?? "";
        }

        /// <summary>
        /// Removes every section whose name contains the given text.
        /// </summary>
        public void RemoveSections(string name)
        {
            foreach (XmlNode node in RootNode.ChildNodes.Cast<XmlNode>().Where(n => n.Name.Contains(name)).ToList())
                RootNode.RemoveChild(node);
        }

        /// <summary>
        /// Writes the object's readable and writable string, number, bool and enum properties as
        /// keys of the section, except the excluded ones.
        /// </summary>
        public void WriteObjectToSection(object obj, string section, string[] excludedKeys)
        {
            foreach (var p in obj.GetType().GetProperties().Where(p => p.CanRead && p.CanWrite && IsPlain(p.PropertyType) && !excludedKeys.Contains(p.Name)))
                WriteKeyToSection(section, p.Name, Convert.ToString(p.GetValue(obj, null)));
        }

        /// <summary>
        /// Sets the object's properties from the keys of the section that name them.
        /// </summary>
        public void ReadSectionToObject(object obj, string section)
        {
            XmlNode node = RootNode[section];
            if (node == null)
                return;
            foreach (XmlNode item in node.ChildNodes)
            {
                var p = obj.GetType().GetProperty(item.Name);
                if (p == null || !p.CanWrite || !IsPlain(p.PropertyType))
                    continue;
                p.SetValue(obj, p.PropertyType.IsEnum ? Enum.Parse(p.PropertyType, item.InnerText) : Convert.ChangeType(item.InnerText, p.PropertyType), null);
            }
        }

        public void Save()
        {
            string dir = Path.GetDirectoryName(mFilePath);
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            mDoc.Save(mFilePath);
        }

        private static bool IsPlain(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t == typeof(string);
        }
    }
}
