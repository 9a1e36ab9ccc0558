using DevLib.Controls;
namespace WizardPages
{
    partial class OfferPage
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.RichTextLine1 = new DevLib.Controls.RichTextLabel();
            this.RichTextLine2 = new DevLib.Controls.RichTextLabel();
            this.Line1 = new System.Windows.Forms.Label();
            this.Line2 = new System.Windows.Forms.Label();
            this.Line3 = new System.Windows.Forms.Label();
            this.Line4 = new System.Windows.Forms.Label();
            this.No = new System.Windows.Forms.RadioButton();
            this.Yes = new DevLib.Controls.RadioButtonEx();
            this.btnSkip = new DevLib.Controls.ButtonEx();
            this.Link1 = new DevLib.Controls.LinkLabelEx();
            this.Link2 = new DevLib.Controls.LinkLabelEx();
            this.skipLinkLabel = new System.Windows.Forms.LinkLabel();
            this.Accept = new DevLib.Controls.CheckBoxEx();
            this.LicenseBox = new System.Windows.Forms.RichTextBox();
            this.btnYes = new ButtonEx();
            this.btnNo = new ButtonEx();
            
            this.pnlHeader.SuspendLayout();
            this.pnlContent.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Icon)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlContent
            // 

            this.pnlContent.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlContent.Controls.Add(this.btnNo);
            this.pnlContent.Controls.Add(this.btnYes);
            this.pnlContent.Controls.Add(this.LicenseBox);
            this.pnlContent.Controls.Add(this.Line4);
            this.pnlContent.Controls.Add(this.Line3);
            this.pnlContent.Controls.Add(this.Line2);
            this.pnlContent.Controls.Add(this.Line1);
            this.pnlContent.Controls.Add(this.RichTextLine2);
            this.pnlContent.Controls.Add(this.No);
            this.pnlContent.Controls.Add(this.Yes);
            this.pnlContent.Controls.Add(this.RichTextLine1);
            this.pnlContent.Controls.Add(this.Link1);
            this.pnlContent.Controls.Add(this.Link2);
            this.pnlContent.Controls.Add(this.Accept);
            this.pnlContent.Margin = new System.Windows.Forms.Padding(2);
            this.pnlContent.MinimumSize = new System.Drawing.Size(0, 0);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.skipLinkLabel);
            this.pnlButtons.Controls.Add(this.btnSkip);
            this.pnlButtons.Controls.SetChildIndex(this.Separator2, 0);
            this.pnlButtons.Controls.SetChildIndex(this.btnNext, 0);
            this.pnlButtons.Controls.SetChildIndex(this.btnCancel, 0);
            this.pnlButtons.Controls.SetChildIndex(this.btnFinish, 0);
            this.pnlButtons.Controls.SetChildIndex(this.btnPrevious, 0);
            this.pnlButtons.Controls.SetChildIndex(this.btnSkip, 0);
            this.pnlButtons.Controls.SetChildIndex(this.skipLinkLabel, 0);
            // 
            // Next button
            // 
            this.btnNext.FlatAppearance.BorderSize = 0;
            // 
            // Cancel button
            // 
            this.btnCancel.FlatAppearance.BorderSize = 0;
            // 
            // Finish button
            // 
            this.btnFinish.FlatAppearance.BorderSize = 0;
            // 
            // Previous button
            // 
            this.btnPrevious.FlatAppearance.BorderSize = 0;
            // 
            // RichTextLine1
            // 
            this.RichTextLine1.AutoSize = true;
            this.RichTextLine1.BackColor = System.Drawing.Color.Transparent;
            this.RichTextLine1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.RichTextLine1.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RichTextLine1.Location = new System.Drawing.Point(20, 10);
            this.RichTextLine1.Margin = new System.Windows.Forms.Padding(0);
            this.RichTextLine1.Name = "RichTextLine1";
            this.RichTextLine1.ReadOnly = true;
            this.RichTextLine1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.RichTextLine1.Size = new System.Drawing.Size(55, 31);
            this.RichTextLine1.SupportTransparentBackground = false;
            this.RichTextLine1.TabIndex = 13;
            this.RichTextLine1.TabStop = false;
            this.RichTextLine1.Text = "RichTextLine1";
            this.RichTextLine1.Visible = false;
            // 
            // RichTextLine2
            // 
            this.RichTextLine2.AutoSize = true;
            this.RichTextLine2.BackColor = System.Drawing.Color.Transparent;
            this.RichTextLine2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.RichTextLine2.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RichTextLine2.Location = new System.Drawing.Point(20, 40);
            this.RichTextLine2.Margin = new System.Windows.Forms.Padding(0);
            this.RichTextLine2.Name = "RichTextLine2";
            this.RichTextLine2.ReadOnly = true;
            this.RichTextLine2.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.RichTextLine2.Size = new System.Drawing.Size(39, 23);
            this.RichTextLine2.SupportTransparentBackground = false;
            this.RichTextLine2.TabIndex = 10;
            this.RichTextLine2.TabStop = false;
            this.RichTextLine2.Text = "RichTextLine2";
            this.RichTextLine2.Visible = false;
            // 
            // Line1
            // 
            this.Line1.AutoSize = true;
            this.Line1.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Line1.Location = new System.Drawing.Point(20, 60);
            this.Line1.Margin = new System.Windows.Forms.Padding(0);
            this.Line1.Name = "Line1";
            this.Line1.Size = new System.Drawing.Size(42, 19);
            this.Line1.TabIndex = 12;
            this.Line1.Text = "Line1";
            this.Line1.Visible = false;
            // 
            // Line2
            // 
            this.Line2.AutoSize = true;
            this.Line2.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Line2.Location = new System.Drawing.Point(20, 60);
            this.Line2.Margin = new System.Windows.Forms.Padding(0);
            this.Line2.Name = "Line2";
            this.Line2.Size = new System.Drawing.Size(42, 19);
            this.Line2.TabIndex = 12;
            this.Line2.Text = "Line2";
            this.Line2.Visible = false;
            // 
            // Line3
            // 
            this.Line3.AutoSize = true;
            this.Line3.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Line3.Location = new System.Drawing.Point(20, 60);
            this.Line3.Margin = new System.Windows.Forms.Padding(0);
            this.Line3.Name = "Line3";
            this.Line3.Size = new System.Drawing.Size(42, 19);
            this.Line3.TabIndex = 12;
            this.Line3.Text = "Line3";
            this.Line3.Visible = false;
            // 
            // Line4
            // 
            this.Line4.AutoSize = true;
            this.Line4.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Line4.Location = new System.Drawing.Point(20, 60);
            this.Line4.Margin = new System.Windows.Forms.Padding(0);
            this.Line4.Name = "Line4";
            this.Line4.Size = new System.Drawing.Size(42, 19);
            this.Line4.TabIndex = 12;
            this.Line4.Text = "Line4";
            this.Line4.Visible = false;
            // 
            // No
            // 
            this.No.AutoSize = true;
            this.No.BackColor = System.Drawing.Color.Transparent;
            this.No.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.No.ForeColor = System.Drawing.SystemColors.ControlText;
            this.No.Location = new System.Drawing.Point(20, 160);
            this.No.Margin = new System.Windows.Forms.Padding(0);
            this.No.Name = "No";
            this.No.Size = new System.Drawing.Size(45, 23);
            this.No.TabIndex = 4;
            this.No.Text = "No";
            this.No.UseVisualStyleBackColor = false;
            this.No.Visible = false;
            this.No.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);

            // 
            // Yes
            // 
            this.Yes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Yes.BackColor = System.Drawing.Color.Transparent;
            this.Yes.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.Yes.CheckedCommandLine = null;
            this.Yes.Checked = true;
            this.Yes.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.Yes.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Yes.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Yes.IsOfferAcceptControl = true;
            this.Yes.Location = new System.Drawing.Point(20, 120);
            this.Yes.Margin = new System.Windows.Forms.Padding(0);
            this.Yes.Name = "Yes";
            this.Yes.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Yes.Size = new System.Drawing.Size(592, 41);
            this.Yes.TabIndex = 3;
            this.Yes.TabStop = true;
            this.Yes.Text = "Yes";
            this.Yes.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.Yes.UncheckedCommandLine = null;
            this.Yes.UseVisualStyleBackColor = false;
            this.Yes.Visible = false;
            this.Yes.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);

            // 
            // btnSkip
            // 
            this.btnSkip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));

            this.btnSkip.BackColor = System.Drawing.Color.Gold;
            this.btnSkip.CornerRadius = 0D;
            this.btnSkip.FlatAppearance.BorderSize = 0;
            this.btnSkip.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSkip.FocusBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(71)))), ((int)(((byte)(0)))));
            this.btnSkip.FocusBorderThickness = 1F;
            this.btnSkip.FocusOffset = 5;
            this.btnSkip.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSkip.Location = new System.Drawing.Point(143, 20);
            this.btnSkip.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnSkip.Name = "btnSkip";
            this.btnSkip.ShowFocusOffset = true;
            this.btnSkip.Size = new System.Drawing.Size(120, 39);
            this.btnSkip.TabIndex = 1;
            this.btnSkip.Text = "&Skip";
            this.btnSkip.UseVisualStyleBackColor = false;
            this.btnSkip.Visible = false;
            this.btnSkip.Click += new System.EventHandler(this.BtnSkip_Click);
            // 
            // Link1
            // 
            this.Link1.BackColor = System.Drawing.Color.Transparent;
            this.Link1.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Link1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Link1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.Link1.LinkColor = System.Drawing.Color.Blue;
            this.Link1.Location = new System.Drawing.Point(20, 180);
            this.Link1.Margin = new System.Windows.Forms.Padding(0);
            this.Link1.Name = "Link1";
            this.Link1.ShowTooltip = true;
            this.Link1.Size = new System.Drawing.Size(459, 60);
            this.Link1.SkipLaunchingUrl = false;
            this.Link1.TabIndex = 0;
            this.Link1.Text = "Link1";
            this.Link1.TooltipDuration = 3000;
            this.Link1.Visible = false;
            // 
            // Link2
            // 
            this.Link2.BackColor = System.Drawing.Color.Transparent;
            this.Link2.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Link2.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.Link2.LinkColor = System.Drawing.Color.Blue;
            this.Link2.Location = new System.Drawing.Point(20, 260);
            this.Link2.Margin = new System.Windows.Forms.Padding(0);
            this.Link2.Name = "Link2";
            this.Link2.ShowTooltip = true;
            this.Link2.Size = new System.Drawing.Size(410, 40);
            this.Link2.SkipLaunchingUrl = false;
            this.Link2.TabIndex = 11;
            this.Link2.Text = "Link2";
            this.Link2.TooltipDuration = 3000;
            this.Link2.Visible = false;
            // 
            // skipLinkLabel
            // 
            this.skipLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.skipLinkLabel.AutoSize = true;
            this.skipLinkLabel.Location = new System.Drawing.Point(500, 30);
            this.skipLinkLabel.Name = "skipLinkLabel";
            this.skipLinkLabel.Size = new System.Drawing.Size(28, 13);
            this.skipLinkLabel.TabIndex = 4;
            this.skipLinkLabel.TabStop = true;
            this.skipLinkLabel.Text = "Skip";
            this.skipLinkLabel.Visible = false;
            this.skipLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SkipLinkLabel_LinkClicked);
            // 
            // Accept
            // 
            this.Accept.AutoSize = true;
            this.Accept.Checked = true;
            this.Accept.CheckedCommandLine = null;
            this.Accept.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Accept.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.Accept.IsOfferAcceptControl = true;
            this.Accept.Location = new System.Drawing.Point(20, 242);
            this.Accept.Margin = new System.Windows.Forms.Padding(2);
            this.Accept.Name = "Accept";
            this.Accept.Size = new System.Drawing.Size(66, 18);
            this.Accept.TabIndex = 14;
            this.Accept.Text = "Accept";
            this.Accept.UncheckedCommandLine = null;
            this.Accept.UseVisualStyleBackColor = true;
            this.Accept.Visible = false;
            // 
            // LicenseBox
            // 
            this.LicenseBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LicenseBox.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LicenseBox.Location = new System.Drawing.Point(12, 80);
            this.LicenseBox.Margin = new System.Windows.Forms.Padding(0);
            this.LicenseBox.Name = "LicenseBox";
            this.LicenseBox.ReadOnly = true;
            this.LicenseBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
            this.LicenseBox.Size = new System.Drawing.Size(810, 104);
            this.LicenseBox.TabIndex = 15;
            this.LicenseBox.Text = "";
            this.LicenseBox.Visible = false;
            this.LicenseBox.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.LicenseBox_LinkClicked);

            // btnYes
            // 
            this.btnYes.CornerRadius = 0;
            this.btnYes.FocusBorderColor = System.Drawing.SystemColors.ControlText;
            this.btnYes.FocusBorderThickness = 1F;
            this.btnYes.FocusOffset = 5;
            this.btnYes.Location = new System.Drawing.Point(24, 195);
            this.btnYes.Name = "btnYes";
            this.btnYes.ShowFocusOffset = true;
            this.btnYes.Size = new System.Drawing.Size(248, 28);
            this.btnYes.TabIndex = 16;
            this.btnYes.Text = "Continue and install {OfferName}";
            this.btnYes.UseVisualStyleBackColor = true;
            this.btnYes.Visible = false;
            this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
            // 
            // btnNo
            // 
            this.btnNo.CornerRadius = 0;
            this.btnNo.FocusBorderColor = System.Drawing.SystemColors.ControlText;
            this.btnNo.FocusBorderThickness = 1F;
            this.btnNo.FocusOffset = 5;
            this.btnNo.Location = new System.Drawing.Point(24, 229);
            this.btnNo.Name = "btnNo";
            this.btnNo.ShowFocusOffset = true;
            this.btnNo.Size = new System.Drawing.Size(248, 28);
            this.btnNo.TabIndex = 17;
            this.btnNo.Text = "No Thanks";
            this.btnNo.UseVisualStyleBackColor = true;
            this.btnNo.Visible = false;
            this.btnNo.Click += new System.EventHandler(this.btnNo_Click);

            // 
            // OfferPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "OfferPage";
            this.pnlHeader.ResumeLayout(false);
            this.pnlContent.ResumeLayout(false);
            this.pnlContent.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.pnlButtons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Icon)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        protected System.Windows.Forms.Label Line1;
        protected System.Windows.Forms.Label Line2;
        protected System.Windows.Forms.Label Line3;
        protected System.Windows.Forms.Label Line4;
        protected RadioButtonEx Yes;
        protected System.Windows.Forms.RadioButton No;
        protected ButtonEx btnSkip;
        private ButtonEx btnNo;
        protected LinkLabelEx Link2;
        protected RichTextLabel RichTextLine2;
        protected RichTextLabel RichTextLine1;
        private System.Windows.Forms.LinkLabel skipLinkLabel;
        private CheckBoxEx Accept;
        private System.Windows.Forms.RichTextBox LicenseBox;
        protected LinkLabelEx Link1;
        private ButtonEx btnYes;
    }
}
