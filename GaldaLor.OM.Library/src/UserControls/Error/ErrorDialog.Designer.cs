namespace GaldaLor.OM.Library.UserControls.Error
{
    partial class ErrorDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorDialog));
            this.MainSplitContainer = new System.Windows.Forms.SplitContainer();
            this.panelSeparator = new System.Windows.Forms.Panel();
            this.errorPanel = new System.Windows.Forms.Panel();
            this.messageText = new System.Windows.Forms.RichTextBox();
            this.btnFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.btnToggle = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.detailsPanel = new System.Windows.Forms.Panel();
            this.detailsButtonFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnPrev = new System.Windows.Forms.Button();
            this.detailsGroupBox = new System.Windows.Forms.GroupBox();
            this.errorDetailsText = new System.Windows.Forms.Panel();
            this.linkStackTrace = new System.Windows.Forms.LinkLabel();
            this.detailText = new System.Windows.Forms.TextBox();
            this.MainSplitContainer.Panel1.SuspendLayout();
            this.MainSplitContainer.Panel2.SuspendLayout();
            this.MainSplitContainer.SuspendLayout();
            this.errorPanel.SuspendLayout();
            this.btnFlowLayoutPanel.SuspendLayout();
            this.detailsPanel.SuspendLayout();
            this.detailsButtonFlowLayoutPanel.SuspendLayout();
            this.detailsGroupBox.SuspendLayout();
            this.errorDetailsText.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainSplitContainer
            // 
            resources.ApplyResources(this.MainSplitContainer, "MainSplitContainer");
            this.MainSplitContainer.Name = "MainSplitContainer";
            // 
            // MainSplitContainer.Panel1
            // 
            this.MainSplitContainer.Panel1.Controls.Add(this.panelSeparator);
            this.MainSplitContainer.Panel1.Controls.Add(this.errorPanel);
            resources.ApplyResources(this.MainSplitContainer.Panel1, "MainSplitContainer.Panel1");
            // 
            // MainSplitContainer.Panel2
            // 
            this.MainSplitContainer.Panel2.Controls.Add(this.detailsPanel);
            // 
            // panelSeparator
            // 
            this.panelSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.panelSeparator, "panelSeparator");
            this.panelSeparator.Name = "panelSeparator";
            // 
            // errorPanel
            // 
            this.errorPanel.Controls.Add(this.messageText);
            this.errorPanel.Controls.Add(this.btnFlowLayoutPanel);
            this.errorPanel.Controls.Add(this.label1);
            resources.ApplyResources(this.errorPanel, "errorPanel");
            this.errorPanel.Name = "errorPanel";
            // 
            // messageText
            // 
            this.messageText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.messageText, "messageText");
            this.messageText.Name = "messageText";
            this.messageText.ReadOnly = true;
            // 
            // btnFlowLayoutPanel
            // 
            this.btnFlowLayoutPanel.Controls.Add(this.btnToggle);
            this.btnFlowLayoutPanel.Controls.Add(this.btnOk);
            resources.ApplyResources(this.btnFlowLayoutPanel, "btnFlowLayoutPanel");
            this.btnFlowLayoutPanel.Name = "btnFlowLayoutPanel";
            // 
            // btnToggle
            // 
            resources.ApplyResources(this.btnToggle, "btnToggle");
            this.btnToggle.Name = "btnToggle";
            this.btnToggle.UseVisualStyleBackColor = true;
            this.btnToggle.Click += new System.EventHandler(this.btnToggle_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Image = global::GaldaLor.OM.Library.Properties.Resources.ErrorMessageLarge;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // detailsPanel
            // 
            this.detailsPanel.Controls.Add(this.detailsButtonFlowLayoutPanel);
            this.detailsPanel.Controls.Add(this.detailsGroupBox);
            resources.ApplyResources(this.detailsPanel, "detailsPanel");
            this.detailsPanel.Name = "detailsPanel";
            // 
            // detailsButtonFlowLayoutPanel
            // 
            this.detailsButtonFlowLayoutPanel.Controls.Add(this.btnNext);
            this.detailsButtonFlowLayoutPanel.Controls.Add(this.btnPrev);
            resources.ApplyResources(this.detailsButtonFlowLayoutPanel, "detailsButtonFlowLayoutPanel");
            this.detailsButtonFlowLayoutPanel.Name = "detailsButtonFlowLayoutPanel";
            // 
            // btnNext
            // 
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.Name = "btnNext";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnPrev
            // 
            resources.ApplyResources(this.btnPrev, "btnPrev");
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.UseVisualStyleBackColor = true;
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // detailsGroupBox
            // 
            this.detailsGroupBox.Controls.Add(this.errorDetailsText);
            resources.ApplyResources(this.detailsGroupBox, "detailsGroupBox");
            this.detailsGroupBox.Name = "detailsGroupBox";
            this.detailsGroupBox.TabStop = false;
            // 
            // errorDetailsText
            // 
            this.errorDetailsText.Controls.Add(this.linkStackTrace);
            this.errorDetailsText.Controls.Add(this.detailText);
            resources.ApplyResources(this.errorDetailsText, "errorDetailsText");
            this.errorDetailsText.Name = "errorDetailsText";
            // 
            // linkStackTrace
            // 
            resources.ApplyResources(this.linkStackTrace, "linkStackTrace");
            this.linkStackTrace.Name = "linkStackTrace";
            this.linkStackTrace.TabStop = true;
            this.linkStackTrace.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkStackTrace_LinkClicked);
            // 
            // detailText
            // 
            this.detailText.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.detailText, "detailText");
            this.detailText.Name = "detailText";
            this.detailText.ReadOnly = true;
            // 
            // ErrorDialog
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.MainSplitContainer);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ErrorDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.TopMost = true;
            this.MainSplitContainer.Panel1.ResumeLayout(false);
            this.MainSplitContainer.Panel2.ResumeLayout(false);
            this.MainSplitContainer.ResumeLayout(false);
            this.errorPanel.ResumeLayout(false);
            this.btnFlowLayoutPanel.ResumeLayout(false);
            this.btnFlowLayoutPanel.PerformLayout();
            this.detailsPanel.ResumeLayout(false);
            this.detailsButtonFlowLayoutPanel.ResumeLayout(false);
            this.detailsGroupBox.ResumeLayout(false);
            this.errorDetailsText.ResumeLayout(false);
            this.errorDetailsText.PerformLayout();
            this.ResumeLayout(false);
        }



        #endregion

        private System.Windows.Forms.Panel errorPanel;
        private System.Windows.Forms.Panel detailsPanel;
        private System.Windows.Forms.GroupBox detailsGroupBox;
        private System.Windows.Forms.LinkLabel linkStackTrace;
        private System.Windows.Forms.TextBox detailText;
        private System.Windows.Forms.SplitContainer MainSplitContainer;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnToggle;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.FlowLayoutPanel btnFlowLayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel detailsButtonFlowLayoutPanel;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnPrev;
        private System.Windows.Forms.Panel errorDetailsText;
        private System.Windows.Forms.Panel panelSeparator;
        private System.Windows.Forms.RichTextBox messageText;

        
    }
}
