namespace IPProxyScraper
{
    partial class Form1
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
            this.websitesTextBox = new System.Windows.Forms.TextBox();
            this.scrapeButton = new System.Windows.Forms.Button();
            this.proxiesTextBox = new System.Windows.Forms.TextBox();
            this.resultLabel = new System.Windows.Forms.Label();
            this.tickPictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.tickPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // websitesTextBox
            // 
            this.websitesTextBox.Location = new System.Drawing.Point(12, 12);
            this.websitesTextBox.Multiline = true;
            this.websitesTextBox.Name = "websitesTextBox";
            this.websitesTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.websitesTextBox.Size = new System.Drawing.Size(360, 120);
            this.websitesTextBox.TabIndex = 0;
            // 
            // scrapeButton
            // 
            this.scrapeButton.Image = global::IPProxyScraper.Properties.Resources.folder_blue_globe_aqua;
            this.scrapeButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.scrapeButton.Location = new System.Drawing.Point(378, 12);
            this.scrapeButton.Name = "scrapeButton";
            this.scrapeButton.Size = new System.Drawing.Size(110, 42);
            this.scrapeButton.TabIndex = 1;
            this.scrapeButton.Text = "Scrape";
            this.scrapeButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.scrapeButton.UseVisualStyleBackColor = true;
            this.scrapeButton.Click += new System.EventHandler(this.scrapeButton_Click);
            // 
            // proxiesTextBox
            // 
            this.proxiesTextBox.Location = new System.Drawing.Point(12, 138);
            this.proxiesTextBox.Multiline = true;
            this.proxiesTextBox.Name = "proxiesTextBox";
            this.proxiesTextBox.ReadOnly = true;
            this.proxiesTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.proxiesTextBox.Size = new System.Drawing.Size(360, 220);
            this.proxiesTextBox.TabIndex = 2;
            // 
            // resultLabel
            // 
            this.resultLabel.AutoSize = true;
            this.resultLabel.Location = new System.Drawing.Point(378, 138);
            this.resultLabel.Name = "resultLabel";
            this.resultLabel.Size = new System.Drawing.Size(0, 13);
            this.resultLabel.TabIndex = 3;
            // 
            // tickPictureBox
            // 
            this.tickPictureBox.Image = global::IPProxyScraper.Properties.Resources._1374154499_tick;
            this.tickPictureBox.Location = new System.Drawing.Point(378, 60);
            this.tickPictureBox.Name = "tickPictureBox";
            this.tickPictureBox.Size = new System.Drawing.Size(32, 32);
            this.tickPictureBox.TabIndex = 4;
            this.tickPictureBox.TabStop = false;
            this.tickPictureBox.Visible = false;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 370);
            this.Controls.Add(this.tickPictureBox);
            this.Controls.Add(this.resultLabel);
            this.Controls.Add(this.proxiesTextBox);
            this.Controls.Add(this.scrapeButton);
            this.Controls.Add(this.websitesTextBox);
            this.Name = "Form1";
            this.Text = "IPProxyScraper";
            ((System.ComponentModel.ISupportInitialize)(this.tickPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox websitesTextBox;
        private System.Windows.Forms.Button scrapeButton;
        private System.Windows.Forms.TextBox proxiesTextBox;
        private System.Windows.Forms.Label resultLabel;
        private System.Windows.Forms.PictureBox tickPictureBox;
    }
}
