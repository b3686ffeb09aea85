using MmSoftware.DtmManager.DtmUi.WinFormsControls;

namespace CydaVel {
    partial class UICtrl {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CydaVel.UICtrl));
            this._advancedApplicationArea = new AdvancedApplicationArea();
            this._actionArea = new ActionArea();
            this._statusArea = new StatusArea();
            this._identificationArea = new IdentificationArea();
            this.tabImageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // _advancedApplicationArea
            // 
            this._advancedApplicationArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this._advancedApplicationArea.Location = new System.Drawing.Point(0, 70);
            this._advancedApplicationArea.Name = "_advancedApplicationArea";
            this._advancedApplicationArea.NavigationAreaVisible = true;
            this._advancedApplicationArea.Size = new System.Drawing.Size(978, 394);
            this._advancedApplicationArea.TabIndex = 2;
            // 
            // _actionArea
            // 
            this._actionArea.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._actionArea.Location = new System.Drawing.Point(0, 464);
            this._actionArea.Name = "_actionArea";
            this._actionArea.Size = new System.Drawing.Size(978, 48);
            this._actionArea.TabIndex = 3;
            // 
            // _statusArea
            // 
            this._statusArea.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._statusArea.Location = new System.Drawing.Point(0, 512);
            this._statusArea.Name = "_statusArea";
            this._statusArea.Size = new System.Drawing.Size(978, 25);
            this._statusArea.TabIndex = 4;
            this._statusArea.TabStop = false;
            // 
            // _identificationArea
            // 
            this._identificationArea.BackColor = System.Drawing.SystemColors.Window;
            this._identificationArea.CompanyLogo = ((System.Drawing.Image)(resources.GetObject("_identificationArea.CompanyLogo")));
            this._identificationArea.CompanyLogoSizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this._identificationArea.DevicePicture = ((System.Drawing.Image)(resources.GetObject("_identificationArea.DevicePicture")));
            this._identificationArea.DevicePictureSizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this._identificationArea.Dock = System.Windows.Forms.DockStyle.Top;
            this._identificationArea.DtmSpecificArea = null;
            this._identificationArea.Location = new System.Drawing.Point(0, 0);
            this._identificationArea.Name = "_identificationArea";
            this._identificationArea.Size = new System.Drawing.Size(978, 70);
            this._identificationArea.TabIndex = 0;
            this._identificationArea.TabStop = false;
            this._identificationArea.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // tabImageList
            // 
            this.tabImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.tabImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.tabImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // UICtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this._advancedApplicationArea);
            this.Controls.Add(this._actionArea);
            this.Controls.Add(this._statusArea);
            this.Controls.Add(this._identificationArea);
            this.Name = "UICtrl";
            this.Size = new System.Drawing.Size(978, 537);
            this.ResumeLayout(false);

        }

        private IdentificationArea _identificationArea;
        private StatusArea _statusArea;
        private ActionArea _actionArea;
        private AdvancedApplicationArea _advancedApplicationArea;
        private System.Windows.Forms.ImageList tabImageList;
    }
}
