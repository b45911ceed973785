/*
 * Works as a small DHCP server for setting up printers. A background worker listens on UDP port 67
 * and answers each DHCP Discover, from a device whose hardware address falls in a configured
 * range, with an Offer sent from every local IPv4 address. It records each DHCP Request in
 * listsearchprinter, which the progress handler mirrors into the list view. Picking a row copies
 * that device's captured packet data into prtInfo and fills the twelve octet boxes; the send
 * button validates them and starts a second worker that broadcasts a DHCP Ack carrying the new
 * address, mask and gateway. The workers coordinate through blsend and insend: the receive loop
 * clears blsend when the chosen device sends its next Request, leaving a result code in insend.
 * All texts, limits and timings come from string arrays loaded from the XML settings file, so
 * positions in those arrays are part of the contract.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

using NetFwTypeLib;
using Microsoft.Win32;
using System.Diagnostics;
using System.Globalization;
using System.ComponentModel;

namespace LANSettingTool
{
    public partial class Main : Form
    {
        /// <summary>
        /// Startup folder of the executable. The configured file names for the logo and the port
        /// tool, and the debug log name, are appended directly to this string.
        /// </summary>
        public string exe_path = Application.StartupPath;
        /// <summary>
        /// Name of the current UI culture as text, for example "ja-JP" or "ar". The message box
        /// helpers switch to right-to-left reading only when it is exactly "ar".
        /// </summary>
        public string Culture;

        #region ★初期設定

        /// <summary>
        /// The twelve octet boxes in a fixed order: indexes 0-3 are the IP address, 4-7 the subnet
        /// mask and 8-11 the gateway. The validation methods rely on indexes i, i+4 and i+8 naming
        /// the same octet position of the three values.
        /// </summary>
        private TextBox[] textBox_lanaddress;
        /// <summary>
        /// Reads the XML settings file while the form is being constructed, before Main_Load copies
        /// its arrays into the fields below.
        /// </summary>
        private XmlSetting appSettings = new XmlSetting();
        /// <summary>
        /// Devices found so far, one entry per hardware address. The search worker adds or replaces
        /// entries under a lock on this list, and the UI thread reads the entry whose index arrives
        /// through ReportProgress.
        /// </summary>
        List<PrinterInfomation> listsearchprinter = new List<PrinterInfomation>();

        /// <summary>
        /// Name of the octet box that last received a mouse-down since the cursor entered it, so
        /// only the first click selects the whole text.
        /// </summary>
        private string TextFocusName = String.Empty;

        /// <summary>
        /// The device picked in the list plus the values typed for it. The send worker builds the
        /// Ack from it, and the receive loop matches incoming Requests against its Macaddress to
        /// detect the device's answer.
        /// </summary>
        PrinterInfomation prtInfo = new PrinterInfomation();

        /// <summary>
        /// String tables copied from the settings file: window titles, control texts, settings
        /// values, information and error messages and the log switch. Code addresses every entry by
        /// a fixed index, so the order of entries in the file matters.
        /// </summary>
        public string[] DipTitleUI;
        public string[] MainUI;
        public string[] LANSearchUI;
        public string[] LANSendUI;
        /// <summary>
        /// As used below, SettingValue[0] and [1] bound the accepted hardware-address prefix, [2]
        /// is a count for both the Ack wait loop and send() retries, and [3] is a millisecond
        /// interval for sleeping and for the send timeout.
        /// </summary>
        public string[] SettingValue;
        public string[] InfoMessage;
        public string[] ErrMessage;
        public string[] Log;
        /// <summary>
        /// True only when the first Log entry is exactly "true"; every debug-log call in this class
        /// is guarded by it.
        /// </summary>
        public bool bllog = new bool();

        /// <summary>
        /// リストビューの列ソート処理クラス
        /// </summary>
        private ListViewItemComparer listViewItemSorter;

        //検索中ダイアログ
        private PrinterSearch DispPrinterSearch;
        //送信中ダイアログ
        private SendSetting DispSendSetting;

        //DHCPサーバーポート受信用
        private UdpClient udpForClient;
        //送信先ポート
        private int remotePort = 68;

        //プリンター情報(search)
        struct PrinterInfomation
        {
            /// <summary>
            /// Dotted-decimal text built from the Request's ciaddr bytes; the list view shows it in
            /// its first column.
            /// </summary>
            public string IPaddress;
            /// <summary>
            /// First six bytes of chaddr as colon-separated hex, for example "AA:BB:CC:DD:EE:FF".
            /// It is the key used to detect repeated devices and to match list rows to entries.
            /// </summary>
            public string Macaddress;
            /// <summary>
            /// ASCII text read from the device's vendor bytes up to the first zero byte.
            /// </summary>
            public string Modelname;

            /// <summary>
            /// Mask and gateway as reported in the device's vendor bytes, in dotted form; for
            /// prtInfo, Button_send_Click replaces them with the typed values before sending.
            /// </summary>
            public string Subnetmask;
            public string Defaultgateway;

            /// <summary>
            /// Parsed header and options of the Request this entry came from, kept so the Ack can
            /// reuse its xid, flags, chaddr and vendor bytes.
            /// </summary>
            public DHCPstruct DHCPinfo;
            public DHCPop_Request_struct RequestInfo;

            /// <summary>
            /// True when the server identifier in the device's Request equals one of this machine's
            /// IPv4 addresses, meaning the device took an Offer from this tool. Only such entries
            /// can be edited and sent.
            /// </summary>
            public bool ReadyToSend;
        }

        #endregion

        /// <summary>
        /// Builds the controls. The appSettings field initializer has already read the settings
        /// file, since field initializers run before the constructor body.
        /// </summary>
        public Main()
        {
            InitializeComponent();
        }

        #region ★メイン処理(初期化)

        /// <summary>
        /// ★初期化
        /// </summary>
        private void Main_Load(object sender, EventArgs e)
        {

            // 現在選択されているカルチャの取得
            System.Globalization.CultureInfo cul = System.Threading.Thread.CurrentThread.CurrentUICulture;
            // Keeps the culture name so every message box call can choose right-to-left layout for
            // Arabic.
            Culture = Convert.ToString(cul);

            DipTitleUI = appSettings.Title;
            MainUI = appSettings.Main;
            LANSearchUI = appSettings.LANSearch;
            LANSendUI = appSettings.LANSend;
            SettingValue = appSettings.SettingValue;
            InfoMessage = appSettings.InformationMessage;
            ErrMessage = appSettings.ErrorMessage;
            Log = appSettings.Log;

            // Only the exact lowercase text "true" enables logging; any other value, including
            // "True", leaves it off.
            if (Log[0] == "true")
            {
                bllog = true;
            }
            else
            {
                bllog = false;
            }

            // Control texts come from fixed MainUI positions: 0-4 for the search area, 5-9 for the
            // settings area, 10 for the port tool button, 11 for the port tool file, 12 for the
            // logo file and 13 for the help link.
            this.Text = DipTitleUI[0];

            label_search.Text = MainUI[0];
            cH_IPaddress.Text = MainUI[1];
            cH_Mac.Text = MainUI[2];
            cH_Model.Text = MainUI[3];
            button_search.Text = MainUI[4];

            linkLabel_notfound.Text = MainUI[13];
            // The link icon is the system information icon, and the small busy picture stays
            // hidden until the first device is listed.
            pictureBox_link.Image = SystemIcons.Information.ToBitmap();
            pictureBox_progress2.Visible = false;

            label_setting.Text = MainUI[5];
            label_ip.Text = MainUI[6];
            label_mask.Text = MainUI[7];
            label_gateway.Text = MainUI[8];
            button_send.Text = MainUI[9];

            // Editing and sending stay disabled until a device whose Request names this machine as
            // server is selected.
            Panel_ipsetting.Enabled = false;
            button_send.Enabled = false;

            button_porttool.Text = MainUI[10];

            // The logo is optional: a missing file hides the picture box instead of raising an
            // error.
            if (File.Exists(exe_path + MainUI[12]) == true)
            {
                pictureBox_logo.Image = Image.FromFile(exe_path + MainUI[12]);
            }
            else
            {
                pictureBox_logo.Image = null;
                pictureBox_logo.Visible = false;
            }

            // Setting TopMost on and straight off brings the window to the front once without
            // keeping it above other windows.
            TopMost = true;
            TopMost = false;

            //本アプリケーション終了時操作
            Application.ApplicationExit += new EventHandler(Application_ApplicationExit);

            //textboxの取得
            textBox_lanaddress = new TextBox[12];
            textBox_lanaddress[0] = textBox_ipaddress1;
            textBox_lanaddress[1] = textBox_ipaddress2;
            textBox_lanaddress[2] = textBox_ipaddress3;
            textBox_lanaddress[3] = textBox_ipaddress4;
            textBox_lanaddress[4] = textBox_mask1;
            textBox_lanaddress[5] = textBox_mask2;
            textBox_lanaddress[6] = textBox_mask3;
            textBox_lanaddress[7] = textBox_mask4;
            textBox_lanaddress[8] = textBox_gateway1;
            textBox_lanaddress[9] = textBox_gateway2;
            textBox_lanaddress[10] = textBox_gateway3;
            textBox_lanaddress[11] = textBox_gateway4;
            // Each box gets the same four handlers, which Application_ApplicationExit removes
            // again.
            for (int i = 0; i < textBox_lanaddress.Length; i++) {
                textBox_lanaddress[i].KeyPress += new KeyPressEventHandler(TextBox_lanaddress_KeyPress);
                //フォーカスが合った時、string選択
                textBox_lanaddress[i].Enter += new System.EventHandler(TextBox_lanaddress_Enter);
                //マウスがクリックされた時
                textBox_lanaddress[i].MouseDown += new MouseEventHandler(TextBox_lanaddress_MouseDown);
                //マウスがコントロールから出た時
                textBox_lanaddress[i].MouseLeave += new EventHandler(TextBox_lanaddress_MouseLeave);
            }

            //リストビューを列クリックでソート可能にする
            listView_search.ColumnClick += new ColumnClickEventHandler(this.ListView_search_ColumnClick);
            // Sorting is delegated to ListViewItemComparer; the column it sorts by is set on each
            // header click.
            listViewItemSorter = new ListViewItemComparer();
            //リストビューの並び替え用の列ソート処理クラスを割り当てる
            listView_search.ListViewItemSorter = listViewItemSorter;

            // The port tool button is shown only when the configured tool file exists in the
            // startup folder. Its visibility later decides which messages follow a send.
            if (File.Exists(exe_path + MainUI[11]) != true) {
                button_porttool.Visible = false;
                if (bllog)
                {
                    OutputDebugLog("AddPortTool : Not found");
                }
            }

            // If no firewall rule mentions this executable, the user is asked before one is added.
            // If a rule exists, the registration is repeated without asking and its result is
            // ignored.
            if (IsWindowsFirewall() == false)
            {
                //情報選択ダイアログを表示する
                if (InformationMessage_YN(InfoMessage[6], this.Text, Culture) == DialogResult.Yes)
                {
                    if (bllog)
                    {
                        OutputDebugLog("Windows Firewall : Execute registration");
                    }

                    // openFirewall returns false only when all three profiles failed, so a partial
                    // registration raises no warning.
                    if (openFirewall() == false) {
                        WarningMessage(ErrMessage[7], this.Text, Culture);
                    }
                }
                else
                {
                    if (bllog)
                    {
                        OutputDebugLog("Windows Firewall : Do not execute registration");
                    }
                }
            }
            else
            {
                if (bllog)
                {
                    OutputDebugLog("Windows Firewall : Re-registration");
                }
                openFirewall();
            }

            //★プリンター探索非同期処理を開始
            backgroundWorker_printersearch.RunWorkerAsync();

        }

        #endregion

        #region ★▼イベント：クリック

        /// <summary>
        /// ★プリンターを再検索
        /// </summary>
        private void Button_search_Click(object sender, EventArgs e)
        {
            //プリンター探索中は、そのまま探索を続ける
            if (backgroundWorker_printersearch.IsBusy)
            {
                // A search already running keeps going; calling RunWorkerAsync again while the
                // worker is busy would throw.
                return;
            }

            //★PrinterSearchFormの表示
            DispPrinterSearch = new PrinterSearch();
            // Centers the dialog over the main form. With the form at Left 100 and Width 500 and a
            // dialog 300 wide, Left becomes 100 + (500 - 300) / 2 = 200.
            DispPrinterSearch.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            DispPrinterSearch.Left = this.Left + (this.Width - DispPrinterSearch.Width) / 2;
            DispPrinterSearch.Top = this.Top + (this.Height - DispPrinterSearch.Height) / 2;
            // Passing this as owner keeps the dialog above the main form while the search runs.
            DispPrinterSearch.Show(this);

            //プリンター検索中は、アプリケーション操作できない。
            this.Enabled = false;

            //★プリンター探索非同期処理を開始
            backgroundWorker_printersearch.RunWorkerAsync();
        }

        /// <summary>
        /// ★プリンターが見つからない場合
        /// </summary>
        private void LinkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            //情報ダイアログを表示する
            InformationMessage_OK(InfoMessage[2], this.Text, Culture);
        }

        #endregion

        #region ★▼バックグラウンド処理（プリンターサーチ）

        //★プリンター探索処理
        private void BackgroundWorker_printersearch_DoWork(object sender, DoWorkEventArgs e)
        {

            if (bllog)
            {
                OutputDebugLog("PrinterSearch:Start");
            }

            try
            {
                // Binds DHCP server port 67 on all local addresses so client broadcasts reach this
                // process. Binding fails if another program already holds the port.
                udpForClient = new UdpClient(67); //受信Listen開始
            }
            catch (System.Exception ex)
            {
                // A failed bind warns the user and requests application exit.
                WarningMessage(ErrMessage[24], this.Text, Culture);
                if (bllog)
                {
                    OutputDebugLog("PrinterSearch:UdpClient(67):" + ex.Message);
                }

                Application.Exit();
            }

            // Receive fills this with the sender's endpoint; it is recreated before every receive.
            IPEndPoint remotAddress = null; //送信元IPaddress

            byte[] rcvData;

            // Each pass handles exactly one datagram until cancellation.
            while (true)
            {
                //キャンセルが通知されているかどうかを調べる
                if (backgroundWorker_printersearch.CancellationPending)
                {
                    //処理の取り消し
                    e.Cancel = true;
                    // Cancellation is only noticed between datagrams because Receive blocks.
                    // Application_ApplicationExit calls CancelAsync and then closes the socket, so
                    // the blocked Receive throws, the outer catch logs it, and this check ends the
                    // loop.
                    return;
                }

                try {

                    // The port given here is only a starting value; Receive replaces the endpoint
                    // with the actual sender.
                    remotAddress = new IPEndPoint(IPAddress.Any, 67);//インスタンス化
                    rcvData = udpForClient.Receive(ref remotAddress);//受信完了までThreadが停止

                    if (bllog)
                    {
                        OutputDebugLog("********** Receive Data **********");
                    }

                    // 受信データフォーマットから送信用のクラス変数へ格納
                    // MemoryStream ストリーム取得
                    MemoryStream dms = new MemoryStream(rcvData, 0, rcvData.Length);

                    // Stays true only if the fixed header and the options block were read without
                    // an exception; otherwise the datagram is ignored.
                    bool blread = true;

                    // BinaryReader クラスの初期化
                    BinaryReader br;
                    try {
                        br = new BinaryReader(dms);

                        // Reads the fixed BOOTP header in wire order: four one-byte fields, xid 4,
                        // secs 2, flags 2, four 4-byte addresses, chaddr 16, sname 64 and file 128
                        // bytes, 236 bytes in all.
                        dStruct.D_op = br.ReadByte();
                        dStruct.D_htype = br.ReadByte();
                        dStruct.D_hlen = br.ReadByte();
                        dStruct.D_hops = br.ReadByte();
                        dStruct.D_xid = br.ReadBytes(4);
                        dStruct.D_secs = br.ReadBytes(2);
                        dStruct.D_flags = br.ReadBytes(2);
                        dStruct.D_ciaddr = br.ReadBytes(4);
                        dStruct.D_yiaddr = br.ReadBytes(4);
                        dStruct.D_siaddr = br.ReadBytes(4);
                        dStruct.D_giaddr = br.ReadBytes(4);
                        dStruct.D_chaddr = br.ReadBytes(16);
                        dStruct.D_sname = br.ReadBytes(64);
                        dStruct.D_file = br.ReadBytes(128);
                        // Everything after the 236-byte header is the options block. A datagram
                        // shorter than 236 bytes gives a negative count here, ReadBytes throws and
                        // blread becomes false.
                        dStruct.D_options = br.ReadBytes(rcvData.Length - OPTION_OFFSET);
                    }
                    catch(System.Exception ex) {
                        blread = false;
                        if (bllog)
                        {
                            OutputDebugLog("Receive data: Exception:" + ex.Message);
                        }
                    } finally {
                        // The stream is disposed whether parsing succeeded or not; the parsed
                        // fields are separate arrays returned by ReadBytes, so they outlive it.
                        if (dms != null)
                        {
                            dms.Dispose();
                        }
                        dms = null;
                        br = null;
                    }

                    if (blread) {
                        if (bllog)
                        {
                            OutputDebugLog("Receive Data: OK");
                        }

                        //受信データからMACaddressを抽出
                        string mac;
                        // chaddr is 16 bytes, so mac is 32 hex characters. The range test below
                        // compares only its first SettingValue[0].Length and
                        // SettingValue[1].Length characters, ignoring case, and keeps the packet
                        // when that prefix lies between both bounds inclusive. With bounds
                        // "AA0000" and "AAFFFF", an address starting "AA12" passes and one
                        // starting "AB" does not.
                        mac = BitConverter.ToString(dStruct.D_chaddr).Replace("-", "");
                        if (bllog)
                        {
                            OutputDebugLog("Receive Data: MAC :" + mac);
                        }

                        // 監視可能なアドレス範囲外は弾く
                        if ((string.Compare(mac, 0, SettingValue[0], 0, SettingValue[0].Length, true) >= 0)
                         && (string.Compare(mac, 0, SettingValue[1], 0, SettingValue[1].Length, true) <= 0)) {

                            //受信データ取得
                            rcvMsg = rcvData;

                            //受信データ：Discover処理
                            if (dStruct.D_op == 1 && dStruct.D_options[6] == 1)
                            {
                                // Reached when op is 1 (a client request) and options byte 6 is 1.
                                // After the 4-byte magic cookie, bytes 4-6 hold option 53 (message
                                // type), its length and its value, and 1 means Discover, so this
                                // test assumes the message type is the first option.
                                if (bllog)
                                {
                                    OutputDebugLog("---Receive Data is Discover---");
                                }

                                //DHCP構造体-Option構造体へ運ぶ
                                // MemoryStream ストリーム取得
                                MemoryStream oms = new MemoryStream(dStruct.D_options, 0, dStruct.D_options.Length);
                                // The whole struct is replaced, so fields from an earlier Discover
                                // never leak into this one.
                                op_discoverStruct = new DHCPop_Discover_struct();
                                BinaryReader obr;
                                try {
                                    // BinaryReader クラスの初期化
                                    obr = new BinaryReader(oms);

                                    // Reads the device's options with a fixed layout of 4, 3, 9,
                                    // 48, 90 and 1 bytes, which is the 155 bytes of
                                    // DISCOVER_OFFSET; whatever follows goes to Di_etc.
                                    op_discoverStruct.Di_tag = obr.ReadBytes(4);
                                    op_discoverStruct.Di_dhcpmsg = obr.ReadBytes(3);
                                    op_discoverStruct.Di_identifire = obr.ReadBytes(9);
                                    op_discoverStruct.Di_hostname = obr.ReadBytes(48);
                                    op_discoverStruct.Di_vendor = obr.ReadBytes(90);
                                    op_discoverStruct.Di_endcode = obr.ReadByte();
                                    op_discoverStruct.Di_etc = obr.ReadBytes(dStruct.D_options.Length - DISCOVER_OFFSET);

                                } catch (System.Exception ex) {
                                    // A parse failure is only logged. If Di_vendor was not read or
                                    // is shorter than 58 bytes, the vendor copy below throws into
                                    // the outer catch and no Offer is sent; a failure after
                                    // Di_vendor still lets the Offer go out.
                                    if (bllog)
                                    {
                                        OutputDebugLog("Discover : Exception : " + ex.Message);
                                    }
                                } finally {
                                    if (oms != null)
                                    {
                                        oms.Dispose();
                                    }
                                    oms = null;
                                    obr = null;
                                }

                                //DHCP構造体 作成
                                if (bllog)
                                {
                                    OutputDebugLog("Offer data is create.");
                                }
                                // The Offer header copies the Discover's xid, flags, addresses,
                                // chaddr, sname and file so the device can match the reply. Op 2
                                // marks a reply, htype 1 and hlen 6 describe Ethernet hardware
                                // addresses, and secs is zeroed.
                                DHCPstruct dhcs = new DHCPstruct();
                                dhcs.D_op = 2;
                                dhcs.D_htype = 1;
                                dhcs.D_hlen = 6;
                                dhcs.D_hops = 0;
                                dhcs.D_xid = dStruct.D_xid;
                                dhcs.D_secs = new byte[2];
                                dhcs.D_flags = dStruct.D_flags;
                                dhcs.D_ciaddr = dStruct.D_ciaddr;
                                dhcs.D_yiaddr = dStruct.D_yiaddr;
                                dhcs.D_siaddr = dStruct.D_siaddr;
                                dhcs.D_giaddr = dStruct.D_giaddr;
                                dhcs.D_chaddr = dStruct.D_chaddr;
                                dhcs.D_sname = dStruct.D_sname;
                                dhcs.D_file = dStruct.D_file;

                                //Offer用Option構造体 作成
                                op_offerStruct = new DHCPop_Offer_struct();
                                // Reuses the first 4 option bytes of the Discover, the magic
                                // cookie, as the start of the Offer's options.
                                op_offerStruct.Of_tag = op_discoverStruct.Di_tag;
                                op_offerStruct.Of_dhcpmsg = new byte[] { 53, 1, 2 };                                            //53 1 2
                                op_offerStruct.Of_netmask = new byte[] { 1, 4, 0, 0, 0, 0 };                                    //1 4 0.0.0.0
                                op_offerStruct.Of_release50 = new byte[] { 58, 4, 31, 255, 255, 254 };                          //58 4 1f.ff.ff.fe
                                op_offerStruct.Of_release87 = new byte[] { 59, 4, 31, 255, 255, 255 };                          //59 4 1f.ff.ff.ff
                                op_offerStruct.Of_release = new byte[] { 51, 4, 255, 255, 255, 255 };                           //51 4 ff.ff.ff.ff
                                // Vendor option 43 with length 56, 58 bytes in all. Bytes 2-57 are
                                // copied unchanged from the same positions of the device's vendor
                                // bytes, while the first two become the new tag and length.
                                byte[] vendor = new byte[58];
                                vendor[0] = 43;
                                vendor[1] = 56;
                                for (int i = 2; i < vendor.Length; i++) {
                                    vendor[i] = op_discoverStruct.Di_vendor[i];
                                }
                                op_offerStruct.Of_vendor = vendor;
                                op_offerStruct.Of_endcode = 255;

                                //送信先（ブロードキャスト）
                                string ipdata = "255.255.255.255";

                                //稼働中のIPアドレス取得
                                IPAddress[] IPAddresss = this.getIPAddress();

                                //稼働中の各IPアドレスから送信
                                for (int j = 0; j < IPAddresss.Length; j++) {

                                    // One Offer is built and sent per local IPv4 address, each
                                    // naming that address in option 54 and leaving from it, so the
                                    // device gets an Offer on whichever network it shares with
                                    // this machine.
                                    if (bllog)
                                    {
                                        OutputDebugLog("  Server IPaddress : " + IPAddresss[j].ToString());
                                    }

                                    //サーバーIPセット
                                    byte[] sips = this.StringToByteConverterIPaddress(IPAddresss[j].ToString());
                                    // Option 54 (server identifier) carries this interface's
                                    // address. The device repeats it in its Request, which is how
                                    // ReadyToSend is decided later.
                                    op_offerStruct.Of_serverip = new byte[] { 54, 4, sips[0], sips[1], sips[2], sips[3] };          //54 4 192.168.11.200

                                    //Option情報をDHCP構造体へ格納
                                    dhcs.D_options = BuildDataStructure_Offer(op_offerStruct);

                                    // Header and options are joined into one datagram and
                                    // broadcast to port 68; send returns 0 on success or a
                                    // negative code, which is only logged here.
                                    byte[] sendBytes = BuildDataStructure(dhcs);
                                    int result = send(sendBytes, IPAddresss[j], ipdata);

                                    if (bllog)
                                    {
                                        OutputDebugLog("Offer data is send : result = " + result.ToString());
                                    }
                                }
                            }

                            //受信データ：Request処理
                            else if (dStruct.D_op == 1 && dStruct.D_options[6] == 3)
                            {
                                // Message type value 3 at options byte 6 is a Request. Each one
                                // refreshes the device's entry and may be the answer the send
                                // worker is waiting for.
                                if (bllog)
                                {
                                    OutputDebugLog("---Receive Data is Request---");
                                }

                                //DHCP構造体-Option構造体へ運ぶ
                                // MemoryStream ストリーム取得
                                MemoryStream oms = new MemoryStream(dStruct.D_options, 0, dStruct.D_options.Length);
                                // Replaced per Request so each entry keeps its own parsed options.
                                op_requestStruct = new DHCPop_Request_struct();
                                BinaryReader obr;
                                try {
                                    // BinaryReader クラスの初期化
                                    obr = new BinaryReader(oms);

                                    // Request options use a fixed layout of 4, 3, 9, 48, 4, 90, 6
                                    // and 1 bytes, 165 in total, the value of REQUEST_OFFSET.
                                    // Re_serverip is option 54 in tag-length-value form, so its
                                    // address sits in bytes 2-5.
                                    op_requestStruct.Re_tag = obr.ReadBytes(4);
                                    op_requestStruct.Re_dhcpmsg = obr.ReadBytes(3);
                                    op_requestStruct.Re_identifire = obr.ReadBytes(9);
                                    op_requestStruct.Re_hostname = obr.ReadBytes(48);
                                    op_requestStruct.Re_optioninfo = obr.ReadBytes(4);
                                    op_requestStruct.Re_vendor = obr.ReadBytes(90);
                                    op_requestStruct.Re_serverip = obr.ReadBytes(6);
                                    op_requestStruct.Re_endcode = obr.ReadByte();

                                } catch (System.Exception ex) {
                                    // A parse failure is only logged; using an unread field below
                                    // then throws into the outer catch, which drops this packet.
                                    if (bllog)
                                    {
                                        OutputDebugLog("Offer : Exception : " + ex.Message);
                                    }
                                } finally {
                                    if (oms != null)
                                    {
                                        oms.Dispose();
                                    }
                                    oms = null;
                                    obr = null;
                                }

                                //プリンター情報格納
                                PrinterInfomation pinf = new PrinterInfomation();
                                pinf.IPaddress = dStruct.D_ciaddr[0].ToString() + "." + dStruct.D_ciaddr[1].ToString() + "." + dStruct.D_ciaddr[2].ToString() + "." + dStruct.D_ciaddr[3].ToString();
                                // BitConverter gives dash-separated hex for all 16 bytes. After
                                // dashes become colons, the first 17 characters are exactly the
                                // first six bytes.
                                pinf.Macaddress = BitConverter.ToString(dStruct.D_chaddr).Replace("-", ":").Substring(0, 17);
                                // Scans vendor bytes 4 to 17 for a zero terminator. If byte 10 is
                                // the first zero, idx ends at 10 and the model name is bytes 4-9,
                                // six characters; with no zero, idx stops at 18 and all 14 bytes
                                // are used.
                                int idx = 4;
                                for (idx = 4; idx < 18; idx++) {
                                    if (op_requestStruct.Re_vendor[idx] == 0x00) { 
                                        break;
                                    }
                                }
                                byte[] modb = new byte[idx-4];
                                System.Buffer.BlockCopy(op_requestStruct.Re_vendor, 4, modb, 0, modb.Length);
                                pinf.Modelname = Encoding.ASCII.GetString(modb);
                                // Mask comes from vendor bytes 44-47 and gateway from 50-53; the
                                // Ack writes the new values back into these same positions.
                                pinf.Subnetmask = op_requestStruct.Re_vendor[44].ToString() + "." + op_requestStruct.Re_vendor[45].ToString() + "." + op_requestStruct.Re_vendor[46].ToString() + "." + op_requestStruct.Re_vendor[47].ToString();
                                pinf.Defaultgateway = op_requestStruct.Re_vendor[50].ToString() + "." + op_requestStruct.Re_vendor[51].ToString() + "." + op_requestStruct.Re_vendor[52].ToString() + "." + op_requestStruct.Re_vendor[53].ToString();
                                // Keeps this exact Request so a later Ack can reuse its xid,
                                // flags, chaddr and vendor bytes.
                                pinf.DHCPinfo = dStruct;
                                pinf.RequestInfo = op_requestStruct;

                                if (bllog)
                                {
                                    OutputDebugLog("Request data : IPaddress : " + pinf.IPaddress);
                                    OutputDebugLog("             : Subnetmask : " + pinf.Subnetmask);
                                    OutputDebugLog("             : DefaultGateway : " + pinf.Defaultgateway);
                                    OutputDebugLog("             : ModelName : " + pinf.Modelname);
                                }

                                //受信データ格納済みかの検索
                                int res_index = 0;
                                // Looks up an existing entry by MAC text. If one is found,
                                // res_index is its position; otherwise the loop leaves res_index
                                // equal to Count.
                                bool rescheck = false;
                                for (res_index = 0; res_index < listsearchprinter.Count; res_index++) {
                                    if (listsearchprinter[res_index].Macaddress == pinf.Macaddress) {
                                        rescheck = true;
                                        break;
                                    }
                                }

                                //送信可能かを判断
                                IPAddress[] IPAddresss = this.getIPAddress();
                                // serverip is the address from the device's option 54. The entry
                                // is marked sendable only if it equals one of this machine's IPv4
                                // addresses.
                                string serverip = op_requestStruct.Re_serverip[2].ToString() + "." + op_requestStruct.Re_serverip[3].ToString() + "." + op_requestStruct.Re_serverip[4].ToString() + "." + op_requestStruct.Re_serverip[5].ToString();
                                string fixip = IPAddresss[0].ToString();
                                int a = 0;
                                pinf.ReadyToSend = false;
                                for (a = 0; a < IPAddresss.Length; a++) {
                                    if (serverip ==  IPAddresss[a].ToString()) {
                                        pinf.ReadyToSend = true;
                                        if (bllog)
                                        {
                                            OutputDebugLog("  Server IPaddress : OK : " + serverip);
                                        }
                                        break;
                                    }
                                }
                                if (pinf.ReadyToSend == false) {
                                    if (bllog)
                                    {
                                        OutputDebugLog("  Server IPaddress : NG : " + serverip);
                                    }
                                }

                                //プリンター情報格納
                                if (rescheck == false)
                                {
                                    //未登録のため、追加
                                    lock (listsearchprinter) listsearchprinter.Add(pinf);
                                    //★デバイスの情報を受け取った時にメインコンポーネントで処理を実行する
                                    backgroundWorker_printersearch.ReportProgress(-1, listsearchprinter.Count - 1);
                                    // A new device is appended and reported with progress -1 and
                                    // its index as user state; a known device is replaced in place
                                    // and reported with its index as the progress value.
                                    // ProgressChanged tells the two cases apart by that value.
                                    if (bllog)
                                    {
                                        OutputDebugLog("PrinterSearch:NewPrinter");
                                    }
                                }
                                else
                                {
                                    //登録済みのため、変更
                                    lock (listsearchprinter) listsearchprinter[res_index] = pinf;
                                    //★デバイスの情報を受け取った時にメインコンポーネントで処理を実行する
                                    backgroundWorker_printersearch.ReportProgress(res_index);
                                    if (bllog)
                                    {
                                        OutputDebugLog("PrinterSearch:ChangePrinter");
                                    }
                                }

                                //Sendデータ送信のため
                                if (blsend == true)
                                {
                                    // While the send worker waits (blsend true), the next Request
                                    // from the selected MAC is taken as the device's answer to the
                                    // Ack. insend is written before blsend is cleared because the
                                    // waiting loop returns as soon as it sees blsend false, and
                                    // the completion handler then reads insend.
                                    if (pinf.Macaddress == prtInfo.Macaddress)
                                    {
                                        if (bllog)
                                        {
                                            OutputDebugLog("RequestData : Ack send : Success");
                                        }

                                        //IP設定結果の確認
                                        if (op_requestStruct.Re_vendor[58] == 0x11)
                                        {
                                            // The answer is examined further only when vendor byte
                                            // 58 is 0x11. Bytes 61-84 then hold text ending at a
                                            // zero byte, and an empty text, meaning byte 61 is
                                            // zero, counts as success.
                                            int ier = 61;
                                            for (ier = 61; ier < 85; ier++) {
                                                if (op_requestStruct.Re_vendor[ier] == 0x00) {
                                                    break;
                                                }
                                            }

                                            if (ier == 61)
                                            {
                                                if (bllog)
                                                {
                                                    OutputDebugLog("  IPsetting : Success");
                                                }
                                            }
                                            else
                                            {
                                                // Any text found is logged as the failure reason,
                                                // and insend becomes -10. For example, five non-zero
                                                // bytes at 61-65 followed by a zero give a
                                                // 5-character message.
                                                byte[] errb = new byte[ier-61];
                                                System.Buffer.BlockCopy(op_requestStruct.Re_vendor, 61, errb, 0, errb.Length);
                                                if (bllog)
                                                {
                                                    OutputDebugLog("  IPsetting : Failure : " + Encoding.ASCII.GetString(errb));
                                                }
                                                insend = -10;
                                            }

                                        }
                                        else
                                        {
                                            // Any other value at byte 58 is treated as a failure
                                            // with the same code, -10.
                                            if (bllog)
                                            {
                                                OutputDebugLog("  IPsetting : Failure : Exclusive");
                                            }
                                            insend = -10;
                                        }

                                        //結果を格納してから応答確認済みにする
                                        blsend = false;
                                    }
                                }
                            }
                        }
                    }
                } catch (System.Exception ex) {

                    // An exception while handling one datagram, including one from a closed
                    // socket, is logged, and the loop goes on to its cancellation check.
                    if (bllog)
                    {
                        OutputDebugLog("Receive : Failure :" + ex.Message);
                    }

                }

            }

        }

        //★BackgroundWorkerの進捗状況が変わった時に発生するイベント
        private void BackgroundWorker_printersearch_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

            //-1:新規プリンター、それ以外:更新されたプリンターのインデックス
            if (e.ProgressPercentage == -1)
            {
                // For a new device, the large busy picture is hidden, the small one is shown, and
                // a row is added from the entry whose index came as user state.
                pictureBox_progress1.Visible = false;
                pictureBox_progress2.Visible = true;
                int ipin = (int)e.UserState;
                listView_search.Items.Add(new ListViewItem(new string[] { listsearchprinter[ipin].IPaddress, listsearchprinter[ipin].Macaddress, listsearchprinter[ipin].Modelname }));
            }
            else
            {
                //ListViewItemに検知したIP情報を上書き
                for (int i = 0; i < listView_search.Items.Count; i++) {
                    // For an updated device, the row is found by MAC in column 1 and only its IP
                    // column is refreshed. Mask and gateway are read from the list entry when the
                    // row is selected.
                    if (listView_search.Items[i].SubItems[1].Text == listsearchprinter[e.ProgressPercentage].Macaddress) {
                        listView_search.Items[i].SubItems[0].Text = listsearchprinter[e.ProgressPercentage].IPaddress;
                        break;
                    }
                }
            }
        }

        //★BackgroundWorkerが終了、中断した時に発生するイベント
        private void BackgroundWorker_printersearch_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Releases port 67 once the worker has ended, whether by cancellation or by an
            // exception.
            udpForClient.Close();

            if (bllog)
            {
                OutputDebugLog("PrinterSearch:End(RunWorkerCompleted)");
            }
        }

        #endregion

        #region ★▼イベント：リストから送信先プリンターを選択

        /// <summary>
        /// ★リストから任意のプリンターを選択
        /// </summary>
        private void ListView_search_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {

            // Works from the focused row; its MAC column identifies the list entry.
            if (listView_search.FocusedItem != null)
            {

                // Finds the entry by MAC, because sorting can reorder rows, so row positions do
                // not match list positions.
                int idx = 0;
                for (idx = 0; idx < listsearchprinter.Count; idx++) {
                    if (listsearchprinter[idx].Macaddress == listView_search.FocusedItem.SubItems[1].Text) {
                        break;
                    }
                }

                //検索スレッドが書き換えるため、一度に取り出す
                PrinterInfomation sel;
                // PrinterInfomation is a struct, so sel is a copy of the entry. Later replacements
                // by the worker do not change it, though the byte arrays inside it are still
                // shared.
                lock (listsearchprinter) sel = listsearchprinter[idx];

                if (sel.ReadyToSend == true)
                {
                    // The address comes from the row text, which ProgressChanged keeps current,
                    // split into four octet strings; mask and gateway come from the stored entry.
                    string[] addr = listView_search.FocusedItem.SubItems[0].Text.Split('.');
                    textBox_ipaddress1.Text = addr[0];
                    textBox_ipaddress2.Text = addr[1];
                    textBox_ipaddress3.Text = addr[2];
                    textBox_ipaddress4.Text = addr[3];

                    addr = sel.Subnetmask.Split('.');
                    textBox_mask1.Text = addr[0];
                    textBox_mask2.Text = addr[1];
                    textBox_mask3.Text = addr[2];
                    textBox_mask4.Text = addr[3];

                    addr = sel.Defaultgateway.Split('.');
                    textBox_gateway1.Text = addr[0];
                    textBox_gateway2.Text = addr[1];
                    textBox_gateway3.Text = addr[2];
                    textBox_gateway4.Text = addr[3];

                    // prtInfo takes the row's address, MAC and model plus the captured packet
                    // data. Button_send_Click later overwrites its address, mask and gateway with
                    // the typed values.
                    prtInfo.IPaddress = listView_search.FocusedItem.SubItems[0].Text;
                    prtInfo.Macaddress = listView_search.FocusedItem.SubItems[1].Text;
                    prtInfo.Modelname = listView_search.FocusedItem.SubItems[2].Text;
                    prtInfo.DHCPinfo = sel.DHCPinfo;
                    prtInfo.RequestInfo = sel.RequestInfo;
                    prtInfo.ReadyToSend = sel.ReadyToSend;

                    Panel_ipsetting.Enabled = true;
                    button_send.Enabled = true;
                }
                else
                {
                    //★警告メッセージ
                    WarningMessage(ErrMessage[25], this.Text, Culture);

                    // A device whose Request names another server cannot be configured here, so
                    // editing and sending are switched off again.
                    Panel_ipsetting.Enabled = false;
                    button_send.Enabled = false;
                }
            }
        }

        #endregion

        #region ★▼イベント：送信

        /// <summary>
        /// ★送信ボタンクリック時の処理
        /// </summary>
        private void Button_send_Click(object sender, EventArgs e)
        {

            //mask入力値チェック
            if (textBox_lanaddress[4].Text.CompareTo("") == 0 && textBox_lanaddress[5].Text.CompareTo("") == 0 &&
                textBox_lanaddress[6].Text.CompareTo("") == 0 && textBox_lanaddress[7].Text.CompareTo("") == 0) {
                // With all four mask boxes empty, the user may accept 255.255.255.0. Answering No
                // leaves them empty, and the empty-box check below then stops with a warning.
                if (this.InformationMessage_YN(InfoMessage[0], this.Text, Culture) == DialogResult.Yes) {
                    textBox_lanaddress[4].Text = "255";
                    textBox_lanaddress[5].Text = "255";
                    textBox_lanaddress[6].Text = "255";
                    textBox_lanaddress[7].Text = "0";
                }
            }

            //gateway入力値チェック
            if (textBox_lanaddress[8].Text.CompareTo("") == 0 && textBox_lanaddress[9].Text.CompareTo("") == 0 &&
                textBox_lanaddress[10].Text.CompareTo("") == 0 && textBox_lanaddress[11].Text.CompareTo("") == 0) {
                if (this.InformationMessage_YN(InfoMessage[1], this.Text, Culture) == DialogResult.Yes) {
                    textBox_lanaddress[8].Text = "0";
                    textBox_lanaddress[9].Text = "0";
                    textBox_lanaddress[10].Text = "0";
                    textBox_lanaddress[11].Text = "0";
                }
            }

            // 入力チェック
            for (int i = 0; i < textBox_lanaddress.Length; i++) {

                //nullチェック
                if (textBox_lanaddress[i].Text.CompareTo("") == 0) {
                    //★警告メッセージ
                    WarningMessage(ErrMessage[3], this.Text, Culture);
                    // The first empty box gets focus, and nothing is sent.
                    textBox_lanaddress[i].Focus();
                    return;
                }

                //IPaddress 入力値チェック
                if(i == 0) {
                    // The first IP octet must be 1-223; every other box, mask and gateway
                    // included, must be 0-255. TryParse also rejects text that is not a number.
                    if(!int.TryParse(textBox_lanaddress[i].Text, out int octet) || octet < 1 || octet > 223) {
                        WarningMessage(ErrMessage[11], this.Text, Culture);
                        textBox_lanaddress[i].Focus();
                        textBox_lanaddress[i].SelectAll();
                        return;
                    }
                }
                else {
                    if(!int.TryParse(textBox_lanaddress[i].Text, out int octet) || octet < 0 || octet > 255) {
                        WarningMessage(ErrMessage[12], this.Text, Culture);
                        textBox_lanaddress[i].Focus();
                        textBox_lanaddress[i].SelectAll();
                        return;
                    }
                }

            }

            //入力されている数値の先頭文字'0'は省略する
            for (int i = 0; i < textBox_lanaddress.Length; i++) {
                // Drops up to two leading zeros so later string comparisons see plain numbers:
                // "007" becomes "07" and then "7", "000" becomes "0", and "010" becomes "10".
                // SubnetmaskCheck compares texts such as "255", so this step must come first.
                if (textBox_lanaddress[i].Text.Length == 3 && textBox_lanaddress[i].Text.StartsWith("0")) {
                    textBox_lanaddress[i].Text = textBox_lanaddress[i].Text.Remove(0, 1);
                }

                if (textBox_lanaddress[i].Text.Length == 2 && textBox_lanaddress[i].Text.StartsWith("0")) {
                    textBox_lanaddress[i].Text = textBox_lanaddress[i].Text.Remove(0, 1);
                }
            }

            //detailed setting input check
            if (!SubnetmaskCheck()) {
                // The mask is checked before the address and the gateway because both of those
                // checks use it to split network and host bits.
                return;
            }

            //中のipaddress
            if (!IpaddressCheck()) {
                return;
            }

            //gateway
            if (!GatewayCheck()) {
                return;
            }

            //送信すIPアドレス、ネットマスク、ゲートウェイを更新
            prtInfo.IPaddress = textBox_lanaddress[0].Text + "." + textBox_lanaddress[1].Text + "." + textBox_lanaddress[2].Text + "." + textBox_lanaddress[3].Text;
            prtInfo.Subnetmask = textBox_lanaddress[4].Text + "." + textBox_lanaddress[5].Text + "." + textBox_lanaddress[6].Text + "." + textBox_lanaddress[7].Text;
            prtInfo.Defaultgateway = textBox_lanaddress[8].Text + "." + textBox_lanaddress[9].Text + "." + textBox_lanaddress[10].Text + "." + textBox_lanaddress[11].Text;

            //直前に変更確認
            string msg = InfoMessage[3];
            // InfoMessage[3] is a template whose %MAC%, %MODEL%, %IP%, %SUB% and %GATE% markers
            // are replaced with the values about to be sent.
            msg = msg.Replace("%MAC%", prtInfo.Macaddress);
            msg = msg.Replace("%MODEL%", prtInfo.Modelname);
            msg = msg.Replace("%IP%", prtInfo.IPaddress);
            msg = msg.Replace("%SUB%", prtInfo.Subnetmask);
            msg = msg.Replace("%GATE%", prtInfo.Defaultgateway);
            if (InformationMessage_YN(msg, this.Text, Culture) == DialogResult.Yes)
            {
                //★SendSettingFormの表示
                DispSendSetting = new SendSetting();
                // Centered over the main form the same way as the search dialog.
                DispSendSetting.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                DispSendSetting.Left = this.Left + (this.Width - DispSendSetting.Width) / 2;
                DispSendSetting.Top = this.Top + (this.Height - DispSendSetting.Height) / 2;
                DispSendSetting.Show(this);

                //送信情報設定中は、アプリケーション操作できない。
                this.Enabled = false;

                //★送信非同期処理を開始
                backgroundWorker_sendsetting.RunWorkerAsync();
            }
        }

        #endregion

        #region ★▼バックグラウンド処理（送信）

        //★送信データ作成・送信処理
        private void BackgroundWorker_sendsetting_DoWork(object sender, DoWorkEventArgs e)
        {

            if (bllog)
            {
                OutputDebugLog("Ack data is create");
            }
            // Builds a reply header. xid and flags come from the device's stored Request so it
            // accepts the Ack, ciaddr is zeroed, and yiaddr carries the new address.
            DHCPstruct dhcs = new DHCPstruct();
            dhcs.D_op = 2;
            dhcs.D_htype = 1;
            dhcs.D_hlen = 6;
            dhcs.D_hops = 0;
            dhcs.D_xid = prtInfo.DHCPinfo.D_xid;
            dhcs.D_secs = new byte[2];
            dhcs.D_flags = prtInfo.DHCPinfo.D_flags;
            dhcs.D_ciaddr = new byte[4];
            byte[] yi = this.StringToByteConverterIPaddress(prtInfo.IPaddress);
            dhcs.D_yiaddr = yi;
            dhcs.D_siaddr = prtInfo.DHCPinfo.D_siaddr;
            dhcs.D_giaddr = prtInfo.DHCPinfo.D_giaddr;

            //稼働中のIPアドレス取得
            IPAddress[] IPAddresss = this.getIPAddress();

            // Rebuilds the server identifier from the stored Request and looks for the matching
            // local address. If none matches, ip and sendIndex stay at the first local address.
            string ips = prtInfo.RequestInfo.Re_serverip[2].ToString() + "." +
                            prtInfo.RequestInfo.Re_serverip[3].ToString() + "." +
                            prtInfo.RequestInfo.Re_serverip[4].ToString() + "." +
                            prtInfo.RequestInfo.Re_serverip[5].ToString();
            string ip = IPAddresss[0].ToString();
            int a = 0;
            int sendIndex = 0;
            for (a = 0; a < IPAddresss.Length; a++) {
                if (ips == IPAddresss[a].ToString()) {
                    ip = IPAddresss[a].ToString();
                    sendIndex = a;
                    break;
                }
            }

            if (bllog)
            {
                OutputDebugLog("  Server IPaddress : " + ip);
            }
            byte[] ips2 = this.StringToByteConverterIPaddress(ip);

            // chaddr is assigned by reference, so the writes below also change the array inside
            // prtInfo.DHCPinfo. Bytes 0-5 keep the MAC, 6-9 get the new IP, 10-13 the server
            // address, and 14-15 are set to 0xFF.
            dhcs.D_chaddr = prtInfo.DHCPinfo.D_chaddr;
            dhcs.D_chaddr[6] = yi[0];
            dhcs.D_chaddr[7] = yi[1];
            dhcs.D_chaddr[8] = yi[2];
            dhcs.D_chaddr[9] = yi[3];
            dhcs.D_chaddr[10] = ips2[0];
            dhcs.D_chaddr[11] = ips2[1];
            dhcs.D_chaddr[12] = ips2[2];
            dhcs.D_chaddr[13] = ips2[3];
            dhcs.D_chaddr[14] = 0xFF;
            dhcs.D_chaddr[15] = 0xFF;

            dhcs.D_sname = prtInfo.DHCPinfo.D_sname;
            dhcs.D_file = prtInfo.DHCPinfo.D_file;

            // Ack options: message type 53 with value 5 (Ack), the same constant times as the
            // Offer, option 54 with the chosen local address, option 1 with the new mask and
            // option 3 with the new gateway.
            op_ackStruct = new DHCPop_Ack_struct();
            op_ackStruct.Ac_tag = prtInfo.RequestInfo.Re_tag;
            op_ackStruct.Ac_dhcpmsg = new byte[] { 53, 1, 5 };
            op_ackStruct.Ac_release50 = new byte[] { 58, 4, 31, 255, 255, 254 };
            op_ackStruct.Ac_release87 = new byte[] { 59, 4, 31, 255, 255, 255 };
            op_ackStruct.Ac_release = new byte[] { 51, 4, 255, 255, 255, 255 };
            op_ackStruct.Ac_serverip = new byte[] { 54, 4, ips2[0], ips2[1], ips2[2], ips2[3] };                 //54 4 192.168.11.200
            byte[] nets = StringToByteConverterIPaddress(prtInfo.Subnetmask);
            op_ackStruct.Ac_netmask = new byte[] { 1, 4, nets[0], nets[1], nets[2], nets[3] };                   //1 4 255.255.255.0
            byte[] gate = StringToByteConverterIPaddress(prtInfo.Defaultgateway);
            op_ackStruct.Ac_gateway = new byte[] { 3, 4, gate[0], gate[1], gate[2], gate[3] };                   //3 4 192.168.11.200
            // Vendor option 43 of 58 bytes. Bytes 2-57 are copied from the device's Request except
            // 44-47, which get the new mask, and 50-53, which get the new gateway. The case bodies
            // advance i themselves: case 44 fills 44-47 and leaves i at 47, and the loop increment
            // moves on to 48.
            byte[] vendor = new byte[58];
            vendor[0] = 0x2b;
            vendor[1] = 0x38;
            for (int i = 2; i < vendor.Length; i++) {
                switch (i) {
                    case 44:
                        vendor[i++] = nets[0];
                        vendor[i++] = nets[1];
                        vendor[i++] = nets[2];
                        vendor[i] = nets[3];
                        break;
                    case 50:
                        vendor[i++] = gate[0];
                        vendor[i++] = gate[1];
                        vendor[i++] = gate[2];
                        vendor[i] = gate[3];
                        break;
                    default:
                        vendor[i] = prtInfo.RequestInfo.Re_vendor[i];
                        break;
                }
            }
            op_ackStruct.Ac_vendor = vendor;
            op_ackStruct.Ac_endcode = 255;

            if (bllog)
            {
                OutputDebugLog("Ack data : IPaddress : " + prtInfo.IPaddress);
                OutputDebugLog("         : Subnetmask : " + prtInfo.Subnetmask);
                OutputDebugLog("         : DefaultGateway : " + prtInfo.Defaultgateway);
                OutputDebugLog("         : ModelName : " + prtInfo.Modelname);
            }

            //送信先（ブロードキャスト）
            string ipdata = "255.255.255.255";

            //Option情報をDHCP構造体へ格納
            dhcs.D_options = BuildDataStructure_Ack(op_ackStruct);

            //送信データ作成
            byte[] sendBytes = BuildDataStructure(dhcs);
            //応答未確認（送信前に設定し、すぐ届く応答も受け取る）
            insend = 0;
            blsend = true;
            // Sent from the local address chosen above. A non-zero result is a send() error code
            // that becomes the final result and skips the wait.
            int result = send(sendBytes, IPAddresss[sendIndex], ipdata);
            if (bllog)
            {
                OutputDebugLog("Ack data is send : result = " + result.ToString());
            }
            if (result != 0)
            {
                insend = result;
                blsend = false;
            }

            //応答確認
            if (insend == 0)
            {
                // Polls blsend, which the receive loop clears when the device answers. The wait
                // lasts at most SettingValue[2] sleeps of SettingValue[3] milliseconds; 10 and 500
                // give about five seconds before insend becomes -1.
                int waitCount = 0;
                while (true)
                {
                    if (blsend == false)
                    {
                        if (bllog)
                        {
                            OutputDebugLog("Send Ack data : Success");
                        }
                        return;
                    }

                    //待機回数の上限に達した場合
                    if (waitCount == int.Parse(SettingValue[2]))
                    {
                        insend = -1;
                        blsend = false;
                        if (bllog)
                        {
                            OutputDebugLog("Send Ack data : Request is Timeout");
                        }
                        return;
                    }

                    System.Threading.Thread.Sleep(int.Parse(SettingValue[3]));
                    waitCount++;
                }
            }
            
        }

        //★BackgroundWorkerが終了、中断した時に発生するイベント
        private void BackgroundWorker_sendsetting_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Stops the dialog's timer before closing the dialog, then re-enables the main form
            // and brings it to the front. The port tool button's visibility, set at load, then
            // decides which result messages appear.
            DispSendSetting.timer1.Stop();
            DispSendSetting.Close();
            this.Enabled = true;

            // 最前面表示
            TopMost = true;
            TopMost = false;

            //ポート作成あり
            if (button_porttool.Visible == true)
            {
                // 送信成功時
                if (insend == 0)
                {
                    //情報選択ダイアログを表示する
                    if (InformationMessage_YN(InfoMessage[4], this.Text, Culture) == DialogResult.Yes)
                    {
                        //ポート作成ツールの呼び出し
                        string fn = exe_path + MainUI[11];
                        string ar = "\"" + prtInfo.IPaddress + "\" " + prtInfo.Macaddress;
                        if (File.Exists(fn))
                        {
                            ProcessStartInfo CmdPSI = new ProcessStartInfo(fn, ar);
                            Process.Start(CmdPSI);
                        }
                        else
                        {
                            WarningMessage(ErrMessage[22], this.Text, Culture);
                        }
                    }
                }
                else
                {
                    //送信失敗 -10
                    if (insend == -10)
                    {
                        // -10 means the device answered but reported a failure; a timeout (-1) and
                        // send() error codes get the general failure message.
                        WarningMessage(ErrMessage[26], this.Text, Culture);
                    }
                    //送信失敗
                    else
                    {
                        WarningMessage(ErrMessage[23], this.Text, Culture);
                    }
                }
            }
            //ポート作成なし
            else
            {
                // Without the port tool, a device-reported failure (-10) gets the same message as
                // any other failure.
                if (insend == 0)
                {
                    InformationMessage_OK(InfoMessage[5], this.Text, Culture);
                }
                else
                {
                    WarningMessage(ErrMessage[23], this.Text, Culture);
                }
            }
        }

        #endregion

        #region ★▼イベント：他アプリケーション連携

        /// <summary>
        /// ★ポート作成ツールの起動
        /// </summary>
        private void Button_porttool_Click(object sender, EventArgs e)
        {
            //ポート作成ツールの呼び出し
            string fn = exe_path + MainUI[11];
            // Starts the tool with no arguments, unlike the launch after a successful send.
            if (File.Exists(fn) == true)
            {
                Process.Start(fn);
            }
            else
            {
                WarningMessage(ErrMessage[22], this.Text, Culture);
            }
        }

        #endregion

        #region ★▼フォームイベント

        //★本アプリケーション終了時操作
        private void Application_ApplicationExit(object sender, EventArgs e) 
        {
            //Applicationイベントハンドラーの削除
            Application.ApplicationExit -= new EventHandler(Application_ApplicationExit);

            //thread削除通知
            backgroundWorker_printersearch.CancelAsync();

            //DHCPサーバーポート解放
            if (udpForClient != null)
            {
                // Closing the socket makes a blocked Receive in the search worker throw, so the
                // loop reaches its cancellation check, which succeeds because CancelAsync was
                // already called. The handlers below can be removed with new delegate instances
                // because delegates compare equal by target and method.
                udpForClient.Close();
                if (bllog)
                {
                    OutputDebugLog("PrinterSearch:End(ApplicationExit)");
                }
            }

            //textboxイベントハンドラーの削除
            for (int i = 0; i < textBox_lanaddress.Length; i++) {
                //数値入力時
                textBox_lanaddress[i].KeyPress -= new KeyPressEventHandler(TextBox_lanaddress_KeyPress);

                //フォーカスが合った時、string選択
                textBox_lanaddress[i].Enter -= new System.EventHandler(TextBox_lanaddress_Enter);

                //マウスがクリックされた時
                textBox_lanaddress[i].MouseDown -= new MouseEventHandler(TextBox_lanaddress_MouseDown);

                //マウスがコントロールから出た時
                textBox_lanaddress[i].MouseLeave -= new EventHandler(TextBox_lanaddress_MouseLeave);
            }

            //リストビューの列ソート処理削除
            listView_search.ColumnClick -= new ColumnClickEventHandler(this.ListView_search_ColumnClick);
        }

        /// <summary>
        /// ★数値入力時の操作
        /// </summary>
        private void TextBox_lanaddress_KeyPress(object sender, KeyPressEventArgs e)
        {

            //数字、バックスペースキー（0-9, BackSpace）監視、それ以外の文字を不許可
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == (char)Keys.Back)
            {

                //3文字入力されたらFocusを次のtextboxへ
                if ((e.KeyChar >= '0' && e.KeyChar <= '9') && this.ActiveControl.Text.Length == 2 && ((TextBox)this.ActiveControl).SelectionLength == 0)
                {
                    // Moves on when a digit is typed into a box already holding two characters
                    // with nothing selected. The arguments move forward in tab order among
                    // tab-stop controls, nested ones included, wrapping at the end.
                    this.SelectNextControl(this.ActiveControl, true, true, true, true);
                }
            } else {

                // Every other key is suppressed. A period also moves to the next box when the
                // current one is not empty and nothing is selected, so typing "192." jumps on
                // without inserting the dot.
                e.Handled = true;

                //ピリオド(.)キーを押したらFocusを次のtextboxへ
                if (e.KeyChar == '.' && this.ActiveControl.Text.Length != 0 && ((TextBox)this.ActiveControl).SelectionLength == 0)
                {
                    this.SelectNextControl(this.ActiveControl, true, true, true, true);
                }
            }
        }

        /// <summary>
        /// ★フォーカス取得時
        /// </summary>
        private void TextBox_lanaddress_Enter(object sender, EventArgs e)
        {
            //TextBoxすべて選択
            ((TextBox)this.ActiveControl).SelectAll();
        }

        /// <summary>
        /// ★マウスでクリック時
        /// </summary>
        private void TextBox_lanaddress_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the first click after the cursor enters a box selects all its text; later
            // clicks while the cursor stays inside are left to the TextBox default until
            // MouseLeave clears the name.
            if (this.TextFocusName.CompareTo(((TextBox)sender).Name) != 0)
            {
                //TextBoxすべて選択
                ((TextBox)sender).SelectAll();

                this.TextFocusName = ((TextBox)sender).Name;
            }
        }

        /// <summary>
        /// ★マウスカーソルがコントロールから出た時
        /// </summary>
        private void TextBox_lanaddress_MouseLeave(object sender, EventArgs e)
        {
            this.TextFocusName = "";
        }

        /// <summary>
        /// ★プリンター覧のソート
        /// </summary>
        private void ListView_search_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            //現在クリックされている列番号を記憶する
            listViewItemSorter.Column = e.Column;
            //並び替えを実行する
            listView_search.Sort();
        }

        #endregion

        #region ★共通メソッド

        /// <summary>
        /// ★アプリケーションの警告用のメッセージボックスを呼び出す。
        /// </summary>
        /// <param name="Msg">内容</param>
        /// <param name="TitleName">タイトル</param>
        /// <param name="CultureName">CultureName</param>
        public void WarningMessage(string Msg, string TitleName, string CultureName)
        {
            // Only the exact culture name "ar" gets right-to-left reading; regional names such as
            // "ar-SA" do not.
            if (CultureName == "ar") {

                MessageBox.Show(Msg, TitleName
                 , MessageBoxButtons.OK
                 , MessageBoxIcon.Exclamation
                 , MessageBoxDefaultButton.Button1
                 , MessageBoxOptions.RtlReading);

            } else {

                //引数に文字列設定し呼び出し
                MessageBox.Show(Msg, TitleName
                 , MessageBoxButtons.OK
                 , MessageBoxIcon.Exclamation
                 , MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// ★アプリケーションの情報メッセージボックス（選択方式）を呼び出す
        /// </summary>
        /// <param name="Msg">内容</param>
        /// <param name="TitleName">タイトル</param>
        /// <param name="CultureName">CultureName</param>
        /// <returns>選択結果</returns>
        public DialogResult InformationMessage_YN(string Msg, string TitleName, string CultureName)
        {
            // Returns Yes or No, with Yes as the default button; callers act only on Yes.
            DialogResult dialogResult;
            if (CultureName == "ar") {

                dialogResult = MessageBox.Show(Msg, TitleName
                 , MessageBoxButtons.YesNo
                 , MessageBoxIcon.Asterisk
                 , MessageBoxDefaultButton.Button1
                 , MessageBoxOptions.RtlReading);
            } else {

                dialogResult = MessageBox.Show(Msg, TitleName
                 , MessageBoxButtons.YesNo
                 , MessageBoxIcon.Asterisk
                 , MessageBoxDefaultButton.Button1);
            }

            return dialogResult;
        }

        /// <summary>
        /// ★アプリケーションの情報メッセージボックスを呼び出す。
        /// </summary>
        /// <param name="Msg">内容</param>
        /// <param name="TitleName">タイトル</param>
        /// <param name="CultureName">CultureName</param>
        public void InformationMessage_OK(string Msg, string TitleName, string CultureName)
        {
            if (CultureName == "ar") {

                MessageBox.Show(Msg, TitleName
                 , MessageBoxButtons.OK
                 , MessageBoxIcon.Asterisk
                 , MessageBoxDefaultButton.Button1
                 , MessageBoxOptions.RtlReading);

            } else {

                //引数に文字列設定し呼び出し
                MessageBox.Show(Msg, TitleName
                    , MessageBoxButtons.OK
                    , MessageBoxIcon.Asterisk
                    , MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// ★Firewallの例外登録
        /// </summary>
        public bool openFirewall()
        {
            // Registers this executable as an authorized application in the domain, current and
            // standard profiles through the Windows Firewall COM API, one attempt per profile.
            NetFwTypeLib.NET_FW_PROFILE_TYPE_[] profiles = { NetFwTypeLib.NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_DOMAIN, NetFwTypeLib.NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_CURRENT, NetFwTypeLib.NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_STANDARD };
            // Counts failed profiles. Each profile adds at most one: a failed CreateInstance
            // leaves auth null and skips the second block, and the inner catch handles a failing
            // Add.
            int cnt = 0;

            for (int i = 0; i < profiles.Length; i++)
            {

                NetFwTypeLib.INetFwAuthorizedApplication auth = null;

                try
                {
                    auth = Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwAuthorizedApplication")) as NetFwTypeLib.INetFwAuthorizedApplication;
                }
                catch (System.Exception ex)
                {
                    cnt++;
                    if (bllog)
                    {
                        OutputDebugLog("                 : Failure(Activator.CreateInstance) : " + i.ToString() + " : " + ex.Message);
                    }
                }

                try
                {

                    if (auth != null)
                    {
                        auth.Scope = NET_FW_SCOPE_.NET_FW_SCOPE_ALL;
                        auth.Enabled = true;
                        // The rule name is the window title, which Main_Load sets from
                        // DipTitleUI[0] before calling this method; the executable path identifies
                        // the program.
                        auth.Name = this.Text;
                        auth.IpVersion = NET_FW_IP_VERSION_.NET_FW_IP_VERSION_ANY;
                        auth.ProcessImageFileName = Application.ExecutablePath;

                        // An exception from this CreateInstance falls to the outer catch; a null
                        // manager or a failing Add is handled by the inner catch.
                        NetFwTypeLib.INetFwMgr manager = Activator.CreateInstance(Type.GetTypeFromProgID("HnetCfg.FwMgr")) as NetFwTypeLib.INetFwMgr;

                        try
                        {
                            manager.LocalPolicy.GetProfileByType(profiles[i]).AuthorizedApplications.Add(auth);
                            if (bllog)
                            {
                                OutputDebugLog("                 : Success : " + i.ToString());
                            }
                        }
                        catch (System.Exception ex)
                        {
                            cnt++;
                            if (bllog)
                            {
                                OutputDebugLog("                 : Failure(LocalPoliy.Add) : " + i.ToString() + " : " + ex.Message);
                            }
                        }

                    }
                }
                catch (System.Exception ex)
                {
                    cnt++;
                    if (bllog)
                    {
                        OutputDebugLog("                 : Failure(Activator.CreateInstance) : " + i.ToString() + " : " + ex.Message);
                    }
                }
            }

            //proflie3件とも失敗時
            if (cnt == profiles.Length)
            {
                // False only when all three profiles failed; a single success is enough for true.
                return false;
            }

            return true;
        }

        /// <summary>
        /// ★Firewallの状態確認
        /// </summary>
        /// <returns>true:登録状態、false:未登録状態</returns>
        public bool IsWindowsFirewall()
        {
            // Scans the firewall rule values under ControlSet001 in the local machine hive and
            // reports true if any value's text contains the full executable path.
            string regPath = @"SYSTEM\ControlSet001\services\SharedAccess\Parameters\FirewallPolicy\FirewallRules";
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(regPath, false);
            string[] valueNames = regKey.GetValueNames();

            foreach (string valName in valueNames)
            {
                // Each value is cast to string, so every value under the key is expected to be
                // text.
                if (((string)regKey.GetValue(valName)).Contains(Application.ExecutablePath))
                {
                    regKey.Close();
                    return true;
                }
            }

            regKey.Close();
            return false;
        }

        /// <summary>
        /// ★変更する静的IP設定のipアドレスが、使用ipアドレスにあるかをチェック
        /// </summary>
        /// <remarks>
        /// 正しいと思われる静的IPアドレス設定の簡易判定
        /// 入力をsubmask、入力したipをaddr、ipが存在するかを確認したノードをipとすると、
        /// 「addr ≦ ip ≦ addr - submask - 1」でチェック
        /// </remarks>
        private bool IpaddressCheck()
        {

            ulong sum = 0;
            ulong sum2 = 0;

            for (int i = 0; i < 4; i++)
            {
                string us_mask = textBox_lanaddress[i + 4].Text;            //0-3
                string us_ipaddress = textBox_lanaddress[i].Text;           //0-3

                ulong sub = ulong.Parse(us_mask);
                ulong addr = ulong.Parse(us_ipaddress);

                // ~sub also sets every bit above the low byte, but the octets were checked to be
                // at most 255, so only the low eight bits count.
                sum2 += (~sub) & addr;
                sum += (~sub) & 0xff;
            }

            //網羅可能チェック
            if (sum2 < 1 || sum2 > (sum - 1) )
            {
                // IPaddress範囲外
                //★警告メッセージ
                WarningMessage(ErrMessage[21], this.Text, Culture);
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// ★変更する静的IP設定のサブネットマスクが有効な値かをチェック
        /// </summary>
        /// <remarks>
        /// 先頭から255が続き、その後に有効なマスク値が1つ、残りは0であることを確認する
        /// </remarks>
        private bool SubnetmaskCheck() {

            // Accepted boundary octets. "255" is handled before this list is searched, and "254"
            // in the last octet is rejected separately.
            string[] us_mask = new string[9];
            us_mask[0] = "254";
            us_mask[1] = "252";
            us_mask[2] = "248";
            us_mask[3] = "240";
            us_mask[4] = "224";
            us_mask[5] = "224";
            us_mask[6] = "192";
            us_mask[7] = "128";
            us_mask[8] = "0";

            // flag 0 means only 255s so far, 1 means the boundary octet has been passed so the
            // rest must be "0", and 99 means invalid.
            int flag = 0;
            for (int i = 4; i < 8; i++) {

                if (textBox_lanaddress[i].Text.CompareTo("255") == 0 && i != 7 && flag == 0) {       //xxx.xxx.255.xxx
                    //OK
                    flag = 0;
                } else if (i == 4 && textBox_lanaddress[i].Text.CompareTo("0") == 0) {               //0.xxx.xxx.xxx                  
                    //NG別の(例外2)
                    flag = 99;
                } else if (flag == 0) {

                    // Each miss sets flag to 99 and a hit sets 1 before breaking, so a value
                    // absent from the list leaves 99.
                    for (int j = 0; j < us_mask.Length; j++) {
                        if (textBox_lanaddress[i].Text.CompareTo(us_mask[j]) == 0) {
                            flag = 1;
                            if (i == 7 && j == 0) {                                                     //xxx.xxx.xxx.254
                                //NG別の(例外1)
                                flag = 99;
                            }
                            break;
                        }
                        flag = 99;
                    }
                } else if (textBox_lanaddress[i].Text.CompareTo("0") == 0) {

                    flag = 1;
                } else {
                    flag = 99;
                }

                // The offending mask box receives focus with its text selected.
                if (flag == 99) {

                    //★警告メッセージ
                    WarningMessage(ErrMessage[18], this.Text, Culture);
                    textBox_lanaddress[i].Focus();
                    textBox_lanaddress[i].SelectAll();

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// ★入力されたゲートウェイ上の正しいものかをチェック
        /// </summary>
        /// <remarks>
        /// 変更するIP設定のゲートウェイチェック
        /// ゲートウェイと入力された値からサブネットを算出し整合性
        /// </remarks>
        private bool GatewayCheck()
        {
            if ((textBox_lanaddress[8].Text + "." + textBox_lanaddress[9].Text + "." + textBox_lanaddress[10].Text + "." + textBox_lanaddress[11].Text).CompareTo("0.0.0.0") == 0) {
                return true;
            }

            //例　サブネットマスク	255.255.255.0
            //　　IPアドレス	    192.168.10.100
            //　　デフォルトゲートウェイ192.168.10.1
            //　　ネットワークアドレス/サブネットアドレス　192.168.10.0
            //　　ブロードキャストアドレス	192.168.10.255
            //　　利用可能範囲	192.168.10.1 ～ 192.168.10.254
            for (int i = 0; i < 4; i++)
            {
                int us_ipaddress = int.Parse(textBox_lanaddress[i].Text);           //0-3
                int us_mask = int.Parse(textBox_lanaddress[i + 4].Text);            //0-3
                int us_gateway = int.Parse(textBox_lanaddress[i + 8].Text);         //0-3

                int sub = (us_ipaddress & us_mask);
                int sub2 = (us_mask & us_gateway);
                if(sub != sub2) {

                    // IPaddress範囲外
                    //★警告メッセージ
                    WarningMessage(ErrMessage[19], this.Text, Culture);
                    textBox_lanaddress[i + 8].Focus();
                    textBox_lanaddress[i + 8].SelectAll();

                    return false;
                }
            }


            ulong sum = 0;
            ulong sum2 = 0;

            for (int i = 0; i < 4; i++)
            {
                string us_mask = textBox_lanaddress[i + 4].Text;            //0-3
                string us_gateway = textBox_lanaddress[i + 8].Text;         //0-3

                ulong sub = ulong.Parse(us_mask);
                ulong gat = ulong.Parse(us_gateway);

                sum2 += (~sub) & gat;
                sum += (~sub) & 0xff;

            }

            //網羅可能チェック
            if (sum2 < 1 || sum2 > (sum - 1) )
            {
                // IPaddress範囲外
                //★警告メッセージ
                WarningMessage(ErrMessage[19], this.Text, Culture);
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// ★稼働中のIPアドレスの取得
        /// </summary>
        private IPAddress[] getIPAddress()
        {
            // Collects the IPv4 unicast addresses of interfaces that are up and are neither
            // loopback nor tunnel. The order follows GetAllNetworkInterfaces, and callers use
            // index 0 as the default server address.
            ArrayList alTemp = new ArrayList();
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {

                if ((ni.OperationalStatus == OperationalStatus.Up) && (ni.NetworkInterfaceType != NetworkInterfaceType.Loopback) && (ni.NetworkInterfaceType != NetworkInterfaceType.Tunnel) && (ni.GetIPProperties().GetIPv4Properties() != null))
                {

                    if (bllog)
                    {
                        OutputDebugLog("  ネットワークカード : 接続名 : " + ni.Name);
                        OutputDebugLog("                     : MAC : " + ni.GetPhysicalAddress().ToString());
                    }

                    // The interface's IPv4 index is compared with the loopback index as a further
                    // loopback filter.
                    int j = ni.GetIPProperties().GetIPv4Properties().Index;

                    if (NetworkInterface.LoopbackInterfaceIndex != j)
                    {
                        foreach (UnicastIPAddressInformation ip in ni.GetIPProperties().UnicastAddresses)
                        {
                            if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                if(bllog)
                                {
                                    OutputDebugLog("                     : IP : " + ip.Address?.ToString());
                                }
                                alTemp.Add(ip.Address);
                            }
                        }
                    }
                }
            }

            // Gives an empty array when no interface qualifies.
            return (IPAddress[])alTemp.ToArray(typeof(IPAddress));
        }

        #endregion

        #region ★▼通信機能・プロトコル

        //8bitのByt変換を行い、byteで取得（引数：IPaddress）
        private byte[] StringToByteConverterIPaddress(string stipadd)
        {

            // Expects at least four dot-separated decimal parts; int.Parse throws on anything
            // else.
            char[] c = { '.' };
            string[] ipdata = stipadd.Split(c);

            int[] di = new int[4];
            di[0] = int.Parse(ipdata[0]);
            di[1] = int.Parse(ipdata[1]);
            di[2] = int.Parse(ipdata[2]);
            di[3] = int.Parse(ipdata[3]);

            // Byte 0 of BitConverter.GetBytes is the low-order byte on little-endian hardware, so
            // 200 gives 0xC8, and a value over 255 keeps only its low byte: 300 gives 44.
            byte[] f1 = BitConverter.GetBytes(di[0]);
            byte[] f2 = BitConverter.GetBytes(di[1]);
            byte[] f3 = BitConverter.GetBytes(di[2]);
            byte[] f4 = BitConverter.GetBytes(di[3]);

            return new byte[] { f1[0], f2[0], f3[0], f4[0] };
        }

        /// <summary>
        /// ★UDP送信実行
        /// </summary>
        public int send(byte[] sendBytes, IPAddress hostIPaddress, string remoteHost)
        {

            int retryCnt;
            int ret;
            // Result codes: 0 when every byte was sent, -1 for a partial send, -2000 for
            // ArgumentNullException, -2001 for InvalidOperationException and -2003 for any other
            // exception. -2004 remains when every attempt hit a SocketException or no attempt ran.
            int snd_ex = -2004;
            UdpClient udpForClientS = null;

            // Up to SettingValue[2] / 2 attempts with integer division: 10 gives 5 attempts, while
            // 1 gives none and the result -2004.
            for (retryCnt = 0; retryCnt < int.Parse(SettingValue[2]) / 2; retryCnt++)
            {
                //Send
                try
                {
                    //送信用発送ポート(送信元IPを指定しないと狙ったポートからの送信が不確実になるためIP指定）
                    udpForClientS = new UdpClient(new IPEndPoint(hostIPaddress, 0));
                    // Each attempt makes a new socket bound to the given local address and an
                    // ephemeral port; its send timeout is SettingValue[3] milliseconds.
                    udpForClientS.Client.SendTimeout = int.Parse(SettingValue[3]);        //データ送信(write)のタイムアウト値

                    if (bllog)
                    {
                        OutputDebugLog("  Data : PortNum = " + ((IPEndPoint)udpForClientS.Client.LocalEndPoint).Port.ToString());
                        OutputDebugLog("       : byte = " + sendBytes.Length.ToString());
                    }
                    // Sends to remoteHost on remotePort, the DHCP client port 68.
                    ret = udpForClientS.Send(sendBytes, sendBytes.Length, remoteHost, remotePort);
                    if (bllog)
                    {
                        OutputDebugLog("  Send : byte = " + ret.ToString());
                    }

                    if (ret == sendBytes.Length)
                    { 
                        snd_ex = 0;
                    } else { 
                        snd_ex = -1;
                    }

                    break;
                }
                catch (System.ArgumentNullException)
                {
                    //デフォルトエラー１
                    snd_ex = -2000;
                    break;
                }
                catch (InvalidOperationException)
                {
                    //デフォルトエラー２（NW異常）
                    snd_ex = -2001;
                    break;
                }
                catch(SocketException)
                {
                    //UDP詰まり
                    if (retryCnt + 1 >= int.Parse(SettingValue[2]) / 2)
                    {
                        // Only SocketException leads to a retry; if it happens on the last
                        // attempt, the loop ends with -2004.
                        break;
                    }
                    continue;
                }
                catch (System.Exception ex)
                {
                    if (bllog)
                    {
                        OutputDebugLog("Send : Exception : " + ex.Message);
                    }
                    //なんらかのエラー（NW異常）
                    snd_ex = -2003;
                    break;
                }
                finally
                {
                    //送信後も例外時もソケットを閉じる
                    if (udpForClientS != null)
                    {
                        // This runs on break and continue too, so each attempt's socket is closed
                        // before the next one is made.
                        udpForClientS.Close();
                    }
                }
            }

            return snd_ex;
        }

        /// <summary>
        ///★送信データの作成
        /// </summary>
        private byte[] BuildDataStructure(DHCPstruct dhcs)
        {
            // Joins the header fields in wire order with no padding, so every array must already
            // have its BOOTP length (xid 4, secs and flags 2, addresses 4, chaddr 16, sname 64,
            // file 128) for the options to begin at byte 236.
            byte[] retVal = null;

            try {
                retVal = new byte[0];
                AddOptionElement(new[] { dhcs.D_op }, ref retVal);
                AddOptionElement(new[] { dhcs.D_htype }, ref retVal);
                AddOptionElement(new[] { dhcs.D_hlen }, ref retVal);
                AddOptionElement(new[] { dhcs.D_hops }, ref retVal);
                AddOptionElement(dhcs.D_xid, ref retVal);
                AddOptionElement(dhcs.D_secs, ref retVal);
                AddOptionElement(dhcs.D_flags, ref retVal);
                AddOptionElement(dhcs.D_ciaddr, ref retVal);
                AddOptionElement(dhcs.D_yiaddr, ref retVal);
                AddOptionElement(dhcs.D_siaddr, ref retVal);
                AddOptionElement(dhcs.D_giaddr, ref retVal);
                AddOptionElement(dhcs.D_chaddr, ref retVal);
                AddOptionElement(dhcs.D_sname, ref retVal);
                AddOptionElement(dhcs.D_file, ref retVal);
                AddOptionElement(dhcs.D_options, ref retVal);

                // Clearing retVal in finally does not change this return, because the returned
                // reference is taken before finally runs.
                return retVal;
            } catch (System.Exception ex) {

                if (bllog)
                {
                    OutputDebugLog("   Change DHCP Format : NG : " + ex.Message);
                }

                return null;
            } finally {
                retVal = null;
            }
        }

        /// <summary>
        ///★送信データの作成(offer)
        /// </summary>
        private byte[] BuildDataStructure_Offer(DHCPop_Offer_struct offerStruct)
        {
            // Offer options are placed back to back: 4 + 3 + 6 + 6 + 6 + 6 + 6 + 58 + 1 = 96
            // bytes, the value of OFFER_OFFSET, when every part has its intended size.
            byte[] retVal = null;

            try {
                retVal = new byte[0];
                AddOptionElement(offerStruct.Of_tag, ref retVal);
                AddOptionElement(offerStruct.Of_dhcpmsg, ref retVal);
                AddOptionElement(offerStruct.Of_netmask, ref retVal);
                AddOptionElement(offerStruct.Of_release50, ref retVal);
                AddOptionElement(offerStruct.Of_release87, ref retVal);
                AddOptionElement(offerStruct.Of_release, ref retVal);
                AddOptionElement(offerStruct.Of_serverip, ref retVal);
                AddOptionElement(offerStruct.Of_vendor, ref retVal);
                AddOptionElement(new[] { offerStruct.Of_endcode }, ref retVal);

                return retVal;
            } catch (System.Exception ex) {

                if (bllog)
                {
                    OutputDebugLog("   Change Offer Format : NG : " + ex.Message);
                }

                return null;
            } finally {
                retVal = null;
            }
        }

        /// <summary>
        ///★送信データの作成(ack)
        /// </summary>
        private byte[] BuildDataStructure_Ack(DHCPop_Ack_struct ackStruct)
        {
            // Ack options are placed back to back: 4 + 3 + six parts of 6 + 58 + 1 = 102 bytes
            // when every part has its intended size.
            byte[] retVal = null;

            try {
                retVal = new byte[0];
                AddOptionElement(ackStruct.Ac_tag, ref retVal);
                AddOptionElement(ackStruct.Ac_dhcpmsg, ref retVal);
                AddOptionElement(ackStruct.Ac_release50, ref retVal);
                AddOptionElement(ackStruct.Ac_release87, ref retVal);
                AddOptionElement(ackStruct.Ac_release, ref retVal);
                AddOptionElement(ackStruct.Ac_serverip, ref retVal);
                AddOptionElement(ackStruct.Ac_netmask, ref retVal);
                AddOptionElement(ackStruct.Ac_gateway, ref retVal);
                AddOptionElement(ackStruct.Ac_vendor, ref retVal);
                AddOptionElement(new[] { ackStruct.Ac_endcode }, ref retVal);

                return retVal;
            } catch (System.Exception ex) {

                if (bllog)
                {
                    OutputDebugLog("   Change Ack Format : NG : " + ex.Message);
                }

                return null;
            } finally {
                retVal = null;
            }
        }

        /// <summary>
        /// ★ FromValueの値でTargetArrayの配列を作成
        /// </summary>
        private void AddOptionElement(byte[] FromValue, ref byte[] TargetArray)
        {
            // Grows TargetArray by the length of FromValue and copies FromValue onto the tail; a
            // 236-byte array plus a 4-byte field becomes 240 bytes with the field at 236-239. A
            // null FromValue throws on its Length, which is caught here and only written to the
            // console, leaving TargetArray unchanged.
            try
            {
                if (TargetArray != null)
                {
                    Array.Resize(ref TargetArray, TargetArray.Length + FromValue.Length);
                }
                else
                {
                    // Resizing a null array creates a new array of FromValue's length.
                    Array.Resize(ref TargetArray, FromValue.Length);
                }
                Array.Copy(FromValue, 0, TargetArray, TargetArray.Length - FromValue.Length, FromValue.Length);
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        #endregion

        //デバックログ（ファイル出力）
        private void OutputDebugLog(string outputdata)
        {

            // Timestamp with milliseconds; each "/" in the format becomes the current culture's
            // date separator.
            string tm = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss:fff");
            // Appends one line per call to debuglog.txt in the startup folder, creating the file
            // on first use; it is called from the UI thread and from both workers.
            File.AppendAllText(exe_path + "\\debuglog.txt", tm + ":" + outputdata + Environment.NewLine);

        }

    }
}
