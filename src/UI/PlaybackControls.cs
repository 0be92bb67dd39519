/*
 * Turns user input on a toolbar of transport buttons, a position scroll bar, a speed selector and
 * an overlay context menu into events raised to the host. Every transport click funnels into
 * _transportBar_ItemClicked, which reads the clicked item's Tag string, updates the button
 * highlighting through HighlightButton and raises eventButtonPressed with that string. The
 * PictureBox buttons on the alternative panel reuse that path by wrapping the matching toolbar
 * item. The speed selector is not built by the designer: OnLoad creates either a power-of-two
 * track bar or a combo box depending on ShowPlaybackSpeedSlider, so that flag and any initial
 * speed must be set before the control loads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SCPlayerControl.Properties;

namespace BelriMex.UI
{
    public partial class PlaybackControls : UserControl
    {
        /// <summary>
        /// Holds "-1x" to mean that no initial speed was chosen. OnLoad selects any other value in
        /// the combo box, and the Speed setter overwrites it on every assignment, even before the
        /// selector exists.
        /// </summary>
        public string m_intialspeed = "-1x"; 

        #region Constructors

        public PlaybackControls()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the alternative panel takes the toolbar's colour
            // instead of the LightCyan set in the designer.
            pnltransport.BackColor = _transportBar.BackColor;
        }

        /// <summary>
        /// Resets the five play-related images on both button sets to their normal look, then
        /// lights one of them by name. Any reverse-family name lights ReversePlay, and any
        /// forward-family name lights ForwardPlay. Stop, and any name not listed (for example
        /// "ReverseFrame" or "FullScreen"), leave everything in the reset state.
        /// </summary>
        public void HighlightButton(string strButton)
        {
            _btnReverseFile.Image = SCPlayerControl.Properties.Resources.ReverseFile;
            _btnReversePlay.Image = SCPlayerControl.Properties.Resources.ReversePlay;
            _btnPause.Image = SCPlayerControl.Properties.Resources.Pause;
            _btnForwardPlay.Image = SCPlayerControl.Properties.Resources.ForwardPlay;
            _btnFowardFile.Image = SCPlayerControl.Properties.Resources.ForwardFile;

            btnReverseFile.Image = SCPlayerControl.Properties.Resources.ReverseFile;
            btnReversePlay.Image = SCPlayerControl.Properties.Resources.ReversePlay;
            btnPause.Image = SCPlayerControl.Properties.Resources.Pause;
            btnForwardPlay.Image = SCPlayerControl.Properties.Resources.ForwardPlay;
            btnFowardFile.Image = SCPlayerControl.Properties.Resources.ForwardFile;

            switch (strButton)
            {
                case "ReverseFile":
                case "ReverseFast":
                case "ReversePlay":
                    {
                        _btnReversePlay.Image = SCPlayerControl.Properties.Resources.ReversePlayOn;
                        btnReversePlay.Image = SCPlayerControl.Properties.Resources.ReversePlayOn;

                        break;
                    }
                case "Pause":
                    {
                        _btnPause.Image = SCPlayerControl.Properties.Resources.PauseOn;
                        btnPause.Image = SCPlayerControl.Properties.Resources.PauseOn;

                        break;
                    }
                case "ForwardFrame":
                case "ForwardFast":
                case "ForwardFile":
                case "ForwardPlay":
                    {
                        _btnForwardPlay.Image = SCPlayerControl.Properties.Resources.ForwardPlayOn;
                        _btnReversePlay.Image = SCPlayerControl.Properties.Resources.ReversePlay;
                        btnForwardPlay.Image = SCPlayerControl.Properties.Resources.ForwardPlayOn;
                        btnReversePlay.Image = SCPlayerControl.Properties.Resources.ReversePlay;

                        break;
                    }
                case "Stop":
                    {
                        _btnForwardPlay.Image = SCPlayerControl.Properties.Resources.ForwardPlay;
                        _btnReversePlay.Image = SCPlayerControl.Properties.Resources.ReversePlay;
                        btnForwardPlay.Image = SCPlayerControl.Properties.Resources.ForwardPlay;
                        btnReversePlay.Image = SCPlayerControl.Properties.Resources.ReversePlay;
                        break;
                    }
                default: break;
            }
        }

        #endregion Constructors

        #region Properties
        public bool adjustTimeToHVRTimeZone
        { get; set; }
        public double hvrTimeDiffInMinutes
        { get; set; }

        public void EnableFullScreenControl(bool enable)
        {
            m_btnFullScreen.Enabled = enable;
        }

        /// <summary>
        /// Hides the separator together with the button so no stray divider remains.
        /// </summary>
        public void ShowFullScreenControl(bool visible)
        {
            m_btnFullScreen.Visible = visible;
            toolStripSeparator1.Visible = visible;
        }

        /// <summary>
        /// The string is the Tag of the clicked toolbar item, or "btnExport" for the export picture
        /// box.
        /// </summary>
        public delegate void ButtonPressed(string button);
        public delegate void ScrollChanged(int position);
        /// <summary>
        /// Receives the multiplier (1, 2, 4 … 32), not the selector index or exponent.
        /// </summary>
        public delegate void SpeedChanged(int speed);
        public delegate void CameraDisplayChange(bool bShow);
        public delegate void DateTimeDisplayChange(bool bShow);
        public delegate void DisplayFontColorChange(Color cFont);

        public event ButtonPressed eventButtonPressed;
        public event ScrollChanged eventScrollChanged;
        public event SpeedChanged eventSpeedChanged;
        public event CameraDisplayChange OnCameraDisplayChange;
        public event DateTimeDisplayChange OnDateTimeDisplayChange;
        public event DisplayFontColorChange OnDisplayFontColorChange;


        #region Event handlers

        /// <summary>
        /// Changes only the local flag and the tooltip. Because the button sits on _transportBar
        /// and is tagged "FullScreen", the host learns about the click through eventButtonPressed.
        /// </summary>
        private void m_btnFullScreen_Click(object sender, EventArgs e)
        {
            this.m_fullScreen = !this.m_fullScreen;

            if (this.m_fullScreen)
            {
                m_btnFullScreen.ToolTipText = "Restore Video Screen";
            }
            else
            {
                m_btnFullScreen.ToolTipText = "View Full Screen";
            }
        }

        /// <summary>
        /// Stretches the toolbar and the scroll bar to the control's current width on every layout
        /// pass.
        /// </summary>
        private void ctrlPlaybackControls_Layout(object sender, LayoutEventArgs e)
        {
            _transportBar.Width = this.Width;
            m_sbVideo.Width = this.Width;
        }

        private void OnLoad(object sender, EventArgs e)
        {
            m_labelVideoDateTime.Text = "";
            // Both branches insert at item index 14. Index 13 is the "Speed:" label and 14 is the
            // hidden save button, so the new selector lands right after the label.
            if (this.ShowPlaybackSpeedSlider)
            {
                this.m_TrackBarSpeed = new ToolStripTrackBar();

                // m_TrackBarSpeed
                this.m_TrackBarSpeed.Size = new System.Drawing.Size(60, 22);
                this.m_TrackBarSpeed.Scroll += new System.EventHandler(this.m_TrackBarSpeed_Scroll);
                this.m_TrackBarSpeed.Visible = true;
                // toolStripLabel1
                this.toolStripLabel1.Width = 40;
                this.toolStripLabel1.AutoSize = false;
                this._transportBar.Items.Insert(14, this.m_TrackBarSpeed);

                // "1x" gives log2(1) = 0, so the bar starts at 0, the label reads "1x:" and
                // eventSpeedChanged(1) is raised. This branch ignores m_intialspeed.
                this.Speed = "1x";
            }
            else
            {
                m_ComboSpeed = new ToolStripComboBox();
                m_ComboSpeed.AutoSize = false;
                m_ComboSpeed.DropDownHeight = 110;
                m_ComboSpeed.DropDownStyle = ComboBoxStyle.DropDownList;
                m_ComboSpeed.DropDownWidth = 47;
                m_ComboSpeed.Font = new Font("Tahoma", 9, FontStyle.Regular, GraphicsUnit.Point, 0);
                m_ComboSpeed.IntegralHeight = false;
                m_ComboSpeed.Items.AddRange(new object[] { "1x", "2x", "4x", "8x", "16x", "32x" });
                m_ComboSpeed.Name = "m_ComboSpeed";
                m_ComboSpeed.Size = new System.Drawing.Size(47, 22);
                m_ComboSpeed.SelectedIndexChanged += ComboSpeed_SelectedIndexChanged;
                m_ComboSpeed.Visible = true;
                this._transportBar.Items.Insert(14, this.m_ComboSpeed);

                // The handler is attached first, so choosing a selection here raises
                // SelectedIndexChanged, and listeners already receive a speed during load.
                if (m_intialspeed != "-1x")
                {
                    m_ComboSpeed.SelectedItem = m_intialspeed;
                }
                else if (m_ComboSpeed.SelectedIndex == -1)
                {
                    m_ComboSpeed.SelectedIndex = 0; // default to the first speed (1x)
                }
            }
        }

        public bool ShowPlaybackSpeedSlider { get; set; }

        public String Speed
        {
            get
            {
                if (this.ShowPlaybackSpeedSlider)
                {
                    // The track bar value is an exponent. A value of 3 gives 2^3 = 8, which is
                    // returned as "8x".
                    ushort speed = (ushort)Math.Pow(2, this.m_TrackBarSpeed.Value);
                    return String.Format("{0}x", speed);
                }
                else if (m_ComboSpeed != null)
                {
                    return m_ComboSpeed.SelectedItem.ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                if (this.ShowPlaybackSpeedSlider && this.m_TrackBarSpeed != null)
                {
                    // This is the inverse of the getter. "16x" is trimmed to 16, and log2(16) = 4
                    // sets the bar to 4. The int cast truncates, so "6x" gives log2(6) ≈ 2.58,
                    // which becomes 2 and shows as 4x. Text that is not a number makes Int32.Parse
                    // throw.
                    this.m_TrackBarSpeed.Value = (int)Math.Log(Int32.Parse(value.TrimEnd('x')), 2);
                    this.toolStripLabel1.Text = String.Format("{0}x:", (ushort)Math.Pow(2, this.m_TrackBarSpeed.Value));
                    if (this.eventSpeedChanged != null)
                        this.eventSpeedChanged((ushort)Math.Pow(2, this.m_TrackBarSpeed.Value));
                }
                else if (m_ComboSpeed != null)
                {
                    // Listeners hear about the new speed through ComboSpeed_SelectedIndexChanged
                    // when the selection actually changes, not directly from here.
                    m_ComboSpeed.SelectedItem = value;
                }

                m_intialspeed = value;
            }
        }

        private void m_TrackBarSpeed_Scroll(object sender, EventArgs e)
        {
            // Replaces the "Speed:" label text with the current multiplier, for example "4x:".
            this.toolStripLabel1.Text = String.Format("{0}x:", (ushort)Math.Pow(2, this.m_TrackBarSpeed.Value));
            if (this.eventSpeedChanged != null)
                this.eventSpeedChanged((ushort)Math.Pow(2, this.m_TrackBarSpeed.Value));
        }

        /// <summary>
        /// Items with no Tag (separators, the "Speed:" label, the overlay button) are ignored, as
        /// are the date/time label and anything tagged "Speed". The highlight is updated before the
        /// event, so images already reflect the new state when the host reacts.
        /// </summary>
        private void _transportBar_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag == null)
            {
                return;
            }
            if (e.ClickedItem.Tag.ToString().CompareTo("DateTime") == 0)
            {
                return;
            }
            if (e.ClickedItem.Tag.ToString().CompareTo("Speed") == 0)
            {
                return;
            }
            this.HighlightButton(e.ClickedItem.Tag.ToString());
            if (this.eventButtonPressed != null)
                this.eventButtonPressed(e.ClickedItem.Tag.ToString());
        }

        private void ComboSpeed_SelectedIndexChanged(object sender, EventArgs e)
        {
            int iSpeedMultiplier = 1;

            // Index n maps to 2^n. If the index is -1 or outside 0–5, the multiplier stays at 1.
            switch (m_ComboSpeed.SelectedIndex)
            {
                case 0: iSpeedMultiplier = 1; break;
                case 1: iSpeedMultiplier = 2; break;
                case 2: iSpeedMultiplier = 4; break;
                case 3: iSpeedMultiplier = 8; break;
                case 4: iSpeedMultiplier = 16; break;
                case 5: iSpeedMultiplier = 32; break;
            }

            if (this.eventSpeedChanged != null)
                this.eventSpeedChanged(iSpeedMultiplier);
        }

        private void Video_Scroll(object sender, ScrollEventArgs e)
        {
            // Forwards the scroll bar's Value for every scroll event type, including each step
            // while the thumb is dragged.
            if (this.eventScrollChanged != null)
                this.eventScrollChanged(m_sbVideo.Value);
        }

        private void m_WatermarkOverlay_Click(object sender, EventArgs e)
        {
            // Opens the menu at a fixed offset from the toolbar rather than at the click point.
            contextMenuStrip.Show(this._transportBar, new Point(400, 25));
        }

        private void tsDialogColor_Click(object sender, EventArgs e)
        {
            // Nothing changes unless the dialog returns OK. The menu item then previews the chosen
            // colour in its own text before the host is told and the menu closes.
            if (colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                tsDialogColor.ForeColor = colorDialog.Color;
                if (this.OnDisplayFontColorChange != null)
                    this.OnDisplayFontColorChange(colorDialog.Color);
                contextMenuStrip.Close();
            }
        }

        private void tsDisplayCameraName_Click(object sender, EventArgs e)
        {
            // CheckOnClick toggles Checked before Click is raised, so the handler passes the new
            // state.
            if (this.OnCameraDisplayChange != null)
                OnCameraDisplayChange(tsDisplayCameraName.Checked);
        }

        private void tsDisplayDateTime_Click(object sender, EventArgs e)
        {
            // DateTimeDisplay is updated only while a listener is attached.
            if (this.OnDateTimeDisplayChange != null)
            {
                DateTimeDisplay = tsDisplayDateTime.Checked;
                OnDateTimeDisplayChange(tsDisplayDateTime.Checked);
            }
        }

        #region Alternative for ActiPro transportBar
        public bool IsFrameCached { get; set; }

        public bool IsUsingAlternativeTransportBar
        {
            // Visibility of the alternative panel is the single source for this flag. The setter
            // also shows or hides the watermark panel.
            get
            {
                return pnltransport.Visible;
            }
            set
            {
                pnltransport.Visible = value;
                //panel is overlapping fullscreen items, so make it visible
                pnlWatermarkOverlay.Visible = value;
            }
        }

        /// <summary>
        /// Each picture-box handler wraps the matching toolbar button in a
        /// ToolStripItemClickedEventArgs. This means the same Tag string, highlighting on both
        /// button sets, and event apply as for a real toolbar click.
        /// </summary>
        private void btnReverseFile_Click(object sender, EventArgs e)
        {
            this._transportBar_ItemClicked(sender, new ToolStripItemClickedEventArgs(_btnReverseFile));
        }

        private void btnReverseFrame_Click(object sender, EventArgs e)
        {
            this._transportBar_ItemClicked(sender, new ToolStripItemClickedEventArgs(_btnReverseFrame));
        }

        private void btnReversePlay_Click(object sender, EventArgs e)
        {
            this._transportBar_ItemClicked(sender, new ToolStripItemClickedEventArgs(_btnReversePlay));
        }

        private void btnPause_Click(object sender, EventArgs e)
        {
            this._transportBar_ItemClicked(sender, new ToolStripItemClickedEventArgs(_btnPause));
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            this._transportBar_ItemClicked(sender, new ToolStripItemClickedEventArgs(_btnStop));
        }

        private void btnForwardFrame_Click(object sender, EventArgs e)
        {
            this._transportBar_ItemClicked(sender, new ToolStripItemClickedEventArgs(_btnForwardFrame));
        }

        private void btnForwardPlay_Click(object sender, EventArgs e)
        {
            this._transportBar_ItemClicked(sender, new ToolStripItemClickedEventArgs(_btnForwardPlay));
        }

        private void btnFowardFile_Click(object sender, EventArgs e)
        {
            this._transportBar_ItemClicked(sender, new ToolStripItemClickedEventArgs(_btnFowardFile));
        }

        private void btnFullScreen_Click(object sender, EventArgs e)
        {
            this._transportBar_ItemClicked(sender, new ToolStripItemClickedEventArgs(m_btnFullScreen));
        }

        private void btnWatermarkOverlay_Click(object sender, EventArgs e)
        {
            this._transportBar_ItemClicked(sender, new ToolStripItemClickedEventArgs(m_WatermarkOverlay));
        }

        /// <summary>
        /// Skips the dispatch entirely, so no highlight changes. It sends the control's Name rather
        /// than a Tag.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            if (this.eventButtonPressed != null)
                this.eventButtonPressed(btnExport.Name);
        }

        /// <summary>
        /// Mirrors the checked state of the date/time menu item.
        /// </summary>
        public bool DateTimeDisplay = false;

        /// <summary>
        /// Only one of these two selectors is created, in OnLoad, depending on
        /// ShowPlaybackSpeedSlider. Both are null before Load.
        /// </summary>
        private ToolStripComboBox m_ComboSpeed;
        private ToolStripTrackBar m_TrackBarSpeed;
        private bool m_fullScreen;
        #endregion
        #endregion
        #endregion
    }
}
