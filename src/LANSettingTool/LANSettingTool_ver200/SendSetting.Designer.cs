using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace LANSettingTool
{
	public class SendSetting : System.Windows.Forms.Form
    {
        private string title;
        private string[] TitleUI;
        private string[] SendMessageUI;
       
		private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label label_send;
        public System.Windows.Forms.Timer timer1;        

		public SendSetting()
		{
			InitializeComponent();
		}

        private void SendSetting_Load(object sender, EventArgs e)
        {
			// 多言語UI配列にリンク
			TitleUI = ((Main)Owner).DipTitleUI;
			SendMessageUI = ((Main)Owner).LANSendUI;

			// 送信画面のタイトルをセット
			this.Text = TitleUI[0];

			label_send.Text = SendMessageUI[0];
			title = SendMessageUI[0];
			timer1.Start();
		}

        // タイマーイベント
        private void Timer1_Tick(object sender, EventArgs e)
        {
            label_send.Text = label_send.Text + " .";
            if ((label_send.Text.Length - (label_send.Text.Replace(".", "")).Length) > 5)
            {
                label_send.Text = title + " .";
            }
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SendSetting));
			this.label_send = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// label_send
			// 
			resources.ApplyResources(this.label_send, "label_send");
			this.label_send.Name = "label_send";
			// 
			// timer1
			// 
			this.timer1.Interval = 500;
			this.timer1.Tick += new System.EventHandler(this.Timer1_Tick);
			// 
			// SendSetting
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ControlBox = false;
			this.Controls.Add(this.label_send);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SendSetting";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
            this.Load +=new System.EventHandler(SendSetting_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
