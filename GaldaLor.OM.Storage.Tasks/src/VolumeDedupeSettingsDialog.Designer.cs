namespace GaldaLor.OM.Storage.Tasks
{
    partial class VolumeDedupeSettingsDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.controllerLabel = new System.Windows.Forms.Label();
            this.controllerValueLabel = new System.Windows.Forms.Label();
            this.volumeLabel = new System.Windows.Forms.Label();
            this.volumeValueLabel = new System.Windows.Forms.Label();
            this.statusLabel = new System.Windows.Forms.Label();
            this.statusValueLabel = new System.Windows.Forms.Label();
            this.enableCheckBox = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // controllerLabel
            // 
            this.controllerLabel.AutoSize = true;
            this.controllerLabel.Location = new System.Drawing.Point(12, 12);
            this.controllerLabel.TabIndex = 0;
            this.controllerLabel.Text = "Controller:";
            this.controllerLabel.Name = "controllerLabel";
            // 
            // controllerValueLabel
            // 
            this.controllerValueLabel.AutoEllipsis = true;
            this.controllerValueLabel.Location = new System.Drawing.Point(120, 12);
            this.controllerValueLabel.Size = new System.Drawing.Size(190, 17);
            this.controllerValueLabel.TabIndex = 1;
            this.controllerValueLabel.Name = "controllerValueLabel";
            // 
            // volumeLabel
            // 
            this.volumeLabel.AutoSize = true;
            this.volumeLabel.Location = new System.Drawing.Point(12, 36);
            this.volumeLabel.TabIndex = 2;
            this.volumeLabel.Text = "Volume:";
            this.volumeLabel.Name = "volumeLabel";
            // 
            // volumeValueLabel
            // 
            this.volumeValueLabel.AutoEllipsis = true;
            this.volumeValueLabel.Location = new System.Drawing.Point(120, 36);
            this.volumeValueLabel.Size = new System.Drawing.Size(190, 17);
            this.volumeValueLabel.TabIndex = 3;
            this.volumeValueLabel.Name = "volumeValueLabel";
            // 
            // statusLabel
            // 
            this.statusLabel.AutoSize = true;
            this.statusLabel.Location = new System.Drawing.Point(12, 60);
            this.statusLabel.TabIndex = 4;
            this.statusLabel.Text = "Dedupe status:";
            this.statusLabel.Name = "statusLabel";
            // 
            // statusValueLabel
            // 
            this.statusValueLabel.AutoEllipsis = true;
            this.statusValueLabel.Location = new System.Drawing.Point(120, 60);
            this.statusValueLabel.Size = new System.Drawing.Size(190, 17);
            this.statusValueLabel.TabIndex = 5;
            this.statusValueLabel.Name = "statusValueLabel";
            // 
            // enableCheckBox
            // 
            this.enableCheckBox.AutoSize = true;
            this.enableCheckBox.Location = new System.Drawing.Point(15, 88);
            this.enableCheckBox.TabIndex = 6;
            this.enableCheckBox.Text = "Enable deduplication";
            this.enableCheckBox.UseVisualStyleBackColor = true;
            this.enableCheckBox.Name = "enableCheckBox";
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(154, 124);
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 7;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Name = "okButton";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(235, 124);
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 8;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Name = "cancelButton";
            // 
            // VolumeDedupeSettingsDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(322, 159);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Volume Deduplication Settings";
            this.Controls.Add(this.controllerLabel);
            this.Controls.Add(this.controllerValueLabel);
            this.Controls.Add(this.volumeLabel);
            this.Controls.Add(this.volumeValueLabel);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.statusValueLabel);
            this.Controls.Add(this.enableCheckBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Name = "VolumeDedupeSettingsDialog";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label controllerLabel;
        private System.Windows.Forms.Label controllerValueLabel;
        private System.Windows.Forms.Label volumeLabel;
        private System.Windows.Forms.Label volumeValueLabel;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.Label statusValueLabel;
        private System.Windows.Forms.CheckBox enableCheckBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
