/*
 * Starts the tool: picks a UI language from the language folders next to the executable or from
 * the command line, sets the thread culture to it, and loads the localized strings through
 * XmlSetting. It then runs the startup checks (OS version, administrator role, single instance,
 * install files, exe path characters) before opening the Main form. Each failed check shows a
 * localized warning and returns from Main, which ends the process.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Security.Principal;
using System.Management;


namespace LANSettingTool
{
	static class Program
	{
        /// <summary>
        /// Static so the named mutex stays referenced for the whole run; once acquired it is held
        /// until the process exits, as Main never releases it.
        /// </summary>
        private static System.Threading.Mutex mutex;

		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
            string lang = null;
            bool EqualDefCulture;
            string selLang = null;
            int count = 0;
            string ExePath = Application.StartupPath;
            EqualDefCulture = false;
            object uiCulture;
            // Captured before the culture is changed below, so this is the user's own UI culture,
            // e.g. "de-DE"; its string form is the culture name used by the prefix tests.
            uiCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;

            // Without arguments, each language folder holding UIData.xml is probed in a fixed
            // order; lang ends as the last one found, so "en", checked last, wins when present.
            // selLang is set only by a folder matching the user's culture. Example: folders th and
            // en with UI culture "de-DE" falls back to "en"; with "th-TH", selLang is "th".
            if (args.Length == 0)
            {
                //フォルダチェック(th)
                if ((System.IO.File.Exists(ExePath + @"\th\UIData.xml")))
                {
                    count = count + 1;
                    lang = "th";
                    if ((Convert.ToString(uiCulture).StartsWith("th")))
                    {
                        selLang = "th";
                        EqualDefCulture = true;
                    }
                }
                //フォルダチェック(ko)
                if ((System.IO.File.Exists(ExePath + @"\ko\UIData.xml")))
                {
                    count = count + 1;
                    lang = "ko";
                    if ((Convert.ToString(uiCulture).StartsWith("ko")))
                    {
                        selLang = "ko";
                        EqualDefCulture = true;
                    }
                }
                //フォルダチェック(zh-TW)
                if ((System.IO.File.Exists(ExePath + @"\zh-TW\UIData.xml")))
                {
                    count = count + 1;
                    lang = "zh-TW";
                    if ((Convert.ToString(uiCulture).StartsWith("zh-TW")))
                    {
                        selLang = "zh-TW";
                        EqualDefCulture = true;
                    }
                }
                //フォルダチェック(zh-CN)
                if ((System.IO.File.Exists(ExePath + @"\zh-CN\UIData.xml")))
                {
                    count = count + 1;
                    lang = "zh-CN";
                    if ((Convert.ToString(uiCulture).StartsWith("zh-CN")))
                    {
                        selLang = "zh-CN";
                        EqualDefCulture = true;
                    }
                }
                //フォルダチェック(ja)
                if ((System.IO.File.Exists(ExePath + @"\ja\UIData.xml")))
                {
                    count = count + 1;
                    lang = "ja";
                    if ((Convert.ToString(uiCulture).StartsWith("ja")))
                    {
                        selLang = "ja";
                        EqualDefCulture = true;
                    }
                }
                //フォルダチェック(ar)
                if ((System.IO.File.Exists(ExePath + @"\ar\UIData.xml")))
                {
                    count = count + 1;
                    lang = "ar";
                    if ((Convert.ToString(uiCulture).StartsWith("ar")))
                    {
                        selLang = "ar";
                        EqualDefCulture = true;
                    }
                }
                //フォルダチェック(pt)
                if ((System.IO.File.Exists(ExePath + @"\pt\UIData.xml")))
                {
                    count = count + 1;
                    lang = "pt";
                    if ((Convert.ToString(uiCulture).StartsWith("pt")))
                    {
                        selLang = "pt";
                        EqualDefCulture = true;
                    }
                }
                //フォルダチェック(es)
                if ((System.IO.File.Exists(ExePath + @"\es\UIData.xml")))
                {
                    count = count + 1;
                    lang = "es";
                    if ((Convert.ToString(uiCulture).StartsWith("es")))
                    {
                        selLang = "es";
                        EqualDefCulture = true;
                    }
                }
                //フォルダチェック(de)
                if ((System.IO.File.Exists(ExePath + @"\de\UIData.xml")))
                {
                    count = count + 1;
                    lang = "de";
                    if ((Convert.ToString(uiCulture).StartsWith("de")))
                    {
                        selLang = "de";
                        EqualDefCulture = true;
                    }
                }
                //フォルダチェック(it)
                if ((System.IO.File.Exists(ExePath + @"\it\UIData.xml")))
                {
                    count = count + 1;
                    lang = "it";
                    if ((Convert.ToString(uiCulture).StartsWith("it")))
                    {
                        selLang = "it";
                        EqualDefCulture = true;
                    }
                }
                //フォルダチェック(fr)
                if ((System.IO.File.Exists(ExePath + @"\fr\UIData.xml")))
                {
                    count = count + 1;
                    lang = "fr";
                    if ((Convert.ToString(uiCulture).StartsWith("fr")))
                    {
                        selLang = "fr";
                        EqualDefCulture = true;
                    }
                }
                //フォルダチェック(en)
                if ((System.IO.File.Exists(ExePath + @"\en\UIData.xml")))
                {
                    count = count + 1;
                    lang = "en";
                    if ((Convert.ToString(uiCulture).StartsWith("en")))
                    {
                        selLang = "en";
                        EqualDefCulture = true;
                    }
                }
            }
            else
            {
                // With arguments, each is taken as a folder name after removing every "/", so
                // "/ja" probes ja\UIData.xml; the last argument whose folder exists wins.
                foreach (string arg in args)
                {
                    // Reset on every argument, so when no argument names an existing folder, lang
                    // ends as "en" and becomes the selected language below.
                    lang = "en";
                    string str = arg.Replace("/", "");

                    if ((System.IO.File.Exists(ExePath + @"\" + str + @"\UIData.xml")))
                    {
                        count = count + 1;
                        lang = str;
                        selLang = str;
                        EqualDefCulture = true;
                    }
                }
            }

            // Without a culture match, lang is used instead; it is null only with no arguments and
            // no UIData.xml in any folder, and then a warning is shown and the program exits.
            if (!(EqualDefCulture))
            {
                if (!(lang == null))
                {
                    selLang = lang;
                }
                else
                {
                    MessageBox.Show("UIData.xmlがありません。", "プリンターLAN設定ツール", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

			// Must precede new XmlSetting(), whose constructor chooses the folder from
			// CurrentUICulture. A neutral name becomes specific, e.g. "ja" to "ja-JP", which still
			// starts with "ja", so XmlSetting maps it back to the same folder.
			System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture(selLang);
			System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;

			XmlSetting XmlProp = new XmlSetting();
            // Indexes follow the numbered elements in UIData.xml: ErrMessage[8] is used for the OS
            // check, [0] for administrator rights, [1] for install files, [20] for the exe path;
            // DipTitle[0] is every warning's caption.
            var ErrMessage = XmlProp.ErrorMessage;
            var DipTitle = XmlProp.Title;
            var InstList = XmlProp.InstallFile;
            
			OperatingSystem winVersion = Environment.OSVersion;

            // FwTypeLibのアセンブリ存在チェック
            bool fw_Chk = true;
            // Each InstallFile entry is a path relative to the exe folder; the first missing one
            // clears fw_Chk, which is only reported after the single-instance check.
            for (int i = 0; i < InstList.Length; i++)
            {
                if (!File.Exists(Path.Combine(ExePath, InstList[i])))
                {
                    fw_Chk = false;
                    break;
                }
            }
		
			System.Windows.Forms.Application.EnableVisualStyles();
			System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
			//AppDomainの既定のプロンシパルポリシーを設定
			System.Threading.Thread.GetDomain().SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
			//Threadのプリンシパルを取得
			WindowsPrincipal wp = (WindowsPrincipal)System.Threading.Thread.CurrentPrincipal;
			//【md】[v1.3]EXE実行パスを取得　-　START　-
			string ExeNm = Application.ExecutablePath;
            // File name without extension, e.g. "LANSettingTool" from
            // "C:\Tools\LANSettingTool.exe"; as the mutex name it makes copies with the same file
            // name count as one instance, whatever their folder.
            string ExeName = Path.ChangeExtension(Path.GetFileName(ExeNm), null);
			//【md】[v1.3]EXE実行パスを取得　-　END　-
			mutex = new System.Threading.Mutex(false, ExeName);

            // The WMI caption is needed because version 6.0 covers both Windows Vista and Windows
            // Server 2008; only versions below 6 or a 6.0 caption containing "Vista" are rejected
            // below.
            string osCaption = "";
            ManagementClass mc = new ManagementClass("Win32_OperatingSystem");
            ManagementObjectCollection moc = mc.GetInstances();
            foreach (ManagementObject mo in moc)
            {
                osCaption = mo["Caption"].ToString();
            }

            moc.Dispose();
            mc.Dispose();

			// Vistaか判定
			if (winVersion.Version.Major < 6 || (winVersion.Version.Major == 6 && winVersion.Version.Minor == 0 && osCaption.Contains("Vista")))
			{
				// Arabic messages get RtlReading so the text is laid out right to left; every
				// warning below makes the same choice.
				if (selLang.StartsWith("ar"))
				{
					System.Windows.Forms.MessageBox.Show(ErrMessage[8], DipTitle[0], MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
				}
				else
				{
					System.Windows.Forms.MessageBox.Show(ErrMessage[8], DipTitle[0], MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				// Returning before Application.Run ends the process without showing the main form.
				return;
			}

			// 管理者権限チェック
			if (!wp.IsInRole(WindowsBuiltInRole.Administrator))
			{
				// Checks the principal from the WindowsPrincipal policy set above; under UAC this
				// is normally false unless the process runs elevated.
				if (selLang.StartsWith("ar"))
				{
					System.Windows.Forms.MessageBox.Show(ErrMessage[0], DipTitle[0], MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
				}
				else
				{
					System.Windows.Forms.MessageBox.Show(ErrMessage[0], DipTitle[0], MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				return;
			}

			// Takes the named mutex without waiting; if another copy holds it, Main ends silently.
			// The OS and administrator checks run before this, so a second copy can still show
			// those warnings, while the later checks are reported only by the owning copy.
			if (mutex.WaitOne(0, false))
			{
                // FwTypeLibの存在チェック
                if (fw_Chk==false)
                {
                    if (selLang.StartsWith("ar"))
                    {
						System.Windows.Forms.MessageBox.Show(ErrMessage[1], DipTitle[0], MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
					}
					else
					{
						System.Windows.Forms.MessageBox.Show(ErrMessage[1], DipTitle[0], MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					return;
				}
				// Any "%" or ";" anywhere in the full executable path, e.g. a folder named
				// "tools;new", stops startup with ErrMessage[20].
				if ((ExeNm.IndexOf("%") >= 0) || (ExeNm.IndexOf(";") >= 0))
				{
					if (selLang.StartsWith("ar"))
					{
						System.Windows.Forms.MessageBox.Show(ErrMessage[20], DipTitle[0], MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
					}
					else
					{
						System.Windows.Forms.MessageBox.Show(ErrMessage[20], DipTitle[0], MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					return;
				}
                System.Windows.Forms.Application.EnableVisualStyles();
                System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
                System.Windows.Forms.Application.Run(new Main());
            }
		}

	}
}
