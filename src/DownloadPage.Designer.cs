namespace WizardPages
{
   partial class DownloadPage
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
         this.ProgressBar1 = new System.Windows.Forms.ProgressBar();
         this.Line1 = new System.Windows.Forms.Label();
         this.Line2 = new System.Windows.Forms.Label();
         this.animationControl1 = new DevLib.Controls.AnimationControl();
         this.Line3 = new System.Windows.Forms.Label();
         this.Percentage = new System.Windows.Forms.Label();
         this.BytesProgress = new System.Windows.Forms.Label();
         this.pnlHeader.SuspendLayout();
         this.pnlContent.SuspendLayout();
         this.pnlButtons.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.Icon)).BeginInit();
         this.SuspendLayout();
         // 
         // pnlContent
         // 
         this.pnlContent.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
         this.pnlContent.Controls.Add(this.BytesProgress);
         this.pnlContent.Controls.Add(this.Percentage);
         this.pnlContent.Controls.Add(this.Line2);
         this.pnlContent.Controls.Add(this.Line1);
         this.pnlContent.Controls.Add(this.ProgressBar1);
         this.pnlContent.Controls.Add(this.animationControl1);
         // 
         // pnlButtons
         // 
         this.pnlButtons.Controls.Add(this.Line3);
         this.pnlButtons.Controls.SetChildIndex(this.btnOpenFolder, 0);
         this.pnlButtons.Controls.SetChildIndex(this.Separator2, 0);
         this.pnlButtons.Controls.SetChildIndex(this.btnNext, 0);
         this.pnlButtons.Controls.SetChildIndex(this.btnCancel, 0);
         this.pnlButtons.Controls.SetChildIndex(this.btnFinish, 0);
         this.pnlButtons.Controls.SetChildIndex(this.btnPrevious, 0);
         this.pnlButtons.Controls.SetChildIndex(this.Line3, 0);
         // 
         // Header1
         // 
         this.Header1.Text = "Installing {0}";
         // 
         // btnNext
         // 
         this.btnNext.FlatAppearance.BorderSize = 0;
         this.btnNext.Visible = false;
         // 
         // btnCancel
         // 
         this.btnCancel.FlatAppearance.BorderSize = 0;
         this.btnCancel.Visible = true;
         // 
         // btnFinish
         // 
         this.btnFinish.FlatAppearance.BorderSize = 0;
         // 
         // btnPrevious
         // 
         this.btnPrevious.FlatAppearance.BorderSize = 0;
         this.btnPrevious.Visible = false;
         // 
         // btnOpenFolder
         // 
         this.btnOpenFolder.FlatAppearance.BorderSize = 0;
         // 
         // ProgressBar1
         // 
         this.ProgressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.ProgressBar1.Cursor = System.Windows.Forms.Cursors.Arrow;
         this.ProgressBar1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(84)))), ((int)(((byte)(105)))));
         this.ProgressBar1.Location = new System.Drawing.Point(20, 125);
         this.ProgressBar1.Margin = new System.Windows.Forms.Padding(0);
         this.ProgressBar1.MarqueeAnimationSpeed = 6;
         this.ProgressBar1.Maximum = 130;
         this.ProgressBar1.Name = "ProgressBar1";
         this.ProgressBar1.Size = new System.Drawing.Size(660, 30);
         this.ProgressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
         this.ProgressBar1.TabIndex = 4;
         this.ProgressBar1.Value = 50;
         // 
         // Line1
         // 
         this.Line1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.Line1.BackColor = System.Drawing.Color.Transparent;
         this.Line1.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.Line1.ForeColor = System.Drawing.SystemColors.ControlText;
         this.Line1.Location = new System.Drawing.Point(30, 25);
         this.Line1.Margin = new System.Windows.Forms.Padding(0);
         this.Line1.Name = "Line1";
         this.Line1.Size = new System.Drawing.Size(990, 28);
         this.Line1.TabIndex = 5;
         this.Line1.Text = "Please wait while Setup installs {0} on your computer.";
         // 
         // Line2
         // 
         this.Line2.BackColor = System.Drawing.Color.Transparent;
         this.Line2.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.Line2.Location = new System.Drawing.Point(30, 228);
         this.Line2.Margin = new System.Windows.Forms.Padding(0);
         this.Line2.Name = "Line2";
         this.Line2.Size = new System.Drawing.Size(990, 25);
         this.Line2.TabIndex = 6;
         this.Line2.Text = "Line2";
         this.Line2.Visible = false;
         // 
         // animationControl1
         // 
         this.animationControl1.AnimationTime = 50;
         this.animationControl1.BackColor = System.Drawing.SystemColors.ButtonShadow;
         this.animationControl1.Location = new System.Drawing.Point(27, 66);
         this.animationControl1.Name = "animationControl1";
         this.animationControl1.Size = new System.Drawing.Size(270, 143);
         this.animationControl1.TabIndex = 7;
         this.animationControl1.Text = "animationControl1";
         this.animationControl1.ViewTime = 3000;
         this.animationControl1.Visible = false;
         // 
         // Line3
         // 
         this.Line3.BackColor = System.Drawing.Color.Transparent;
         this.Line3.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.Line3.Location = new System.Drawing.Point(242, 48);
         this.Line3.Margin = new System.Windows.Forms.Padding(0);
         this.Line3.Name = "Line3";
         this.Line3.Size = new System.Drawing.Size(258, 25);
         this.Line3.TabIndex = 7;
         this.Line3.Text = "label1";
         this.Line3.Visible = false;
         // 
         // Percentage
         // 
         this.Percentage.BackColor = System.Drawing.Color.Transparent;
         this.Percentage.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.Percentage.Location = new System.Drawing.Point(600, 164);
         this.Percentage.Margin = new System.Windows.Forms.Padding(0);
         this.Percentage.Name = "Percentage";
         this.Percentage.Size = new System.Drawing.Size(80, 30);
         this.Percentage.TabIndex = 6;
         this.Percentage.Text = "--%";
         this.Percentage.TextAlign = System.Drawing.ContentAlignment.TopRight;
         // 
         // BytesProgress
         // 
         this.BytesProgress.BackColor = System.Drawing.Color.Transparent;
         this.BytesProgress.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.BytesProgress.Location = new System.Drawing.Point(16, 164);
         this.BytesProgress.Margin = new System.Windows.Forms.Padding(0);
         this.BytesProgress.Name = "BytesProgress";
         this.BytesProgress.Size = new System.Drawing.Size(552, 25);
         this.BytesProgress.TabIndex = 8;
         // 
         // DownloadPage
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
         this.Name = "DownloadPage";
         this.pnlHeader.ResumeLayout(false);
         this.pnlHeader.PerformLayout();
         this.pnlContent.ResumeLayout(false);
         this.pnlButtons.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.Icon)).EndInit();
         this.ResumeLayout(false);
      }

      #endregion

      private System.Windows.Forms.ProgressBar ProgressBar1;
      private System.Windows.Forms.Label Line1;
      private System.Windows.Forms.Label Line2;
      private DevLib.Controls.AnimationControl animationControl1;
      private System.Windows.Forms.Label Line3;
      private System.Windows.Forms.Label Percentage;
      private System.Windows.Forms.Label BytesProgress;
   }
}
