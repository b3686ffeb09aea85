namespace CydaVel.Controls.SELedView
{
    partial class SELedViewUi
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SELedViewUi));
            this.picLEDA = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.picLEDB = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.picLEDC = new System.Windows.Forms.PictureBox();
            this.label4 = new System.Windows.Forms.Label();
            this.picLEDD = new System.Windows.Forms.PictureBox();
            this.label5 = new System.Windows.Forms.Label();
            this.picLEDE = new System.Windows.Forms.PictureBox();
            this.label6 = new System.Windows.Forms.Label();
            this.picLEDF = new System.Windows.Forms.PictureBox();
            this.label7 = new System.Windows.Forms.Label();
            this.picLEDG = new System.Windows.Forms.PictureBox();
            this.label8 = new System.Windows.Forms.Label();
            this.picLEDH = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picLEDA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLEDB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLEDC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLEDD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLEDE)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLEDF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLEDG)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLEDH)).BeginInit();
            this.SuspendLayout();
            // 
            // picLEDA
            // 
            this.picLEDA.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picLEDA.Image = ((System.Drawing.Image)(resources.GetObject("picLEDA.Image")));
            this.picLEDA.Location = new System.Drawing.Point(20, 9);
            this.picLEDA.Name = "picLEDA";
            this.picLEDA.Size = new System.Drawing.Size(20, 20);
            this.picLEDA.TabIndex = 0;
            this.picLEDA.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.label1.Location = new System.Drawing.Point(40, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 15);
            this.label1.TabIndex = 1;
            this.label1.Text = "RUN";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.label2.Location = new System.Drawing.Point(105, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(36, 15);
            this.label2.TabIndex = 3;
            this.label2.Text = "ERR";
            // 
            // picLEDB
            // 
            this.picLEDB.Location = new System.Drawing.Point(85, 9);
            this.picLEDB.Name = "picLEDB";
            this.picLEDB.Size = new System.Drawing.Size(20, 20);
            this.picLEDB.TabIndex = 2;
            this.picLEDB.TabStop = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.label3.Location = new System.Drawing.Point(172, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(21, 15);
            this.label3.TabIndex = 5;
            this.label3.Text = "IO";
            // 
            // picLEDC
            // 
            this.picLEDC.Location = new System.Drawing.Point(152, 9);
            this.picLEDC.Name = "picLEDC";
            this.picLEDC.Size = new System.Drawing.Size(20, 20);
            this.picLEDC.TabIndex = 4;
            this.picLEDC.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.label4.Location = new System.Drawing.Point(253, 10);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(25, 15);
            this.label4.TabIndex = 7;
            this.label4.Text = "BS";
            // 
            // picLEDD
            // 
            this.picLEDD.Location = new System.Drawing.Point(233, 9);
            this.picLEDD.Name = "picLEDD";
            this.picLEDD.Size = new System.Drawing.Size(20, 20);
            this.picLEDD.TabIndex = 6;
            this.picLEDD.TabStop = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.label5.Location = new System.Drawing.Point(40, 55);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(51, 15);
            this.label5.TabIndex = 9;
            this.label5.Text = "XXXX1";
            // 
            // picLEDE
            // 
            this.picLEDE.Location = new System.Drawing.Point(20, 53);
            this.picLEDE.Name = "picLEDE";
            this.picLEDE.Size = new System.Drawing.Size(20, 20);
            this.picLEDE.TabIndex = 8;
            this.picLEDE.TabStop = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.label6.Location = new System.Drawing.Point(172, 55);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(43, 15);
            this.label6.TabIndex = 11;
            this.label6.Text = "HSBY";
            // 
            // picLEDF
            // 
            this.picLEDF.Location = new System.Drawing.Point(152, 53);
            this.picLEDF.Name = "picLEDF";
            this.picLEDF.Size = new System.Drawing.Size(20, 20);
            this.picLEDF.TabIndex = 10;
            this.picLEDF.TabStop = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.label7.Location = new System.Drawing.Point(40, 81);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(51, 15);
            this.label7.TabIndex = 13;
            this.label7.Text = "XXXX2";
            // 
            // picLEDG
            // 
            this.picLEDG.Location = new System.Drawing.Point(20, 79);
            this.picLEDG.Name = "picLEDG";
            this.picLEDG.Size = new System.Drawing.Size(20, 20);
            this.picLEDG.TabIndex = 12;
            this.picLEDG.TabStop = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.label8.Location = new System.Drawing.Point(172, 81);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(51, 15);
            this.label8.TabIndex = 15;
            this.label8.Text = "XXXX3";
            // 
            // picLEDH
            // 
            this.picLEDH.Location = new System.Drawing.Point(152, 79);
            this.picLEDH.Name = "picLEDH";
            this.picLEDH.Size = new System.Drawing.Size(20, 20);
            this.picLEDH.TabIndex = 14;
            this.picLEDH.TabStop = false;
            // 
            // SELedViewUi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.Controls.Add(this.label8);
            this.Controls.Add(this.picLEDH);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.picLEDG);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.picLEDF);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.picLEDE);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.picLEDD);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.picLEDC);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.picLEDB);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.picLEDA);
            this.Name = "SELedViewUi";
            this.Size = new System.Drawing.Size(300, 120);
            ((System.ComponentModel.ISupportInitialize)(this.picLEDA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLEDB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLEDC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLEDD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLEDE)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLEDF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLEDG)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLEDH)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox picLEDA;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox picLEDB;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.PictureBox picLEDC;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.PictureBox picLEDD;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.PictureBox picLEDE;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.PictureBox picLEDF;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.PictureBox picLEDG;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.PictureBox picLEDH;
    }
}
