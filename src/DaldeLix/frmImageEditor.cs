using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace DaldeLix
{
    /// <summary>
    /// Shows a saved frame, with zoom in and zoom out.
    /// </summary>
    public class frmImageEditor : System.Windows.Forms.Form
    {
        #region private Properties
        private Bitmap m_image;
        private float m_zoom = 1.0F;
        #endregion

        #region Construction
        public frmImageEditor(Bitmap image)
        {
            InitializeComponent();
            // A copy, as a JPEG that gives no resolution (0 dpi) is not drawn by Mono's PictureBox.
            m_image = new Bitmap(image);
            m_pictureBoxImage.Image = m_image;
            ShowZoom();
        }
        #endregion

        #region private Methods
        private void ShowZoom()
        {
            m_pictureBoxImage.Size = new Size((int)(m_image.Width * m_zoom), (int)(m_image.Height * m_zoom));
            this.Text = string.Format("Image Viewer - {0}%", (int)(m_zoom * 100));
        }

        private void m_buttonZoomIn_Click(object sender, EventArgs e)
        {
            m_zoom *= 2;
            ShowZoom();
        }

        private void m_buttonZoomOut_Click(object sender, EventArgs e)
        {
            m_zoom /= 2;
            ShowZoom();
        }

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
            if (disposing)
            {
                m_image.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel m_panelImage;
        private System.Windows.Forms.PictureBox m_pictureBoxImage;
        private System.Windows.Forms.Button m_buttonZoomIn;
        private System.Windows.Forms.Button m_buttonZoomOut;
        private System.Windows.Forms.Button m_buttonClose;

        private void InitializeComponent()
        {
            this.m_panelImage = new System.Windows.Forms.Panel();
            this.m_pictureBoxImage = new System.Windows.Forms.PictureBox();
            this.m_buttonZoomIn = new System.Windows.Forms.Button();
            this.m_buttonZoomOut = new System.Windows.Forms.Button();
            this.m_buttonClose = new System.Windows.Forms.Button();
            this.m_panelImage.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelImage
            // 
            this.m_panelImage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.m_panelImage.AutoScroll = true;
            this.m_panelImage.Controls.Add(this.m_pictureBoxImage);
            this.m_panelImage.Location = new System.Drawing.Point(12, 12);
            this.m_panelImage.Name = "m_panelImage";
            this.m_panelImage.Size = new System.Drawing.Size(616, 440);
            this.m_panelImage.TabIndex = 0;
            // 
            // m_pictureBoxImage
            // 
            this.m_pictureBoxImage.Location = new System.Drawing.Point(0, 0);
            this.m_pictureBoxImage.Name = "m_pictureBoxImage";
            this.m_pictureBoxImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.m_pictureBoxImage.TabIndex = 0;
            this.m_pictureBoxImage.TabStop = false;
            // 
            // m_buttonZoomIn
            // 
            this.m_buttonZoomIn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_buttonZoomIn.Image = global::DaldeLix.Properties.Resources.zoom_in_32x32;
            this.m_buttonZoomIn.Location = new System.Drawing.Point(12, 458);
            this.m_buttonZoomIn.Name = "m_buttonZoomIn";
            this.m_buttonZoomIn.Size = new System.Drawing.Size(40, 40);
            this.m_buttonZoomIn.TabIndex = 1;
            this.m_buttonZoomIn.Click += new System.EventHandler(this.m_buttonZoomIn_Click);
            // 
            // m_buttonZoomOut
            // 
            this.m_buttonZoomOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_buttonZoomOut.Image = global::DaldeLix.Properties.Resources.zoom_out_32x32;
            this.m_buttonZoomOut.Location = new System.Drawing.Point(58, 458);
            this.m_buttonZoomOut.Name = "m_buttonZoomOut";
            this.m_buttonZoomOut.Size = new System.Drawing.Size(40, 40);
            this.m_buttonZoomOut.TabIndex = 2;
            this.m_buttonZoomOut.Click += new System.EventHandler(this.m_buttonZoomOut_Click);
            // 
            // m_buttonClose
            // 
            this.m_buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonClose.Location = new System.Drawing.Point(553, 467);
            this.m_buttonClose.Name = "m_buttonClose";
            this.m_buttonClose.Size = new System.Drawing.Size(75, 23);
            this.m_buttonClose.TabIndex = 3;
            this.m_buttonClose.Text = "Close";
            this.m_buttonClose.UseVisualStyleBackColor = true;
            this.m_buttonClose.Click += new System.EventHandler(this.m_buttonClose_Click);
            // 
            // frmImageEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 506);
            this.Controls.Add(this.m_panelImage);
            this.Controls.Add(this.m_buttonZoomIn);
            this.Controls.Add(this.m_buttonZoomOut);
            this.Controls.Add(this.m_buttonClose);
            this.Name = "frmImageEditor";
            this.Text = "Image Viewer";
            this.m_panelImage.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
