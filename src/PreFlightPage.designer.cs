using DevLib.Controls;
namespace WizardPages
{
    partial class PreFlightPage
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
            this.Line1 = new System.Windows.Forms.Label();

            this.pnlHeader.SuspendLayout();
            this.pnlContent.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Icon)).BeginInit();
            this.SuspendLayout();

            // 
            // pnlContent
            // 
            this.pnlContent.Controls.Add(this.Line1);


            // 
            // Header1
            // 
            this.Header1.Text = "Setup";

            // 
            // Next button
            // 
            this.btnNext.FlatAppearance.BorderSize = 0;
            this.btnNext.Text = "&Retry";

            // 
            // Cancel button
            // 
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.Visible = true;

            // 
            // Finish button
            // 
            this.btnFinish.FlatAppearance.BorderSize = 0;

            // 
            // Previous button
            // 
            this.btnPrevious.FlatAppearance.BorderSize = 0;
            this.btnPrevious.Visible = false;


            // 
            // Line1
            // 
            this.Line1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Line1.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Line1.Location = new System.Drawing.Point(15, 15);
            this.Line1.Name = "Line1";
            this.Line1.Size = new System.Drawing.Size(665, 280);
            this.Line1.TabIndex = 0;
            this.Line1.Text = "Line1";

            
            // 
            // PreFlightPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "PreFlightPage";
            this.pnlHeader.ResumeLayout(false);
            this.pnlContent.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Icon)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label Line1;
    }
}
