namespace BraveTro
{
    partial class VersionInformation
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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label_FWDate = new System.Windows.Forms.Label();
            this.label_FWVersion = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label_HWDate = new System.Windows.Forms.Label();
            this.label_HWVersion = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "设备固件版本：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(79, 20);
            this.label2.TabIndex = 1;
            this.label2.Text = "更新时间：";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label_FWDate);
            this.panel1.Controls.Add(this.label_FWVersion);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Location = new System.Drawing.Point(5, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(280, 90);
            this.panel1.TabIndex = 2;
            // 
            // label_FWDate
            // 
            this.label_FWDate.AutoSize = true;
            this.label_FWDate.Location = new System.Drawing.Point(123, 50);
            this.label_FWDate.Name = "label_FWDate";
            this.label_FWDate.Size = new System.Drawing.Size(85, 20);
            this.label_FWDate.TabIndex = 3;
            this.label_FWDate.Text = "0000/00/00";
            // 
            // label_FWVersion
            // 
            this.label_FWVersion.AutoSize = true;
            this.label_FWVersion.Location = new System.Drawing.Point(123, 20);
            this.label_FWVersion.Name = "label_FWVersion";
            this.label_FWVersion.Size = new System.Drawing.Size(63, 20);
            this.label_FWVersion.TabIndex = 2;
            this.label_FWVersion.Text = "00.00.00";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label_HWDate);
            this.panel2.Controls.Add(this.label_HWVersion);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Location = new System.Drawing.Point(5, 100);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(280, 90);
            this.panel2.TabIndex = 3;
            // 
            // label_HWDate
            // 
            this.label_HWDate.AutoSize = true;
            this.label_HWDate.Location = new System.Drawing.Point(123, 50);
            this.label_HWDate.Name = "label_HWDate";
            this.label_HWDate.Size = new System.Drawing.Size(85, 20);
            this.label_HWDate.TabIndex = 3;
            this.label_HWDate.Text = "0000/00/00";
            // 
            // label_HWVersion
            // 
            this.label_HWVersion.AutoSize = true;
            this.label_HWVersion.Location = new System.Drawing.Point(123, 20);
            this.label_HWVersion.Name = "label_HWVersion";
            this.label_HWVersion.Size = new System.Drawing.Size(63, 20);
            this.label_HWVersion.TabIndex = 2;
            this.label_HWVersion.Text = "00.00.00";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 20);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(107, 20);
            this.label5.TabIndex = 0;
            this.label5.Text = "设备硬件版本：";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(10, 50);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(79, 20);
            this.label6.TabIndex = 1;
            this.label6.Text = "更新时间：";
            // 
            // VersionInformation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 199);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "VersionInformation";
            this.Text = "版本号信息";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label_FWDate;
        private System.Windows.Forms.Label label_FWVersion;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label_HWDate;
        private System.Windows.Forms.Label label_HWVersion;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
    }
}
