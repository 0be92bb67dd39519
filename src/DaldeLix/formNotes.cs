/*
 * Read-only notes viewer. Setting Notes copies the text into a private field and into a read-only
 * rich text box, and the Close button closes the form. Notes has no getter, so callers can only
 * push text in.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace DaldeLix
{
    public class formNotes : System.Windows.Forms.Form
    {
        #region private Properties
        private string m_notes;
        #endregion

        #region public Properties
        public string Notes
        {
            set
            {
                // The chained assignment stores the same value in the field and in the box.
                this.m_richTextBoxNotes.Text = this.m_notes = value;
            }
        }
        #endregion

        #region Construction
        public formNotes()
        {
            InitializeComponent();
        }
        #endregion

        #region private Methods
        private void m_buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button m_buttonClose;
        private System.Windows.Forms.RichTextBox m_richTextBoxNotes;

        /// <summary>
        /// The box is read-only, so users can select and copy the notes but not edit them.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_buttonClose = new System.Windows.Forms.Button();
            this.m_richTextBoxNotes = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // m_buttonClose
            // 
            this.m_buttonClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_buttonClose.Location = new System.Drawing.Point(163, 254);
            this.m_buttonClose.Name = "m_buttonClose";
            this.m_buttonClose.Size = new System.Drawing.Size(75, 23);
            this.m_buttonClose.TabIndex = 0;
            this.m_buttonClose.Text = "Close";
            this.m_buttonClose.UseVisualStyleBackColor = true;
            this.m_buttonClose.Click += new System.EventHandler(this.m_buttonClose_Click);
            // 
            // m_richTextBoxNotes
            // 
            this.m_richTextBoxNotes.Location = new System.Drawing.Point(13, 13);
            this.m_richTextBoxNotes.Name = "m_richTextBoxNotes";
            this.m_richTextBoxNotes.ReadOnly = true;
            this.m_richTextBoxNotes.Size = new System.Drawing.Size(374, 235);
            this.m_richTextBoxNotes.TabIndex = 1;
            this.m_richTextBoxNotes.Text = "";
            // 
            // formNotes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(399, 289);
            this.Controls.Add(this.m_richTextBoxNotes);
            this.Controls.Add(this.m_buttonClose);
            this.Name = "formNotes";
            this.Text = "Notes";
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
