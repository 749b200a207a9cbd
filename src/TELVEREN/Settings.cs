/*
 * Stores user settings, here just the output folder, as XML in the user's roaming application data
 * folder. Load and Save share the path from getFilePath, and XmlSerializer needs the public
 * parameterless constructor and the public settable property.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace TELVEREN
{
    [Serializable]
    public class Settings
    {
        public string OutputFolder { get; set; }

        /// <summary>
        /// ユーザのアプリケーションデータフォルダにある設定ファイルから読み込む
        /// </summary>
        /// <returns></returns>
        public static Settings Load()
        {
            // A missing file gives default settings with a null OutputFolder instead of an error.
            if (!File.Exists(getFilePath()))
            {
                return new Settings();
            }
            using (FileStream stream = File.OpenRead(getFilePath()))
            {
                return (Settings)new XmlSerializer(typeof(Settings)).Deserialize(stream);
            }
        }

        /// <summary>
        /// 設定ファイルに保存する
        /// </summary>
        public void Save()
        {
            // The TELVEREN folder is created first because File.Create does not create
            // directories; an existing file is overwritten.
            Directory.CreateDirectory(Path.GetDirectoryName(getFilePath()));
            using (FileStream stream = File.Create(getFilePath()))
            {
                new XmlSerializer(typeof(Settings)).Serialize(stream, this);
            }
        }

        private static string getFilePath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TELVEREN", "Settings.xml");
        }
    }
}
