using System;
using System.Windows.Forms;
using System.Net.Sockets;

namespace LANSettingTool
{
    partial class Main
    {

        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.label_search = new System.Windows.Forms.Label();
            this.listView_search = new System.Windows.Forms.ListView();
            this.cH_IPaddress = (new System.Windows.Forms.ColumnHeader());
            this.cH_Mac = (new System.Windows.Forms.ColumnHeader());
            this.cH_Model = (new System.Windows.Forms.ColumnHeader());
            this.button_search = new System.Windows.Forms.Button();
            this.label_setting = new System.Windows.Forms.Label();
            this.Panel_ipsetting = new System.Windows.Forms.Panel();
            this.textBox_gateway4 = new System.Windows.Forms.TextBox();
            this.textBox_gateway3 = new System.Windows.Forms.TextBox();
            this.textBox_gateway2 = new System.Windows.Forms.TextBox();
            this.textBox_gateway1 = new System.Windows.Forms.TextBox();
            this.textBox_mask4 = new System.Windows.Forms.TextBox();
            this.textBox_mask3 = new System.Windows.Forms.TextBox();
            this.textBox_mask2 = new System.Windows.Forms.TextBox();
            this.textBox_mask1 = new System.Windows.Forms.TextBox();
            this.textBox_ipaddress4 = new System.Windows.Forms.TextBox();
            this.textBox_ipaddress3 = new System.Windows.Forms.TextBox();
            this.textBox_ipaddress2 = new System.Windows.Forms.TextBox();
            this.textBox_ipaddress1 = new System.Windows.Forms.TextBox();
            this.label_gateway = new System.Windows.Forms.Label();
            this.label_mask = new System.Windows.Forms.Label();
            this.label_ip = new System.Windows.Forms.Label();
            this.label_dot1 = new System.Windows.Forms.Label();
            this.label_dot2 = new System.Windows.Forms.Label();
            this.label_dot3 = new System.Windows.Forms.Label();
            this.label_dot4 = new System.Windows.Forms.Label();
            this.label_dot5 = new System.Windows.Forms.Label();
            this.label_dot6 = new System.Windows.Forms.Label();
            this.label_dot7 = new System.Windows.Forms.Label();
            this.label_dot8 = new System.Windows.Forms.Label();
            this.label_dot9 = new System.Windows.Forms.Label();
            this.button_send = new System.Windows.Forms.Button();
            this.pictureBox_logo = new System.Windows.Forms.PictureBox();
            this.button_porttool = new System.Windows.Forms.Button();
            this.Line1 = new System.Windows.Forms.Label();
            this.Line2 = new System.Windows.Forms.Label();
            this.backgroundWorker_printersearch = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker_sendsetting = new System.ComponentModel.BackgroundWorker();
            this.linkLabel_notfound = new System.Windows.Forms.LinkLabel();
            this.pictureBox_progress1 = new System.Windows.Forms.PictureBox();
            this.pictureBox_link = new System.Windows.Forms.PictureBox();
            this.pictureBox_progress2 = new System.Windows.Forms.PictureBox();
            this.Panel_ipsetting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_logo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_progress1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_link)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_progress2)).BeginInit();
            this.SuspendLayout();
            // 
            // label_search
            // 
            this.label_search.AutoSize = true;
            this.label_search.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label_search.Location = new System.Drawing.Point(15, 20);
            this.label_search.Name = "label_search";
            this.label_search.Size = new System.Drawing.Size(263, 19);
            this.label_search.TabIndex = 0;
            this.label_search.Text = "設定を変更するプリンターを選択してください";
            // 
            // listView_search
            // 
            this.listView_search.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.cH_IPaddress,
            this.cH_Mac,
            this.cH_Model});
            this.listView_search.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.listView_search.FullRowSelect = true;
            this.listView_search.Location = new System.Drawing.Point(19, 88);
            this.listView_search.Name = "listView_search";
            this.listView_search.Size = new System.Drawing.Size(426, 145);
            this.listView_search.TabIndex = 1;
            this.listView_search.UseCompatibleStateImageBehavior = false;
            this.listView_search.View = System.Windows.Forms.View.Details;
            this.listView_search.HideSelection = false;
            this.listView_search.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.ListView_search_ItemSelectionChanged);
            // 
            // cH_IPaddress
            // 
            this.cH_IPaddress.Text = "IPアドレス";
            this.cH_IPaddress.Width = 131;
            // 
            // cH_Mac
            // 
            this.cH_Mac.Text = "Macアドレス";
            this.cH_Mac.Width = 165;
            // 
            // cH_Model
            // 
            this.cH_Model.Text = "モデル名";
            this.cH_Model.Width = 118;
            // 
            // button_search
            // 
            this.button_search.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.button_search.Location = new System.Drawing.Point(344, 195);
            this.button_search.Name = "button_search";
            this.button_search.Size = new System.Drawing.Size(101, 38);
            this.button_search.TabIndex = 2;
            this.button_search.Text = "検索";
            this.button_search.UseVisualStyleBackColor = true;
            this.button_search.Click += new System.EventHandler(this.Button_search_Click);
            this.button_search.Visible = false;
            // 
            // label_setting
            // 
            this.label_setting.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label_setting.Location = new System.Drawing.Point(15, 261);
            this.label_setting.Name = "label_setting";
            this.label_setting.Size = new System.Drawing.Size(399, 48);
            this.label_setting.TabIndex = 3;
            this.label_setting.Text = "IPアドレス/サブネットマスク/デフォルトゲートウェイの設定を変更し、[送信]をクリックしてください。";
            // 
            // Panel_ipsetting
            // 
            this.Panel_ipsetting.Controls.Add(this.textBox_gateway4);
            this.Panel_ipsetting.Controls.Add(this.textBox_gateway3);
            this.Panel_ipsetting.Controls.Add(this.textBox_gateway2);
            this.Panel_ipsetting.Controls.Add(this.textBox_gateway1);
            this.Panel_ipsetting.Controls.Add(this.textBox_mask4);
            this.Panel_ipsetting.Controls.Add(this.textBox_mask3);
            this.Panel_ipsetting.Controls.Add(this.textBox_mask2);
            this.Panel_ipsetting.Controls.Add(this.textBox_mask1);
            this.Panel_ipsetting.Controls.Add(this.textBox_ipaddress4);
            this.Panel_ipsetting.Controls.Add(this.textBox_ipaddress3);
            this.Panel_ipsetting.Controls.Add(this.textBox_ipaddress2);
            this.Panel_ipsetting.Controls.Add(this.textBox_ipaddress1);
            this.Panel_ipsetting.Controls.Add(this.label_gateway);
            this.Panel_ipsetting.Controls.Add(this.label_mask);
            this.Panel_ipsetting.Controls.Add(this.label_ip);
            this.Panel_ipsetting.Controls.Add(this.label_dot1);
            this.Panel_ipsetting.Controls.Add(this.label_dot2);
            this.Panel_ipsetting.Controls.Add(this.label_dot3);
            this.Panel_ipsetting.Controls.Add(this.label_dot4);
            this.Panel_ipsetting.Controls.Add(this.label_dot5);
            this.Panel_ipsetting.Controls.Add(this.label_dot6);
            this.Panel_ipsetting.Controls.Add(this.label_dot7);
            this.Panel_ipsetting.Controls.Add(this.label_dot8);
            this.Panel_ipsetting.Controls.Add(this.label_dot9);
            this.Panel_ipsetting.Location = new System.Drawing.Point(27, 303);
            this.Panel_ipsetting.Name = "Panel_ipsetting";
            this.Panel_ipsetting.Size = new System.Drawing.Size(418, 118);
            this.Panel_ipsetting.TabIndex = 28;
            // 
            // textBox_gateway4
            // 
            this.textBox_gateway4.Font = new System.Drawing.Font("Meiryo UI", 11.25F);
            this.textBox_gateway4.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textBox_gateway4.Location = new System.Drawing.Point(350, 87);
            this.textBox_gateway4.MaxLength = 3;
            this.textBox_gateway4.Name = "textBox_gateway4";
            this.textBox_gateway4.ShortcutsEnabled = false;
            this.textBox_gateway4.Size = new System.Drawing.Size(45, 27);
            this.textBox_gateway4.TabIndex = 26;
            // 
            // textBox_gateway3
            // 
            this.textBox_gateway3.Font = new System.Drawing.Font("Meiryo UI", 11.25F);
            this.textBox_gateway3.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textBox_gateway3.Location = new System.Drawing.Point(280, 87);
            this.textBox_gateway3.MaxLength = 3;
            this.textBox_gateway3.Name = "textBox_gateway3";
            this.textBox_gateway3.ShortcutsEnabled = false;
            this.textBox_gateway3.Size = new System.Drawing.Size(45, 27);
            this.textBox_gateway3.TabIndex = 24;
            // 
            // textBox_gateway2
            // 
            this.textBox_gateway2.Font = new System.Drawing.Font("Meiryo UI", 11.25F);
            this.textBox_gateway2.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textBox_gateway2.Location = new System.Drawing.Point(212, 86);
            this.textBox_gateway2.MaxLength = 3;
            this.textBox_gateway2.Name = "textBox_gateway2";
            this.textBox_gateway2.ShortcutsEnabled = false;
            this.textBox_gateway2.Size = new System.Drawing.Size(45, 27);
            this.textBox_gateway2.TabIndex = 22;
            // 
            // textBox_gateway1
            // 
            this.textBox_gateway1.Font = new System.Drawing.Font("Meiryo UI", 11.25F);
            this.textBox_gateway1.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textBox_gateway1.Location = new System.Drawing.Point(140, 86);
            this.textBox_gateway1.MaxLength = 3;
            this.textBox_gateway1.Name = "textBox_gateway1";
            this.textBox_gateway1.ShortcutsEnabled = false;
            this.textBox_gateway1.Size = new System.Drawing.Size(45, 27);
            this.textBox_gateway1.TabIndex = 20;
            // 
            // textBox_mask4
            // 
            this.textBox_mask4.Font = new System.Drawing.Font("Meiryo UI", 11.25F);
            this.textBox_mask4.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textBox_mask4.Location = new System.Drawing.Point(350, 47);
            this.textBox_mask4.MaxLength = 3;
            this.textBox_mask4.Name = "textBox_mask4";
            this.textBox_mask4.ShortcutsEnabled = false;
            this.textBox_mask4.Size = new System.Drawing.Size(45, 27);
            this.textBox_mask4.TabIndex = 18;
            // 
            // textBox_mask3
            // 
            this.textBox_mask3.Font = new System.Drawing.Font("Meiryo UI", 11.25F);
            this.textBox_mask3.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textBox_mask3.Location = new System.Drawing.Point(280, 47);
            this.textBox_mask3.MaxLength = 3;
            this.textBox_mask3.Name = "textBox_mask3";
            this.textBox_mask3.ShortcutsEnabled = false;
            this.textBox_mask3.Size = new System.Drawing.Size(45, 27);
            this.textBox_mask3.TabIndex = 16;
            // 
            // textBox_mask2
            // 
            this.textBox_mask2.Font = new System.Drawing.Font("Meiryo UI", 11.25F);
            this.textBox_mask2.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textBox_mask2.Location = new System.Drawing.Point(212, 46);
            this.textBox_mask2.MaxLength = 3;
            this.textBox_mask2.Name = "textBox_mask2";
            this.textBox_mask2.ShortcutsEnabled = false;
            this.textBox_mask2.Size = new System.Drawing.Size(45, 27);
            this.textBox_mask2.TabIndex = 14;
            // 
            // textBox_mask1
            // 
            this.textBox_mask1.Font = new System.Drawing.Font("Meiryo UI", 11.25F);
            this.textBox_mask1.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textBox_mask1.Location = new System.Drawing.Point(140, 46);
            this.textBox_mask1.MaxLength = 3;
            this.textBox_mask1.Name = "textBox_mask1";
            this.textBox_mask1.ShortcutsEnabled = false;
            this.textBox_mask1.Size = new System.Drawing.Size(45, 27);
            this.textBox_mask1.TabIndex = 12;
            // 
            // textBox_ipaddress4
            // 
            this.textBox_ipaddress4.Font = new System.Drawing.Font("Meiryo UI", 11.25F);
            this.textBox_ipaddress4.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textBox_ipaddress4.Location = new System.Drawing.Point(350, 10);
            this.textBox_ipaddress4.MaxLength = 3;
            this.textBox_ipaddress4.Name = "textBox_ipaddress4";
            this.textBox_ipaddress4.ShortcutsEnabled = false;
            this.textBox_ipaddress4.Size = new System.Drawing.Size(45, 27);
            this.textBox_ipaddress4.TabIndex = 10;
            // 
            // textBox_ipaddress3
            // 
            this.textBox_ipaddress3.Font = new System.Drawing.Font("Meiryo UI", 11.25F);
            this.textBox_ipaddress3.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textBox_ipaddress3.Location = new System.Drawing.Point(280, 10);
            this.textBox_ipaddress3.MaxLength = 3;
            this.textBox_ipaddress3.Name = "textBox_ipaddress3";
            this.textBox_ipaddress3.ShortcutsEnabled = false;
            this.textBox_ipaddress3.Size = new System.Drawing.Size(45, 27);
            this.textBox_ipaddress3.TabIndex = 8;
            // 
            // textBox_ipaddress2
            // 
            this.textBox_ipaddress2.Font = new System.Drawing.Font("Meiryo UI", 11.25F);
            this.textBox_ipaddress2.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textBox_ipaddress2.Location = new System.Drawing.Point(212, 9);
            this.textBox_ipaddress2.MaxLength = 3;
            this.textBox_ipaddress2.Name = "textBox_ipaddress2";
            this.textBox_ipaddress2.ShortcutsEnabled = false;
            this.textBox_ipaddress2.Size = new System.Drawing.Size(45, 27);
            this.textBox_ipaddress2.TabIndex = 6;
            // 
            // textBox_ipaddress1
            // 
            this.textBox_ipaddress1.Font = new System.Drawing.Font("Meiryo UI", 11.25F);
            this.textBox_ipaddress1.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textBox_ipaddress1.Location = new System.Drawing.Point(140, 9);
            this.textBox_ipaddress1.MaxLength = 3;
            this.textBox_ipaddress1.Name = "textBox_ipaddress1";
            this.textBox_ipaddress1.ShortcutsEnabled = false;
            this.textBox_ipaddress1.Size = new System.Drawing.Size(45, 27);
            this.textBox_ipaddress1.TabIndex = 4;
            // 
            // label_gateway
            // 
            this.label_gateway.AutoSize = true;
            this.label_gateway.Font = new System.Drawing.Font("Meiryo UI", 11.25F);
            this.label_gateway.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_gateway.Location = new System.Drawing.Point(2, 89);
            this.label_gateway.Name = "label_gateway";
            this.label_gateway.Size = new System.Drawing.Size(130, 19);
            this.label_gateway.TabIndex = 19;
            this.label_gateway.Text = "デフォルトゲートウェイ";
            // 
            // label_mask
            // 
            this.label_mask.AutoSize = true;
            this.label_mask.Font = new System.Drawing.Font("Meiryo UI", 11.25F);
            this.label_mask.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_mask.Location = new System.Drawing.Point(2, 50);
            this.label_mask.Name = "label_mask";
            this.label_mask.Size = new System.Drawing.Size(96, 19);
            this.label_mask.TabIndex = 11;
            this.label_mask.Text = "サブネットマスク";
            // 
            // label_ip
            // 
            this.label_ip.AutoSize = true;
            this.label_ip.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label_ip.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_ip.Location = new System.Drawing.Point(2, 13);
            this.label_ip.Name = "label_ip";
            this.label_ip.Size = new System.Drawing.Size(68, 19);
            this.label_ip.TabIndex = 3;
            this.label_ip.Text = "IPアドレス";
            // 
            // label_dot1
            // 
            this.label_dot1.AutoSize = true;
            this.label_dot1.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label_dot1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_dot1.Location = new System.Drawing.Point(191, 14);
            this.label_dot1.Name = "label_dot1";
            this.label_dot1.Size = new System.Drawing.Size(14, 19);
            this.label_dot1.TabIndex = 5;
            this.label_dot1.Text = ".";
            // 
            // label_dot2
            // 
            this.label_dot2.AutoSize = true;
            this.label_dot2.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label_dot2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_dot2.Location = new System.Drawing.Point(259, 14);
            this.label_dot2.Name = "label_dot2";
            this.label_dot2.Size = new System.Drawing.Size(14, 19);
            this.label_dot2.TabIndex = 7;
            this.label_dot2.Text = ".";
            // 
            // label_dot3
            // 
            this.label_dot3.AutoSize = true;
            this.label_dot3.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_dot3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_dot3.Location = new System.Drawing.Point(331, 14);
            this.label_dot3.Name = "label_dot3";
            this.label_dot3.Size = new System.Drawing.Size(14, 19);
            this.label_dot3.TabIndex = 9;
            this.label_dot3.Text = ".";
            // 
            // label_dot4
            // 
            this.label_dot4.AutoSize = true;
            this.label_dot4.Font = new System.Drawing.Font("Meiryo UI", 11.25F);
            this.label_dot4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_dot4.Location = new System.Drawing.Point(191, 51);
            this.label_dot4.Name = "label_dot4";
            this.label_dot4.Size = new System.Drawing.Size(14, 19);
            this.label_dot4.TabIndex = 13;
            this.label_dot4.Text = ".";
            // 
            // label_dot5
            // 
            this.label_dot5.AutoSize = true;
            this.label_dot5.Font = new System.Drawing.Font("Meiryo UI", 11.25F);
            this.label_dot5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_dot5.Location = new System.Drawing.Point(259, 51);
            this.label_dot5.Name = "label_dot5";
            this.label_dot5.Size = new System.Drawing.Size(14, 19);
            this.label_dot5.TabIndex = 15;
            this.label_dot5.Text = ".";
            // 
            // label_dot6
            // 
            this.label_dot6.AutoSize = true;
            this.label_dot6.Font = new System.Drawing.Font("Meiryo UI", 11.25F);
            this.label_dot6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_dot6.Location = new System.Drawing.Point(331, 51);
            this.label_dot6.Name = "label_dot6";
            this.label_dot6.Size = new System.Drawing.Size(14, 19);
            this.label_dot6.TabIndex = 17;
            this.label_dot6.Text = ".";
            // 
            // label_dot7
            // 
            this.label_dot7.AutoSize = true;
            this.label_dot7.Font = new System.Drawing.Font("Meiryo UI", 11.25F);
            this.label_dot7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_dot7.Location = new System.Drawing.Point(191, 91);
            this.label_dot7.Name = "label_dot7";
            this.label_dot7.Size = new System.Drawing.Size(14, 19);
            this.label_dot7.TabIndex = 21;
            this.label_dot7.Text = ".";
            // 
            // label_dot8
            // 
            this.label_dot8.AutoSize = true;
            this.label_dot8.Font = new System.Drawing.Font("Meiryo UI", 11.25F);
            this.label_dot8.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_dot8.Location = new System.Drawing.Point(259, 91);
            this.label_dot8.Name = "label_dot8";
            this.label_dot8.Size = new System.Drawing.Size(14, 19);
            this.label_dot8.TabIndex = 23;
            this.label_dot8.Text = ".";
            // 
            // label_dot9
            // 
            this.label_dot9.AutoSize = true;
            this.label_dot9.Font = new System.Drawing.Font("Meiryo UI", 11.25F);
            this.label_dot9.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_dot9.Location = new System.Drawing.Point(331, 91);
            this.label_dot9.Name = "label_dot9";
            this.label_dot9.Size = new System.Drawing.Size(14, 19);
            this.label_dot9.TabIndex = 25;
            this.label_dot9.Text = ".";
            // 
            // button_send
            // 
            this.button_send.Font = new System.Drawing.Font("Meiryo UI", 11.25F);
            this.button_send.Location = new System.Drawing.Point(344, 427);
            this.button_send.Name = "button_send";
            this.button_send.Size = new System.Drawing.Size(101, 38);
            this.button_send.TabIndex = 29;
            this.button_send.Text = "送信";
            this.button_send.UseVisualStyleBackColor = true;
            this.button_send.Click += new System.EventHandler(this.Button_send_Click);
            // 
            // pictureBox_logo
            // 
            this.pictureBox_logo.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_logo.Image")));
            this.pictureBox_logo.Location = new System.Drawing.Point(21, 481);
            this.pictureBox_logo.Name = "pictureBox_logo";
            this.pictureBox_logo.Size = new System.Drawing.Size(131, 52);
            this.pictureBox_logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox_logo.TabIndex = 30;
            this.pictureBox_logo.TabStop = false;
            // 
            // button_porttool
            // 
            this.button_porttool.Font = new System.Drawing.Font("Meiryo UI", 11.25F);
            this.button_porttool.Location = new System.Drawing.Point(264, 490);
            this.button_porttool.Name = "button_porttool";
            this.button_porttool.Size = new System.Drawing.Size(181, 37);
            this.button_porttool.TabIndex = 31;
            this.button_porttool.Text = "ポート作成ツール起動";
            this.button_porttool.UseVisualStyleBackColor = true;
            this.button_porttool.Click += new System.EventHandler(this.Button_porttool_Click);
            // 
            // Line1
            // 
            this.Line1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Line1.Location = new System.Drawing.Point(12, 250);
            this.Line1.Name = "Line1";
            this.Line1.Size = new System.Drawing.Size(435, 2);
            this.Line1.TabIndex = 32;
            // 
            // Line2
            // 
            this.Line2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Line2.Location = new System.Drawing.Point(12, 472);
            this.Line2.Name = "Line2";
            this.Line2.Size = new System.Drawing.Size(435, 2);
            this.Line2.TabIndex = 33;
            // 
            // backgroundWorker_printersearch
            // 
            this.backgroundWorker_printersearch.WorkerReportsProgress = true;
            this.backgroundWorker_printersearch.WorkerSupportsCancellation = true;
            this.backgroundWorker_printersearch.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BackgroundWorker_printersearch_DoWork);
            this.backgroundWorker_printersearch.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.BackgroundWorker_printersearch_ProgressChanged);
            this.backgroundWorker_printersearch.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BackgroundWorker_printersearch_RunWorkerCompleted);
            // 
            // backgroundWorker_sendsetting
            // 
            this.backgroundWorker_sendsetting.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BackgroundWorker_sendsetting_DoWork);
            this.backgroundWorker_sendsetting.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BackgroundWorker_sendsetting_RunWorkerCompleted);
            // 
            // linkLabel_notfound
            // 
            this.linkLabel_notfound.AutoEllipsis = true;
            this.linkLabel_notfound.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.linkLabel_notfound.Location = new System.Drawing.Point(178, 62);
            this.linkLabel_notfound.Name = "linkLabel_notfound";
            this.linkLabel_notfound.Size = new System.Drawing.Size(269, 23);
            this.linkLabel_notfound.TabIndex = 34;
            this.linkLabel_notfound.TabStop = true;
            this.linkLabel_notfound.Text = "プリンターが見つからない時は...";
            this.linkLabel_notfound.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.linkLabel_notfound.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabel1_LinkClicked);
            // 
            // pictureBox_progress1
            // 
            this.pictureBox_progress1.BackColor = System.Drawing.Color.White;
            this.pictureBox_progress1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_progress1.Image")));
            this.pictureBox_progress1.Location = new System.Drawing.Point(170, 120);
            this.pictureBox_progress1.Name = "pictureBox_progress1";
            this.pictureBox_progress1.Size = new System.Drawing.Size(108, 103);
            this.pictureBox_progress1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox_progress1.TabIndex = 35;
            this.pictureBox_progress1.TabStop = false;
            // 
            // pictureBox_link
            // 
            this.pictureBox_link.Location = new System.Drawing.Point(270, 63);
            this.pictureBox_link.Name = "pictureBox_link";
            this.pictureBox_link.Size = new System.Drawing.Size(25, 21);
            this.pictureBox_link.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox_link.TabIndex = 36;
            this.pictureBox_link.TabStop = false;
            // 
            // pictureBox_progress2
            // 
            this.pictureBox_progress2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_progress2.Image")));
            this.pictureBox_progress2.Location = new System.Drawing.Point(21, 63);
            this.pictureBox_progress2.Name = "pictureBox_progress2";
            this.pictureBox_progress2.Size = new System.Drawing.Size(23, 22);
            this.pictureBox_progress2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox_progress2.TabIndex = 37;
            this.pictureBox_progress2.TabStop = false;
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(457, 545);
            this.Controls.Add(this.pictureBox_progress2);
            this.Controls.Add(this.pictureBox_link);
            this.Controls.Add(this.pictureBox_progress1);
            this.Controls.Add(this.linkLabel_notfound);
            this.Controls.Add(this.Line2);
            this.Controls.Add(this.Line1);
            this.Controls.Add(this.button_porttool);
            this.Controls.Add(this.pictureBox_logo);
            this.Controls.Add(this.button_send);
            this.Controls.Add(this.Panel_ipsetting);
            this.Controls.Add(this.label_setting);
            this.Controls.Add(this.button_search);
            this.Controls.Add(this.listView_search);
            this.Controls.Add(this.label_search);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Main";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.Main_Load);
            this.Panel_ipsetting.ResumeLayout(false);
            this.Panel_ipsetting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_logo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_progress1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_link)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_progress2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label label_search;
        private System.Windows.Forms.ListView listView_search;
        private System.Windows.Forms.ColumnHeader cH_IPaddress;
        private System.Windows.Forms.ColumnHeader cH_Mac;
        private System.Windows.Forms.ColumnHeader cH_Model;
        private System.Windows.Forms.Button button_search;
        private System.Windows.Forms.Label label_setting;
        private System.Windows.Forms.Panel Panel_ipsetting;
        private System.Windows.Forms.TextBox textBox_gateway4;
        private System.Windows.Forms.TextBox textBox_gateway3;
        private System.Windows.Forms.TextBox textBox_gateway2;
        private System.Windows.Forms.TextBox textBox_gateway1;
        private System.Windows.Forms.TextBox textBox_mask4;
        private System.Windows.Forms.TextBox textBox_mask3;
        private System.Windows.Forms.TextBox textBox_mask2;
        private System.Windows.Forms.TextBox textBox_mask1;
        private System.Windows.Forms.TextBox textBox_ipaddress4;
        private System.Windows.Forms.TextBox textBox_ipaddress3;
        private System.Windows.Forms.TextBox textBox_ipaddress2;
        private System.Windows.Forms.TextBox textBox_ipaddress1;
        private System.Windows.Forms.Label label_gateway;
        private System.Windows.Forms.Label label_mask;
        private System.Windows.Forms.Label label_ip;
        private System.Windows.Forms.Label label_dot1;
        private System.Windows.Forms.Label label_dot2;
        private System.Windows.Forms.Label label_dot3;
        private System.Windows.Forms.Label label_dot4;
        private System.Windows.Forms.Label label_dot5;
        private System.Windows.Forms.Label label_dot6;
        private System.Windows.Forms.Label label_dot7;
        private System.Windows.Forms.Label label_dot8;
        private System.Windows.Forms.Label label_dot9;
        private System.Windows.Forms.Button button_send;
        private System.Windows.Forms.PictureBox pictureBox_logo;
        private System.Windows.Forms.Button button_porttool;
        private System.Windows.Forms.Label Line1;
        private System.Windows.Forms.Label Line2;
        private System.ComponentModel.BackgroundWorker backgroundWorker_printersearch;
        private System.ComponentModel.BackgroundWorker backgroundWorker_sendsetting;
        private System.Windows.Forms.LinkLabel linkLabel_notfound;
        private System.Windows.Forms.PictureBox pictureBox_progress1;
        private System.Windows.Forms.PictureBox pictureBox_link;
        private System.Windows.Forms.PictureBox pictureBox_progress2;

        public byte[] rcvMsg;

        public struct DHCPstruct
        {
            public byte D_op;
            public byte D_htype;
            public byte D_hlen;
            public byte D_hops;
            public byte[] D_xid;
            public byte[] D_secs;
            public byte[] D_flags;
            public byte[] D_ciaddr;
            public byte[] D_yiaddr;
            public byte[] D_siaddr;
            public byte[] D_giaddr;
            public byte[] D_chaddr;
            public byte[] D_sname;
            public byte[] D_file;
            public byte[] D_options;
        }

        public DHCPstruct dStruct;

        public struct DHCPop_Discover_struct
        {
            public byte[] Di_tag;
            public byte[] Di_dhcpmsg;
            public byte[] Di_identifire;
            public byte[] Di_hostname;
            public byte[] Di_vendor;//option情報を格納するのに制作した
            public byte Di_endcode;
            public byte[] Di_etc;
        }
        public DHCPop_Discover_struct op_discoverStruct;

        public struct DHCPop_Offer_struct
        {
            public byte[] Of_tag;
            public byte[] Of_dhcpmsg;
            public byte[] Of_netmask;
            public byte[] Of_release50;
            public byte[] Of_release87;
            public byte[] Of_release;
            public byte[] Of_serverip;
            public byte[] Of_vendor;
            public byte Of_endcode;
        }
        public DHCPop_Offer_struct op_offerStruct;

        public struct DHCPop_Request_struct
        {
            public byte[] Re_tag;
            public byte[] Re_dhcpmsg;
            public byte[] Re_identifire;
            public byte[] Re_hostname;
            public byte[] Re_optioninfo;
            public byte[] Re_vendor;//option情報を格納するのに制作した
            public byte[] Re_serverip;
            public byte Re_endcode;
        }
        public DHCPop_Request_struct op_requestStruct;

        public struct DHCPop_Ack_struct
        {
            public byte[] Ac_tag;
            public byte[] Ac_dhcpmsg;
            public byte[] Ac_release50;
            public byte[] Ac_release87;
            public byte[] Ac_release;
            public byte[] Ac_serverip;
            public byte[] Ac_netmask;
            public byte[] Ac_gateway;
            public byte[] Ac_vendor;
            public byte Ac_endcode;
        }
        public DHCPop_Ack_struct op_ackStruct;
        public const int OPTION_OFFSET = 236;
        public const int DISCOVER_OFFSET = 155;
        public const int OFFER_OFFSET = 96;
        public const int REQUEST_OFFSET = 165;
        public const int ACK_OFFSET = 92;

        public int count;
        public volatile bool blsend;
        public volatile int insend;

    }
}
