// Stand-in for SerializeHelper (an outside library that no package registry serves): loads and
// saves a settings object as an XML file with XmlSerializer.
using System.IO;
using System.Xml.Serialization;
using SerializeHelper.Model;

namespace SerializeHelper.Model
{
    public enum SettingsFileType
    {
        Xml
    }
}

namespace SerializeHelper
{
    public class AppSettingsHelper<T> where T : class
    {
        private readonly string _directory;
        private readonly string _filePath;

        public AppSettingsHelper(string directory, SettingsFileType type = SettingsFileType.Xml, string fileName = "Settings.config")
        {
            _directory = directory;
            _filePath = Path.Combine(directory, fileName);
        }

        /// <summary>
        /// Returns null when the file is missing or can't be read.
        /// </summary>
        public T LoadSettings()
        {
            try
            {
                using (var stream = File.OpenRead(_filePath))
                    return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
            catch
            {
                return null;
            }
        }

        public void SaveSettings(T settings)
        {
            Directory.CreateDirectory(_directory);
            using (var stream = File.Create(_filePath))
                new XmlSerializer(typeof(T)).Serialize(stream, settings);
        }
    }
}
