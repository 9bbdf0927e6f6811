/*
 * Turns a dropped JSON file into text placed on the clipboard. Six text boxes edit two per-axis
 * scale vectors, one for position offsets and one for rotation offsets, and a combo box picks the
 * face part to convert. Each TextChanged handler parses its box into the matching vector
 * component, so the vectors track the boxes. On drop, the first file path, the selected part index
 * and both vectors go to Writer.Convent; an empty result is reported as invalid, and any other
 * result is copied to the clipboard.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Numerics;

namespace DerbyFacialConventor
{
    public class DerbyVMDConvetor : Form
    {
        /// <summary>
        /// Per-axis multipliers for each bone's position offset; they start at 1, so an untouched
        /// form leaves offsets unchanged.
        /// </summary>
        Vector3 CurPOS;
        /// <summary>
        /// Same as CurPOS, but for rotation offsets.
        /// </summary>
        Vector3 CurROT;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox PosX;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox PosY;
        private System.Windows.Forms.TextBox PosZ;
        private System.Windows.Forms.TextBox RotX;
        private System.Windows.Forms.TextBox RotY;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox PartBox;
        private System.Windows.Forms.Label label4;
        private TextBox RotZ;

        public DerbyVMDConvetor()
        {
            // Must run first, because the controls are null until it creates them. Setting each
            // Text below fires its TextChanged handler, which parses the value back into the
            // vector.
            InitializeComponent();
            CurPOS = Vector3.One;
            CurROT = Vector3.One;
            PosX.Text = CurPOS.X.ToString();
            PosY.Text = CurPOS.Y.ToString();
            PosZ.Text = CurPOS.Z.ToString();
            RotX.Text = CurROT.X.ToString();
            RotY.Text = CurROT.Y.ToString();
            RotZ.Text = CurROT.Z.ToString();

            // Starts on the first part; Writer maps any index outside 0 to 2 to the same output as
            // index 0.
            PartBox.SelectedIndex = 0;
        }

        private void DerbyVMDConvetor_DragDrop(object sender, DragEventArgs e)
        {
            // Only the first dropped path is converted, and any further files are ignored.
            var dataArray = (Array)e.Data.GetData(DataFormats.FileDrop);
            var dataPath = dataArray.GetValue(0).ToString();
            Writer writer = new Writer();


            label1.Text = "读取中";
            // Vector3 is a struct, so Writer receives copies of the scales as they stand at drop
            // time.
            string s = writer.Convent(dataPath, PartBox.SelectedIndex, CurPOS, CurROT);
            label1.Text = "拖入JSON";
            // Writer returns an empty string for unparseable JSON or a missing part array, and in
            // that case the clipboard is left untouched.
            if(s == "")
            {
                MessageBox.Show("无效文件");
                return;
            }
            Clipboard.SetText(s);
            MessageBox.Show("已复制到剪贴板");
        }

        private void DerbyVMDConvetor_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops get an effect other than None, and WinForms raises DragDrop only
            // then, so the drop handler can assume FileDrop data.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Link;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// All six handlers follow this pattern, and parsing follows the current culture.
        /// Unparseable text, including an empty box, resets both the box and the component to 1.
        /// Writing "1" back re-enters the handler once, and that second pass parses cleanly.
        /// </summary>
        private void PosX_TextChanged(object sender, EventArgs e)
        {
            float res = 0;
            try
            {
                res = Convert.ToSingle(PosX.Text);
            }
            catch (FormatException)
            {
                res = 1;
                PosX.Text = "1";
            }

            CurPOS.X = res;
        }

        private void PosY_TextChanged(object sender, EventArgs e)
        {
            float res = 0;
            try
            {
                res = Convert.ToSingle(PosY.Text);
            }
            catch (FormatException)
            {
                res = 1;
                PosY.Text = "1";
            }
            CurPOS.Y = res;
        }

        private void PosZ_TextChanged(object sender, EventArgs e)
        {
            float res = 0;
            try
            {
                res = Convert.ToSingle(PosZ.Text);
            }
            catch (FormatException)
            {
                res = 1;
                PosZ.Text = "1";
            }
            CurPOS.Z = res;
        }

        private void RotX_TextChanged(object sender, EventArgs e)
        {
            float res = 0;
            try
            {
                res = Convert.ToSingle(RotX.Text);
            }
            catch (FormatException)
            {
                res = 1;
                RotX.Text = "1";
            }
            CurROT.X = res;
        }

        private void RotY_TextChanged(object sender, EventArgs e)
        {
            float res = 0;
            try
            {
                res = Convert.ToSingle(RotY.Text);
            }
            catch (FormatException)
            {
                res = 1;
                RotY.Text = "1";
            }
            CurROT.Y = res;
        }

        private void RotZ_TextChanged(object sender, EventArgs e)
        {
            float res = 0;
            try
            {
                res = Convert.ToSingle(RotZ.Text);
            }
            catch (FormatException)
            {
                res = 1;
                RotZ.Text = "1";
            }
            CurROT.Z = res;
        }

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
            this.label1 = new System.Windows.Forms.Label();
            this.PosX = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.PosY = new System.Windows.Forms.TextBox();
            this.PosZ = new System.Windows.Forms.TextBox();
            this.RotX = new System.Windows.Forms.TextBox();
            this.RotY = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.RotZ = new System.Windows.Forms.TextBox();
            this.PartBox = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.label1.Font = new System.Drawing.Font("Microsoft YaHei UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.label1.Location = new System.Drawing.Point(72, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(87, 22);
            this.label1.TabIndex = 0;
            this.label1.Text = "拖入JSON";
            // 
            // PosX
            // 
            this.PosX.Location = new System.Drawing.Point(12, 86);
            this.PosX.Name = "PosX";
            this.PosX.Size = new System.Drawing.Size(49, 23);
            this.PosX.TabIndex = 1;
            this.PosX.TextChanged += new System.EventHandler(this.PosX_TextChanged);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.label2.Font = new System.Drawing.Font("Microsoft YaHei UI", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.label2.Location = new System.Drawing.Point(44, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(135, 19);
            this.label2.TabIndex = 0;
            this.label2.Text = "位移缩放（X/Y/Z）";
            // 
            // PosY
            // 
            this.PosY.Location = new System.Drawing.Point(92, 86);
            this.PosY.Name = "PosY";
            this.PosY.Size = new System.Drawing.Size(49, 23);
            this.PosY.TabIndex = 1;
            this.PosY.TextChanged += new System.EventHandler(this.PosY_TextChanged);
            // 
            // PosZ
            // 
            this.PosZ.Location = new System.Drawing.Point(173, 86);
            this.PosZ.Name = "PosZ";
            this.PosZ.Size = new System.Drawing.Size(49, 23);
            this.PosZ.TabIndex = 1;
            this.PosZ.TextChanged += new System.EventHandler(this.PosZ_TextChanged);
            // 
            // RotX
            // 
            this.RotX.Location = new System.Drawing.Point(12, 137);
            this.RotX.Name = "RotX";
            this.RotX.Size = new System.Drawing.Size(49, 23);
            this.RotX.TabIndex = 1;
            this.RotX.TextChanged += new System.EventHandler(this.RotX_TextChanged);
            // 
            // RotY
            // 
            this.RotY.Location = new System.Drawing.Point(92, 137);
            this.RotY.Name = "RotY";
            this.RotY.Size = new System.Drawing.Size(49, 23);
            this.RotY.TabIndex = 1;
            this.RotY.TextChanged += new System.EventHandler(this.RotY_TextChanged);
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.label3.Font = new System.Drawing.Font("Microsoft YaHei UI", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.label3.Location = new System.Drawing.Point(44, 112);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(135, 19);
            this.label3.TabIndex = 0;
            this.label3.Text = "旋转缩放（X/Y/Z）";
            this.label3.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // RotZ
            // 
            this.RotZ.Location = new System.Drawing.Point(173, 137);
            this.RotZ.Name = "RotZ";
            this.RotZ.Size = new System.Drawing.Size(49, 23);
            this.RotZ.TabIndex = 1;
            this.RotZ.TextChanged += new System.EventHandler(this.RotZ_TextChanged);
            // 
            // PartBox
            // 
            this.PartBox.FormattingEnabled = true;
            this.PartBox.Items.AddRange(new object[] {
            "眉毛",
            "眼睛",
            "嘴"});
            this.PartBox.Location = new System.Drawing.Point(115, 35);
            this.PartBox.Name = "PartBox";
            this.PartBox.Size = new System.Drawing.Size(88, 25);
            this.PartBox.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.label4.Font = new System.Drawing.Font("Microsoft YaHei UI", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.label4.Location = new System.Drawing.Point(44, 35);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 19);
            this.label4.TabIndex = 0;
            this.label4.Text = "转换部位";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DerbyVMDConvetor
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.ClientSize = new System.Drawing.Size(234, 181);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.PartBox);
            this.Controls.Add(this.RotZ);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.RotY);
            this.Controls.Add(this.RotX);
            this.Controls.Add(this.PosZ);
            this.Controls.Add(this.PosY);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.PosX);
            this.Controls.Add(this.label1);
            this.Name = "DerbyVMDConvetor";
            this.Text = "DerbyVMDConvetor";
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.DerbyVMDConvetor_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.DerbyVMDConvetor_DragEnter);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
