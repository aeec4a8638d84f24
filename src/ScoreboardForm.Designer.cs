namespace Yatzy
{
    partial class ScoreboardForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScoreboardForm));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.buttonAces = new System.Windows.Forms.Button();
            this.buttonTwos = new System.Windows.Forms.Button();
            this.buttonThrees = new System.Windows.Forms.Button();
            this.buttonFours = new System.Windows.Forms.Button();
            this.buttonFives = new System.Windows.Forms.Button();
            this.buttonSixes = new System.Windows.Forms.Button();
            this.buttonBonus = new System.Windows.Forms.Button();
            this.buttonUpperTotal = new System.Windows.Forms.Button();
            this.buttonPair = new System.Windows.Forms.Button();
            this.buttonTwoPair = new System.Windows.Forms.Button();
            this.buttonThreeOf = new System.Windows.Forms.Button();
            this.buttonFourOf = new System.Windows.Forms.Button();
            this.buttonSStr = new System.Windows.Forms.Button();
            this.buttonLStr = new System.Windows.Forms.Button();
            this.buttonFull = new System.Windows.Forms.Button();
            this.buttonChance = new System.Windows.Forms.Button();
            this.buttonYahtzee = new System.Windows.Forms.Button();
            this.buttonLowerTotal = new System.Windows.Forms.Button();
            this.labelPlayer = new System.Windows.Forms.Label();
            this.labelGrandTotal = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(396, 267);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // buttonAces
            // 
            this.buttonAces.FlatAppearance.BorderSize = 0;
            this.buttonAces.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 205, 100);
            this.buttonAces.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LimeGreen;
            this.buttonAces.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAces.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.buttonAces.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.buttonAces.Location = new System.Drawing.Point(129, 50);
            this.buttonAces.Name = "buttonAces";
            this.buttonAces.Size = new System.Drawing.Size(44, 22);
            this.buttonAces.TabIndex = 1;
            this.buttonAces.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.buttonAces.UseVisualStyleBackColor = true;
            this.buttonAces.Enter += new System.EventHandler(this.button_Enter);
            this.buttonAces.MouseClick += new System.Windows.Forms.MouseEventHandler(this.buttonClick);
            // 
            // buttonTwos
            // 
            this.buttonTwos.FlatAppearance.BorderSize = 0;
            this.buttonTwos.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 205, 100);
            this.buttonTwos.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LimeGreen;
            this.buttonTwos.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonTwos.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.buttonTwos.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.buttonTwos.Location = new System.Drawing.Point(129, 73);
            this.buttonTwos.Name = "buttonTwos";
            this.buttonTwos.Size = new System.Drawing.Size(44, 22);
            this.buttonTwos.TabIndex = 2;
            this.buttonTwos.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.buttonTwos.UseVisualStyleBackColor = true;
            this.buttonTwos.Enter += new System.EventHandler(this.button_Enter);
            this.buttonTwos.MouseClick += new System.Windows.Forms.MouseEventHandler(this.buttonClick);
            // 
            // buttonThrees
            // 
            this.buttonThrees.FlatAppearance.BorderSize = 0;
            this.buttonThrees.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 205, 100);
            this.buttonThrees.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LimeGreen;
            this.buttonThrees.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonThrees.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.buttonThrees.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.buttonThrees.Location = new System.Drawing.Point(129, 97);
            this.buttonThrees.Name = "buttonThrees";
            this.buttonThrees.Size = new System.Drawing.Size(44, 22);
            this.buttonThrees.TabIndex = 3;
            this.buttonThrees.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.buttonThrees.UseVisualStyleBackColor = true;
            this.buttonThrees.Enter += new System.EventHandler(this.button_Enter);
            this.buttonThrees.MouseClick += new System.Windows.Forms.MouseEventHandler(this.buttonClick);
            // 
            // buttonFours
            // 
            this.buttonFours.FlatAppearance.BorderSize = 0;
            this.buttonFours.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 205, 100);
            this.buttonFours.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LimeGreen;
            this.buttonFours.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonFours.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.buttonFours.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.buttonFours.Location = new System.Drawing.Point(129, 121);
            this.buttonFours.Name = "buttonFours";
            this.buttonFours.Size = new System.Drawing.Size(44, 22);
            this.buttonFours.TabIndex = 4;
            this.buttonFours.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.buttonFours.UseVisualStyleBackColor = true;
            this.buttonFours.Enter += new System.EventHandler(this.button_Enter);
            this.buttonFours.MouseClick += new System.Windows.Forms.MouseEventHandler(this.buttonClick);
            // 
            // buttonFives
            // 
            this.buttonFives.FlatAppearance.BorderSize = 0;
            this.buttonFives.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 205, 100);
            this.buttonFives.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LimeGreen;
            this.buttonFives.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonFives.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.buttonFives.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.buttonFives.Location = new System.Drawing.Point(129, 145);
            this.buttonFives.Name = "buttonFives";
            this.buttonFives.Size = new System.Drawing.Size(44, 22);
            this.buttonFives.TabIndex = 5;
            this.buttonFives.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.buttonFives.UseVisualStyleBackColor = true;
            this.buttonFives.Enter += new System.EventHandler(this.button_Enter);
            this.buttonFives.MouseClick += new System.Windows.Forms.MouseEventHandler(this.buttonClick);
            // 
            // buttonSixes
            // 
            this.buttonSixes.FlatAppearance.BorderSize = 0;
            this.buttonSixes.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 205, 100);
            this.buttonSixes.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LimeGreen;
            this.buttonSixes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSixes.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.buttonSixes.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.buttonSixes.Location = new System.Drawing.Point(129, 169);
            this.buttonSixes.Name = "buttonSixes";
            this.buttonSixes.Size = new System.Drawing.Size(44, 22);
            this.buttonSixes.TabIndex = 6;
            this.buttonSixes.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.buttonSixes.UseVisualStyleBackColor = true;
            this.buttonSixes.Enter += new System.EventHandler(this.button_Enter);
            this.buttonSixes.MouseClick += new System.Windows.Forms.MouseEventHandler(this.buttonClick);
            // 
            // buttonBonus
            // 
            this.buttonBonus.Enabled = false;
            this.buttonBonus.FlatAppearance.BorderSize = 0;
            this.buttonBonus.FlatAppearance.MouseOverBackColor = System.Drawing.Color.ForestGreen;
            this.buttonBonus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBonus.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.buttonBonus.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.buttonBonus.Location = new System.Drawing.Point(129, 192);
            this.buttonBonus.Name = "buttonBonus";
            this.buttonBonus.Size = new System.Drawing.Size(44, 22);
            this.buttonBonus.TabIndex = 7;
            this.buttonBonus.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.buttonBonus.UseVisualStyleBackColor = true;
            // 
            // buttonUpperTotal
            // 
            this.buttonUpperTotal.Enabled = false;
            this.buttonUpperTotal.FlatAppearance.BorderSize = 0;
            this.buttonUpperTotal.FlatAppearance.MouseOverBackColor = System.Drawing.Color.ForestGreen;
            this.buttonUpperTotal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonUpperTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.buttonUpperTotal.Location = new System.Drawing.Point(129, 216);
            this.buttonUpperTotal.Name = "buttonUpperTotal";
            this.buttonUpperTotal.Size = new System.Drawing.Size(44, 22);
            this.buttonUpperTotal.TabIndex = 17;
            this.buttonUpperTotal.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.buttonUpperTotal.UseVisualStyleBackColor = true;
            // 
            // buttonPair
            // 
            this.buttonPair.FlatAppearance.BorderSize = 0;
            this.buttonPair.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 205, 100);
            this.buttonPair.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LimeGreen;
            this.buttonPair.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonPair.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.buttonPair.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.buttonPair.Location = new System.Drawing.Point(326, 26);
            this.buttonPair.Name = "buttonPair";
            this.buttonPair.Size = new System.Drawing.Size(44, 22);
            this.buttonPair.TabIndex = 8;
            this.buttonPair.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.buttonPair.UseVisualStyleBackColor = true;
            this.buttonPair.Enter += new System.EventHandler(this.button_Enter);
            this.buttonPair.MouseClick += new System.Windows.Forms.MouseEventHandler(this.buttonClick);
            // 
            // buttonTwoPair
            // 
            this.buttonTwoPair.FlatAppearance.BorderSize = 0;
            this.buttonTwoPair.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 205, 100);
            this.buttonTwoPair.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LimeGreen;
            this.buttonTwoPair.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonTwoPair.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.buttonTwoPair.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.buttonTwoPair.Location = new System.Drawing.Point(326, 50);
            this.buttonTwoPair.Name = "buttonTwoPair";
            this.buttonTwoPair.Size = new System.Drawing.Size(44, 22);
            this.buttonTwoPair.TabIndex = 9;
            this.buttonTwoPair.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.buttonTwoPair.UseVisualStyleBackColor = true;
            this.buttonTwoPair.Enter += new System.EventHandler(this.button_Enter);
            this.buttonTwoPair.MouseClick += new System.Windows.Forms.MouseEventHandler(this.buttonClick);
            // 
            // buttonThreeOf
            // 
            this.buttonThreeOf.FlatAppearance.BorderSize = 0;
            this.buttonThreeOf.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 205, 100);
            this.buttonThreeOf.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LimeGreen;
            this.buttonThreeOf.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonThreeOf.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.buttonThreeOf.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.buttonThreeOf.Location = new System.Drawing.Point(326, 73);
            this.buttonThreeOf.Name = "buttonThreeOf";
            this.buttonThreeOf.Size = new System.Drawing.Size(44, 22);
            this.buttonThreeOf.TabIndex = 10;
            this.buttonThreeOf.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.buttonThreeOf.UseVisualStyleBackColor = true;
            this.buttonThreeOf.Enter += new System.EventHandler(this.button_Enter);
            this.buttonThreeOf.MouseClick += new System.Windows.Forms.MouseEventHandler(this.buttonClick);
            // 
            // buttonFourOf
            // 
            this.buttonFourOf.FlatAppearance.BorderSize = 0;
            this.buttonFourOf.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 205, 100);
            this.buttonFourOf.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LimeGreen;
            this.buttonFourOf.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonFourOf.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.buttonFourOf.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.buttonFourOf.Location = new System.Drawing.Point(326, 97);
            this.buttonFourOf.Name = "buttonFourOf";
            this.buttonFourOf.Size = new System.Drawing.Size(44, 22);
            this.buttonFourOf.TabIndex = 11;
            this.buttonFourOf.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.buttonFourOf.UseVisualStyleBackColor = true;
            this.buttonFourOf.Enter += new System.EventHandler(this.button_Enter);
            this.buttonFourOf.MouseClick += new System.Windows.Forms.MouseEventHandler(this.buttonClick);
            // 
            // buttonSStr
            // 
            this.buttonSStr.FlatAppearance.BorderSize = 0;
            this.buttonSStr.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 205, 100);
            this.buttonSStr.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LimeGreen;
            this.buttonSStr.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSStr.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.buttonSStr.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.buttonSStr.Location = new System.Drawing.Point(326, 121);
            this.buttonSStr.Name = "buttonSStr";
            this.buttonSStr.Size = new System.Drawing.Size(44, 22);
            this.buttonSStr.TabIndex = 12;
            this.buttonSStr.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.buttonSStr.UseVisualStyleBackColor = true;
            this.buttonSStr.Enter += new System.EventHandler(this.button_Enter);
            this.buttonSStr.MouseClick += new System.Windows.Forms.MouseEventHandler(this.buttonClick);
            // 
            // buttonLStr
            // 
            this.buttonLStr.FlatAppearance.BorderSize = 0;
            this.buttonLStr.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 205, 100);
            this.buttonLStr.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LimeGreen;
            this.buttonLStr.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonLStr.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.buttonLStr.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.buttonLStr.Location = new System.Drawing.Point(326, 145);
            this.buttonLStr.Name = "buttonLStr";
            this.buttonLStr.Size = new System.Drawing.Size(44, 22);
            this.buttonLStr.TabIndex = 13;
            this.buttonLStr.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.buttonLStr.UseVisualStyleBackColor = true;
            this.buttonLStr.Enter += new System.EventHandler(this.button_Enter);
            this.buttonLStr.MouseClick += new System.Windows.Forms.MouseEventHandler(this.buttonClick);
            // 
            // buttonFull
            // 
            this.buttonFull.FlatAppearance.BorderSize = 0;
            this.buttonFull.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 205, 100);
            this.buttonFull.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LimeGreen;
            this.buttonFull.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonFull.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.buttonFull.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.buttonFull.Location = new System.Drawing.Point(326, 169);
            this.buttonFull.Name = "buttonFull";
            this.buttonFull.Size = new System.Drawing.Size(44, 22);
            this.buttonFull.TabIndex = 14;
            this.buttonFull.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.buttonFull.UseVisualStyleBackColor = true;
            this.buttonFull.Enter += new System.EventHandler(this.button_Enter);
            this.buttonFull.MouseClick += new System.Windows.Forms.MouseEventHandler(this.buttonClick);
            // 
            // buttonChance
            // 
            this.buttonChance.FlatAppearance.BorderSize = 0;
            this.buttonChance.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 205, 100);
            this.buttonChance.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LimeGreen;
            this.buttonChance.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonChance.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.buttonChance.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.buttonChance.Location = new System.Drawing.Point(326, 192);
            this.buttonChance.Name = "buttonChance";
            this.buttonChance.Size = new System.Drawing.Size(44, 22);
            this.buttonChance.TabIndex = 15;
            this.buttonChance.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.buttonChance.UseVisualStyleBackColor = true;
            this.buttonChance.Enter += new System.EventHandler(this.button_Enter);
            this.buttonChance.MouseClick += new System.Windows.Forms.MouseEventHandler(this.buttonClick);
            // 
            // buttonYahtzee
            // 
            this.buttonYahtzee.FlatAppearance.BorderSize = 0;
            this.buttonYahtzee.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 205, 100);
            this.buttonYahtzee.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LimeGreen;
            this.buttonYahtzee.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonYahtzee.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.buttonYahtzee.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.buttonYahtzee.Location = new System.Drawing.Point(326, 216);
            this.buttonYahtzee.Name = "buttonYahtzee";
            this.buttonYahtzee.Size = new System.Drawing.Size(44, 22);
            this.buttonYahtzee.TabIndex = 16;
            this.buttonYahtzee.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.buttonYahtzee.UseVisualStyleBackColor = true;
            this.buttonYahtzee.Enter += new System.EventHandler(this.button_Enter);
            this.buttonYahtzee.MouseClick += new System.Windows.Forms.MouseEventHandler(this.buttonClick);
            // 
            // buttonLowerTotal
            // 
            this.buttonLowerTotal.Enabled = false;
            this.buttonLowerTotal.FlatAppearance.BorderSize = 0;
            this.buttonLowerTotal.FlatAppearance.MouseOverBackColor = System.Drawing.Color.ForestGreen;
            this.buttonLowerTotal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonLowerTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.buttonLowerTotal.Location = new System.Drawing.Point(326, 240);
            this.buttonLowerTotal.Name = "buttonLowerTotal";
            this.buttonLowerTotal.Size = new System.Drawing.Size(44, 22);
            this.buttonLowerTotal.TabIndex = 18;
            this.buttonLowerTotal.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.buttonLowerTotal.UseVisualStyleBackColor = true;
            // 
            // labelPlayer
            // 
            this.labelPlayer.BackColor = System.Drawing.Color.Transparent;
            this.labelPlayer.Font = new System.Drawing.Font("Minion Pro", 13F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.labelPlayer.Location = new System.Drawing.Point(59, 12);
            this.labelPlayer.Name = "labelPlayer";
            this.labelPlayer.Size = new System.Drawing.Size(155, 23);
            this.labelPlayer.TabIndex = 2;
            this.labelPlayer.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // labelGrandTotal
            // 
            this.labelGrandTotal.BackColor = System.Drawing.Color.Transparent;
            this.labelGrandTotal.Font = new System.Drawing.Font("Minion Pro", 14F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.labelGrandTotal.Location = new System.Drawing.Point(138, 240);
            this.labelGrandTotal.Name = "labelGrandTotal";
            this.labelGrandTotal.Size = new System.Drawing.Size(65, 23);
            this.labelGrandTotal.TabIndex = 2;
            this.labelGrandTotal.EnabledChanged += new System.EventHandler(this.hideThis);
            // 
            // ScoreboardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.ForestGreen;
            this.ClientSize = new System.Drawing.Size(396, 267);
            this.Controls.Add(this.labelGrandTotal);
            this.Controls.Add(this.labelPlayer);
            this.Controls.Add(this.buttonUpperTotal);
            this.Controls.Add(this.buttonBonus);
            this.Controls.Add(this.buttonSixes);
            this.Controls.Add(this.buttonFives);
            this.Controls.Add(this.buttonFours);
            this.Controls.Add(this.buttonThrees);
            this.Controls.Add(this.buttonTwos);
            this.Controls.Add(this.buttonLowerTotal);
            this.Controls.Add(this.buttonYahtzee);
            this.Controls.Add(this.buttonChance);
            this.Controls.Add(this.buttonFull);
            this.Controls.Add(this.buttonLStr);
            this.Controls.Add(this.buttonSStr);
            this.Controls.Add(this.buttonFourOf);
            this.Controls.Add(this.buttonThreeOf);
            this.Controls.Add(this.buttonTwoPair);
            this.Controls.Add(this.buttonPair);
            this.Controls.Add(this.buttonAces);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 85);
            this.Name = "ScoreboardForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Scoreboard";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelPlayer;
        public System.Windows.Forms.PictureBox pictureBox1;
        public System.Windows.Forms.Button buttonAces;
        public System.Windows.Forms.Button buttonTwos;
        public System.Windows.Forms.Button buttonThrees;
        public System.Windows.Forms.Button buttonFours;
        public System.Windows.Forms.Button buttonFives;
        public System.Windows.Forms.Button buttonSixes;
        public System.Windows.Forms.Button buttonBonus;
        public System.Windows.Forms.Button buttonUpperTotal;
        public System.Windows.Forms.Button buttonPair;
        public System.Windows.Forms.Button buttonTwoPair;
        public System.Windows.Forms.Button buttonThreeOf;
        public System.Windows.Forms.Button buttonFourOf;
        public System.Windows.Forms.Button buttonSStr;
        public System.Windows.Forms.Button buttonLStr;
        public System.Windows.Forms.Button buttonFull;
        public System.Windows.Forms.Button buttonChance;
        public System.Windows.Forms.Button buttonYahtzee;
        public System.Windows.Forms.Button buttonLowerTotal;
        public System.Windows.Forms.Label labelGrandTotal;
    }
}
