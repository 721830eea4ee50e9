namespace GaldaLor.OM.Storage.Tasks
{
    partial class VolumeAutosizeSettingsDialog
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
            this.currentSizeLabel = new System.Windows.Forms.Label();
            this.currentSizeValueLabel = new System.Windows.Forms.Label();
            this.enableCheckBox = new System.Windows.Forms.CheckBox();
            this.maxSizeLabel = new System.Windows.Forms.Label();
            this.maxSizeTextBox = new System.Windows.Forms.TextBox();
            this.maxSizeUnitComboBox = new System.Windows.Forms.ComboBox();
            this.incrementLabel = new System.Windows.Forms.Label();
            this.incrementTextBox = new System.Windows.Forms.TextBox();
            this.incrementUnitComboBox = new System.Windows.Forms.ComboBox();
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
            // currentSizeLabel
            // 
            this.currentSizeLabel.AutoSize = true;
            this.currentSizeLabel.Location = new System.Drawing.Point(12, 60);
            this.currentSizeLabel.TabIndex = 4;
            this.currentSizeLabel.Text = "Current size:";
            this.currentSizeLabel.Name = "currentSizeLabel";
            // 
            // currentSizeValueLabel
            // 
            this.currentSizeValueLabel.AutoEllipsis = true;
            this.currentSizeValueLabel.Location = new System.Drawing.Point(120, 60);
            this.currentSizeValueLabel.Size = new System.Drawing.Size(190, 17);
            this.currentSizeValueLabel.TabIndex = 5;
            this.currentSizeValueLabel.Name = "currentSizeValueLabel";
            // 
            // enableCheckBox
            // 
            this.enableCheckBox.AutoSize = true;
            this.enableCheckBox.Location = new System.Drawing.Point(15, 88);
            this.enableCheckBox.TabIndex = 6;
            this.enableCheckBox.Text = "Enable volume autosize";
            this.enableCheckBox.UseVisualStyleBackColor = true;
            this.enableCheckBox.CheckedChanged += new System.EventHandler(this.enableCheckBox_CheckedChanged);
            this.enableCheckBox.Name = "enableCheckBox";
            // 
            // maxSizeLabel
            // 
            this.maxSizeLabel.AutoSize = true;
            this.maxSizeLabel.Location = new System.Drawing.Point(12, 120);
            this.maxSizeLabel.TabIndex = 7;
            this.maxSizeLabel.Text = "Maximum size:";
            this.maxSizeLabel.Name = "maxSizeLabel";
            // 
            // maxSizeTextBox
            // 
            this.maxSizeTextBox.Location = new System.Drawing.Point(120, 117);
            this.maxSizeTextBox.Size = new System.Drawing.Size(110, 20);
            this.maxSizeTextBox.TabIndex = 8;
            this.maxSizeTextBox.Name = "maxSizeTextBox";
            // 
            // maxSizeUnitComboBox
            // 
            this.maxSizeUnitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.maxSizeUnitComboBox.FormattingEnabled = true;
            this.maxSizeUnitComboBox.Items.AddRange(new object[] {
            "KB",
            "MB",
            "GB",
            "TB"});
            this.maxSizeUnitComboBox.Location = new System.Drawing.Point(236, 117);
            this.maxSizeUnitComboBox.Size = new System.Drawing.Size(64, 21);
            this.maxSizeUnitComboBox.TabIndex = 9;
            this.maxSizeUnitComboBox.Name = "maxSizeUnitComboBox";
            // 
            // incrementLabel
            // 
            this.incrementLabel.AutoSize = true;
            this.incrementLabel.Location = new System.Drawing.Point(12, 150);
            this.incrementLabel.TabIndex = 10;
            this.incrementLabel.Text = "Increment size:";
            this.incrementLabel.Name = "incrementLabel";
            // 
            // incrementTextBox
            // 
            this.incrementTextBox.Location = new System.Drawing.Point(120, 147);
            this.incrementTextBox.Size = new System.Drawing.Size(110, 20);
            this.incrementTextBox.TabIndex = 11;
            this.incrementTextBox.Name = "incrementTextBox";
            // 
            // incrementUnitComboBox
            // 
            this.incrementUnitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.incrementUnitComboBox.FormattingEnabled = true;
            this.incrementUnitComboBox.Items.AddRange(new object[] {
            "KB",
            "MB",
            "GB",
            "TB"});
            this.incrementUnitComboBox.Location = new System.Drawing.Point(236, 147);
            this.incrementUnitComboBox.Size = new System.Drawing.Size(64, 21);
            this.incrementUnitComboBox.TabIndex = 12;
            this.incrementUnitComboBox.Name = "incrementUnitComboBox";
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(154, 186);
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 13;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Name = "okButton";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(235, 186);
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 14;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Name = "cancelButton";
            // 
            // VolumeAutosizeSettingsDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(322, 221);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Volume Autosize Settings";
            this.Controls.Add(this.controllerLabel);
            this.Controls.Add(this.controllerValueLabel);
            this.Controls.Add(this.volumeLabel);
            this.Controls.Add(this.volumeValueLabel);
            this.Controls.Add(this.currentSizeLabel);
            this.Controls.Add(this.currentSizeValueLabel);
            this.Controls.Add(this.enableCheckBox);
            this.Controls.Add(this.maxSizeLabel);
            this.Controls.Add(this.maxSizeTextBox);
            this.Controls.Add(this.maxSizeUnitComboBox);
            this.Controls.Add(this.incrementLabel);
            this.Controls.Add(this.incrementTextBox);
            this.Controls.Add(this.incrementUnitComboBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Name = "VolumeAutosizeSettingsDialog";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label controllerLabel;
        private System.Windows.Forms.Label controllerValueLabel;
        private System.Windows.Forms.Label volumeLabel;
        private System.Windows.Forms.Label volumeValueLabel;
        private System.Windows.Forms.Label currentSizeLabel;
        private System.Windows.Forms.Label currentSizeValueLabel;
        private System.Windows.Forms.CheckBox enableCheckBox;
        private System.Windows.Forms.Label maxSizeLabel;
        private System.Windows.Forms.TextBox maxSizeTextBox;
        private System.Windows.Forms.ComboBox maxSizeUnitComboBox;
        private System.Windows.Forms.Label incrementLabel;
        private System.Windows.Forms.TextBox incrementTextBox;
        private System.Windows.Forms.ComboBox incrementUnitComboBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
