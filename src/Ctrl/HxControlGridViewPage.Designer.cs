namespace HxCommonLib.Ctrl
{
    partial class HxControlGridViewPage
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HxControlGridViewPage));
            this.lnkFirst = new System.Windows.Forms.Button();
            this.lnkPrev = new System.Windows.Forms.Button();
            this.txtJumpText = new System.Windows.Forms.TextBox();
            this.lnkNext = new System.Windows.Forms.Button();
            this.lnkLast = new System.Windows.Forms.Button();
            this.btnGo = new System.Windows.Forms.Button();
            this.txtPageSize = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lnkFirst
            // 
            this.lnkFirst.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lnkFirst.BackgroundImage")));
            this.lnkFirst.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.lnkFirst.Location = new System.Drawing.Point(3, 3);
            this.lnkFirst.Name = "lnkFirst";
            this.lnkFirst.Size = new System.Drawing.Size(50, 23);
            this.lnkFirst.TabIndex = 1;
            this.lnkFirst.Tag = "First";
            this.lnkFirst.UseVisualStyleBackColor = true;
            this.lnkFirst.Click += new System.EventHandler(this.lnkFirst_Click);
            // 
            // lnkPrev
            // 
            this.lnkPrev.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lnkPrev.BackgroundImage")));
            this.lnkPrev.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.lnkPrev.Location = new System.Drawing.Point(57, 3);
            this.lnkPrev.Name = "lnkPrev";
            this.lnkPrev.Size = new System.Drawing.Size(50, 23);
            this.lnkPrev.TabIndex = 2;
            this.lnkPrev.Tag = "Prev";
            this.lnkPrev.UseVisualStyleBackColor = true;
            this.lnkPrev.Click += new System.EventHandler(this.lnkPrev_Click);
            // 
            // txtJumpText
            // 
            this.txtJumpText.Location = new System.Drawing.Point(111, 4);
            this.txtJumpText.Name = "txtJumpText";
            this.txtJumpText.Size = new System.Drawing.Size(50, 21);
            this.txtJumpText.TabIndex = 4;
            // 
            // lnkNext
            // 
            this.lnkNext.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lnkNext.BackgroundImage")));
            this.lnkNext.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.lnkNext.Location = new System.Drawing.Point(165, 3);
            this.lnkNext.Name = "lnkNext";
            this.lnkNext.Size = new System.Drawing.Size(50, 23);
            this.lnkNext.TabIndex = 5;
            this.lnkNext.Tag = "Next";
            this.lnkNext.UseVisualStyleBackColor = true;
            this.lnkNext.Click += new System.EventHandler(this.lnkNext_Click);
            // 
            // lnkLast
            // 
            this.lnkLast.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lnkLast.BackgroundImage")));
            this.lnkLast.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.lnkLast.Location = new System.Drawing.Point(219, 3);
            this.lnkLast.Name = "lnkLast";
            this.lnkLast.Size = new System.Drawing.Size(50, 23);
            this.lnkLast.TabIndex = 6;
            this.lnkLast.Tag = "Last";
            this.lnkLast.UseVisualStyleBackColor = true;
            this.lnkLast.Click += new System.EventHandler(this.lnkLast_Click);
            // 
            // btnGo
            // 
            this.btnGo.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.btnGo.Location = new System.Drawing.Point(273, 3);
            this.btnGo.Name = "btnGo";
            this.btnGo.Size = new System.Drawing.Size(50, 23);
            this.btnGo.TabIndex = 7;
            this.btnGo.Text = "Go";
            this.btnGo.UseVisualStyleBackColor = true;
            this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
            // 
            // txtPageSize
            // 
            this.txtPageSize.AutoSize = true;
            this.txtPageSize.Location = new System.Drawing.Point(328, 8);
            this.txtPageSize.Name = "txtPageSize";
            this.txtPageSize.Size = new System.Drawing.Size(275, 12);
            this.txtPageSize.TabIndex = 10;
            this.txtPageSize.Text = "显示50/50条，当前第1页/共50页，总共2500条记录";
            // 
            // HxControlGridViewPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtPageSize);
            this.Controls.Add(this.btnGo);
            this.Controls.Add(this.lnkLast);
            this.Controls.Add(this.lnkNext);
            this.Controls.Add(this.txtJumpText);
            this.Controls.Add(this.lnkPrev);
            this.Controls.Add(this.lnkFirst);
            this.Name = "HxControlGridViewPage";
            this.Size = new System.Drawing.Size(658, 32);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button lnkFirst;
        private System.Windows.Forms.Button lnkPrev;
        private System.Windows.Forms.TextBox txtJumpText;
        private System.Windows.Forms.Button lnkNext;
        private System.Windows.Forms.Button lnkLast;
        private System.Windows.Forms.Button btnGo;
        private System.Windows.Forms.Label txtPageSize;
    }
}
