/*
 * Loads every UI string and setting from LANSettingTool.xml, next to the executable, into string
 * arrays, one per section under the WinformResources root. Each section's child nodes are read in
 * document order, so an entry's position is what Main indexes by. If the file is missing, the user
 * is told, exit is requested, and every array stays null.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace LANSettingTool
{
    class XmlSetting
    {
        /// <summary>
        /// Each array is filled once by the constructor and cannot be replaced by other classes;
        /// callers get the array itself, not a copy.
        /// </summary>
        public string[] Title { get; private set; }
        public string[] Main { get; private set; }
        public string[] LANSearch { get; private set; }
        public string[] LANSend { get; private set; }
        public string[] SettingValue { get; private set; }
        public string[] InformationMessage { get; private set; }
        public string[] ErrorMessage { get; private set; }
        public string[] Log { get; private set; }

        public XmlSetting()
        {
            // The folder comes from the assembly's location, and the file name carries its own
            // leading backslash.
            string exefile = System.Reflection.Assembly.GetExecutingAssembly().Location;
            string path = Path.GetDirectoryName(exefile);
            string filename = "\\LANSettingTool.xml";
            path = path + filename;

            if (File.Exists(path) == true)
            {

                XmlDocument xmlDoc = new XmlDocument();
                // A null resolver keeps the document from fetching external resources such as DTDs
                // while loading.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(path);

                XmlNodeList titleNodeList;
                // Item(0) is the first matching section; a missing section makes it null and the
                // constructor throws. Every child node takes one slot, comment nodes included,
                // while whitespace-only text is dropped because PreserveWhitespace is false by
                // default.
                titleNodeList = xmlDoc.SelectNodes("/WinformResources/DipTitleUI");
                // Array
                Title = new string[titleNodeList.Item(0).ChildNodes.Count];
                for (int i = 0; i < titleNodeList.Item(0).ChildNodes.Count; i++)
                {
                    // InnerText flattens any markup inside an entry to plain text.
                    Title[i] = titleNodeList.Item(0).ChildNodes[i].InnerText;
                }

                XmlNodeList mainNodeList;
                mainNodeList = xmlDoc.SelectNodes("/WinformResources/MainUI");
                // Array
                Main = new string[mainNodeList.Item(0).ChildNodes.Count];
                for (int i = 0; i < mainNodeList.Item(0).ChildNodes.Count; i++)
                {
                    Main[i] = mainNodeList.Item(0).ChildNodes[i].InnerText;
                }

                XmlNodeList lansearchNodeList;
                lansearchNodeList = xmlDoc.SelectNodes("/WinformResources/LANSearchUI");
                // Array
                LANSearch = new string[lansearchNodeList.Item(0).ChildNodes.Count];
                for (int i = 0; i < lansearchNodeList.Item(0).ChildNodes.Count; i++)
                {
                    LANSearch[i] = lansearchNodeList.Item(0).ChildNodes[i].InnerText;
                }

                XmlNodeList lansendNodeList;
                lansendNodeList = xmlDoc.SelectNodes("/WinformResources/LANSendUI");
                // Array
                LANSend = new string[lansendNodeList.Item(0).ChildNodes.Count];
                for (int i = 0; i < lansendNodeList.Item(0).ChildNodes.Count; i++)
                {
                    LANSend[i] = lansendNodeList.Item(0).ChildNodes[i].InnerText;
                }

                XmlNodeList settingvalueNodeList;
                // SettingValue entries are numbers kept as text; Main parses them with int.Parse
                // where they are used.
                settingvalueNodeList = xmlDoc.SelectNodes("/WinformResources/SettingValue");
                // Array
                SettingValue = new string[settingvalueNodeList.Item(0).ChildNodes.Count];
                for (int i = 0; i < settingvalueNodeList.Item(0).ChildNodes.Count; i++)
                {
                    SettingValue[i] = settingvalueNodeList.Item(0).ChildNodes[i].InnerText;
                }

                XmlNodeList informationMessageNodeList;
                informationMessageNodeList = xmlDoc.SelectNodes("/WinformResources/InformationMessage");
                // Array
                InformationMessage = new string[informationMessageNodeList.Item(0).ChildNodes.Count];
                for (int i = 0; i < informationMessageNodeList.Item(0).ChildNodes.Count; i++)
                {
                    InformationMessage[i] = informationMessageNodeList.Item(0).ChildNodes[i].InnerText;
                }

                XmlNodeList errorMessageNodeList;
                errorMessageNodeList = xmlDoc.SelectNodes("/WinformResources/ErrorMessage");
                // Array
                ErrorMessage = new string[errorMessageNodeList.Item(0).ChildNodes.Count];
                for (int i = 0; i < errorMessageNodeList.Item(0).ChildNodes.Count; i++)
                {
                    ErrorMessage[i] = errorMessageNodeList.Item(0).ChildNodes[i].InnerText;
                }

                XmlNodeList LogNodeList;
                LogNodeList = xmlDoc.SelectNodes("/WinformResources/Log");
                // Array
                Log = new string[LogNodeList.Item(0).ChildNodes.Count];
                for (int i = 0; i < LogNodeList.Item(0).ChildNodes.Count; i++)
                {
                    Log[i] = LogNodeList.Item(0).ChildNodes[i].InnerText;
                }
            }
            else
            {
                MessageBox.Show("Not found an setting file.", "Exit", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                // Application.Exit does not stop this constructor; it returns normally with every
                // array null.
                Application.Exit();
            }
        }
    }
}
