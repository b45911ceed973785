using System;
using System.Windows.Forms;
using System.ComponentModel;


namespace LANSettingTool
{
	public class PrinterSearch : System.Windows.Forms.Form
    {
        private string title;
        private string[] TitleUI;
        private string[] SearchMessageUI;

		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Label label_search;
        public System.Windows.Forms.Timer timer1;


		public PrinterSearch()
		{
			InitializeComponent();
		}

        private void PrinterSearch_Load(object sender, EventArgs e)
        {
			// 多言語UI配列にリンク
			TitleUI = ((Main)Owner).DipTitleUI;
			SearchMessageUI = ((Main)Owner).LANSearchUI;

			// 検索画面のタイトルをセット
			this.Text = TitleUI[0];

			label_search.Text = SearchMessageUI[0];
			title = SearchMessageUI[0];
			timer1.Start();
		}

        // タイマーイベント
        private void Timer1_Tick(object sender, EventArgs e)
        {
            label_search.Text = label_search.Text + " .";
            if ((label_search.Text.Length - (label_search.Text.Replace(".", "")).Length) > 5)
            {
                label_search.Text = title + " .";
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSearch));
			this.label_search = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// label_search
			// 
			resources.ApplyResources(this.label_search, "label_search");
			this.label_search.Name = "label_search";
			// 
			// timer1
			// 
			this.timer1.Interval = 500;
			this.timer1.Tick += new System.EventHandler(this.Timer1_Tick);
			// 
			// PrinterSearch
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ControlBox = false;
			this.Controls.Add(this.label_search);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrinterSearch";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
            this.Load +=new System.EventHandler(PrinterSearch_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
