using System;
using System.IO;
using System.Xml;
using Microsoft.Win32;

namespace VelriTra.PopEnhance
{
    /// <summary>
    /// The launcher's settings and each patch's choice and options, kept in one XML file in the
    /// working folder.
    /// </summary>
    static class Settings
    {
        private const string ConfigFile = "settings.xml";

        private static string mPopulousDirectory = String.Empty;
        private static RenderingMode mRenderMode = RenderingMode.Hardware;
        private static Patch[] mPatches = new Patch[0];

        /// <summary>
        /// Gets or sets the folder holding poptb.exe and d3dpoptb.exe.
        /// </summary>
        public static string PopulousDirectory
        {
            get { return mPopulousDirectory; }
            set { mPopulousDirectory = value; }
        }

        /// <summary>
        /// Gets or sets the rendering mode the game is started in.
        /// </summary>
        public static RenderingMode RenderMode
        {
            get { return mRenderMode; }
            set { mRenderMode = value; }
        }

        /// <summary>
        /// Gets or sets the loaded patches whose choice and options are kept with the settings.
        /// </summary>
        public static Patch[] Patches
        {
            get { return mPatches; }
            set { mPatches = value; }
        }

        /// <summary>
        /// Reads the settings file. Without one the current values stay.
        /// </summary>
        public static void ReadConfig()
        {
            if (!File.Exists(ConfigFile))
                return;

            XmlDocument document = new XmlDocument();
            document.Load(ConfigFile);
            XmlElement root = document.DocumentElement;
            mPopulousDirectory = root.SelectSingleNode("populousDirectory").InnerText;
            mRenderMode = (RenderingMode)Enum.Parse(typeof(RenderingMode), root.SelectSingleNode("renderMode").InnerText);
            foreach (Patch patch in mPatches)
            {
                // Patches are found by name, so a patch with no element keeps its defaults.
                XmlElement element = (XmlElement)root.SelectSingleNode(String.Format("patch[@name='{0}']", patch.Name));
                if (element != null)
                {
                    patch.Selected = XmlConvert.ToBoolean(element.GetAttribute("selected"));
                    patch.ReadConfig(element);
                }
            }
        }

        /// <summary>
        /// Writes the settings file.
        /// </summary>
        public static void WriteConfig()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter writer = XmlWriter.Create(ConfigFile, settings))
            {
                writer.WriteStartElement("settings");
                writer.WriteElementString("populousDirectory", mPopulousDirectory);
                writer.WriteElementString("renderMode", mRenderMode.ToString());
                foreach (Patch patch in mPatches)
                {
                    writer.WriteStartElement("patch");
                    writer.WriteAttributeString("name", patch.Name);
                    writer.WriteAttributeString("selected", XmlConvert.ToString(patch.Selected));
                    patch.WriteConfig(writer);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Finds the game's folder as its installer records it in the registry.
        /// </summary>
        /// <returns>The folder, or null where the installer recorded none.</returns>
        public static string AutoDetectDirectory()
        {
            using (RegistryKey hive = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (RegistryKey key = hive.OpenSubKey(@"SOFTWARE\Bullfrog Productions Ltd\Populous: The Beginning"))
            {
                if (key == null)
                    return null;
                return key.GetValue("InstallPath") as string;
            }
        }
    }
}
