namespace BraveTro
{
    partial class Main
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.menuStrip_Main = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItem_OpenChipFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_OptionByte = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_UserOption = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_VersionInformation = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_UpgradeFirmware = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip_Main.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip_Main
            // 
            this.menuStrip_Main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_OpenChipFile,
            this.toolStripMenuItem_OptionByte,
            this.toolStripMenuItem_UserOption,
            this.toolStripMenuItem_VersionInformation,
            this.toolStripMenuItem_UpgradeFirmware});
            this.menuStrip_Main.Location = new System.Drawing.Point(0, 0);
            this.menuStrip_Main.Name = "menuStrip_Main";
            this.menuStrip_Main.Size = new System.Drawing.Size(600, 28);
            this.menuStrip_Main.TabIndex = 0;
            // 
            // toolStripMenuItem_OpenChipFile
            // 
            this.toolStripMenuItem_OpenChipFile.Name = "toolStripMenuItem_OpenChipFile";
            this.toolStripMenuItem_OpenChipFile.Text = "打开芯片文件";
            this.toolStripMenuItem_OpenChipFile.Click += new System.EventHandler(this.toolStripMenuItem_OpenChipFile_Click);
            // 
            // toolStripMenuItem_OptionByte
            // 
            this.toolStripMenuItem_OptionByte.Enabled = false;
            this.toolStripMenuItem_OptionByte.Name = "toolStripMenuItem_OptionByte";
            this.toolStripMenuItem_OptionByte.Text = "Option Byte";
            this.toolStripMenuItem_OptionByte.Click += new System.EventHandler(this.toolStripMenuItem_OptionByte_Click);
            // 
            // toolStripMenuItem_UserOption
            // 
            this.toolStripMenuItem_UserOption.Enabled = false;
            this.toolStripMenuItem_UserOption.Name = "toolStripMenuItem_UserOption";
            this.toolStripMenuItem_UserOption.Text = "User Option";
            this.toolStripMenuItem_UserOption.Click += new System.EventHandler(this.toolStripMenuItem_UserOption_Click);
            // 
            // toolStripMenuItem_VersionInformation
            // 
            this.toolStripMenuItem_VersionInformation.Name = "toolStripMenuItem_VersionInformation";
            this.toolStripMenuItem_VersionInformation.Text = "版本信息";
            this.toolStripMenuItem_VersionInformation.Click += new System.EventHandler(this.toolStripMenuItem_VersionInformation_Click);
            // 
            // toolStripMenuItem_UpgradeFirmware
            // 
            this.toolStripMenuItem_UpgradeFirmware.Name = "toolStripMenuItem_UpgradeFirmware";
            this.toolStripMenuItem_UpgradeFirmware.Text = "固件升级";
            this.toolStripMenuItem_UpgradeFirmware.Click += new System.EventHandler(this.toolStripMenuItem_UpgradeFirmware_Click);
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.Controls.Add(this.menuStrip_Main);
            this.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.MainMenuStrip = this.menuStrip_Main;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "Main";
            this.Text = "BraveTro";
            this.menuStrip_Main.ResumeLayout(false);
            this.menuStrip_Main.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip_Main;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_OpenChipFile;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_OptionByte;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_UserOption;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_VersionInformation;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_UpgradeFirmware;
    }
}
