/*
 * Loads localized UI strings for the current UI culture: the constructor maps the culture name to
 * an index into LanguageSpec, then calls UIStRead per section, each call reading <exe
 * folder>\<language>\UIData.xml into a string array. Build it only after the thread's UI culture
 * is set, as the culture is read once, in the constructor.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using System.IO;


namespace LANSettingTool
{
    public class XmlSetting
    {
		private string[] _Title;
		private string[] _Main;
		private string[] _LSearch;
		private string[] _LSend;
		private string[] _SetValue;
		private string[] _InstFile;
		private string[] _Information;
		private string[] _Error;
		private string[] _Log;
		/// <summary>
		/// Index into LanguageSpec; the constructor's numbers must match that array's order, and 0
		/// ("en") is the fallback.
		/// </summary>
		private int _language;

		// 多言語対応の言語種
		private string[] LanguageSpec = new string[12]{"en", "fr", "it", "de", "es", "pt", "ar", "ja", "zh-CN", "ko", "th", "zh-TW"};

        /// <summary>
        /// Tested by prefix, so "pt-BR" gives 5 and "fr-CA" gives 1; a Chinese culture such as
        /// "zh-HK" matches neither Chinese test and gets English.
        /// </summary>
        public XmlSetting()
        {
            // 多言語UIのための言語チェック
            string language = Convert.ToString(System.Threading.Thread.CurrentThread.CurrentUICulture);
			if (language.StartsWith("fr"))
			{
				// フランス語
				_language = 1;
			}
			else if (language.StartsWith("it"))
			{
				// イタリア語
				_language = 2;
			}
			else if (language.StartsWith("de"))
			{
				// ドイツ語
				_language = 3;
			}
			else if (language.StartsWith("es"))
			{
				// スペイン語
				_language = 4;
			}
			else if (language.StartsWith("pt"))
			{
				// ポルトガル語
				_language = 5;
			}
			else if (language.StartsWith("ar"))
			{
				// アラビア語
				_language = 6;
			}
			else if (language.StartsWith("ja"))
			{
				// 日本語
				_language = 7;
			}
			else if (language.StartsWith("zh-CN"))
			{
				// 中国語（簡体字）
				_language = 8;
			}
			else if (language.StartsWith("ko"))
			{
                // 韓国語
				_language = 9;
			}
			else if (language.StartsWith("th"))
			{
				// タイ語
				_language = 10;
			}
			else if (language.StartsWith("zh-TW"))
			{
				// 中国語（繁体字）
				_language = 11;
			}
			else
			{
				// その他は、英語
				_language = 0;
			}
			// Each call reopens and rescans the whole file for its own section; a field is null
			// when the file is missing.
			_Title = UIStRead("DipTitle");
			_Main = UIStRead("MainUI");
			_LSearch = UIStRead("LANSearchUI");
			_LSend = UIStRead("LANSendUI");
			_SetValue = UIStRead("SettingValue");
			_InstFile = UIStRead("InstallFile");
			_Information = UIStRead("InfoMessage");
			_Error = UIStRead("ErrMessage");
			_Log = UIStRead("Log");
        }
		/// タイトル
        public string[] Title
        {
            // Getters return the stored array itself, so a change made by one caller is seen by
            // every other holder.
            get
            {
				return _Title;
            }
        }
		/// メイン
		public string[] Main
		{
			get
			{
				return _Main;
			}
		}
		/// LAN検索
		public string[] LANSearch
		{
			get
			{
				return _LSearch;
			}
		}
		/// LAN送信
		public string[] LANSend
		{
			get
			{
				return _LSend;
			}
		}
		/// 設定値
		public string[] SettingValue
		{
			get
			{
				return _SetValue;
			}
		}
		/// インストールファイル
		public string[] InstallFile
		{
			get
			{
				return _InstFile;
			}
		}
		/// 情報メッセージ
		public string[] InformationMessage
		{
			get
			{
				return _Information;
			}
		}
		/// エラーメッセージ
		public string[] ErrorMessage
		{
			get
			{
				return _Error;
			}
		}
		/// ログ
		public string[] Log
		{
			get
			{
				return _Log;
			}
		}

		//多言語設定ファイル(UIData.xml)読み込み
		private string[] UIStRead(string TagName)
		{
			ArrayList newList = new ArrayList();
			int count = 0;
            string xmlPath = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, LanguageSpec[_language] + @"\UIData.xml");
            //エラーメッセージに使用するので、ファイルなし対応
            if (!(File.Exists(xmlPath)))
            {
                return null;
            }
			XmlTextReader reader = new XmlTextReader(xmlPath);
			reader.XmlResolver = null;
			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					//タグ名が一致したら、配列内のデータ削除
					if (reader.LocalName.Equals(TagName))
					{
						// A section element named exactly TagName restarts collection, so if it
						// appears twice only the last occurrence counts.
						newList = new ArrayList();
                        //番号の初期化
						count = 0;
					}
					//〇番目のデータを配列に追加
					else if (reader.LocalName.Equals(TagName + count))
					{
						// Only TagName plus the next number matches, e.g. "ErrMessage0",
						// "ErrMessage1"; items must be numbered from 0 without gaps, since after a
						// gap later items are skipped.
						string Data = reader.ReadString();
						newList.Add(Data);
						count++;
					}
				}
			}
			reader.Close();

			// A file lacking the tag yields an empty array, not null.
			return (string[])newList.ToArray(typeof(string));
		}
    }
}
