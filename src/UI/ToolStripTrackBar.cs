using System;
using System.Windows.Forms;
using System.ComponentModel;
namespace BelriMex.UI
{
    /// <summary>
    /// Puts a WinForms TrackBar on a ToolStrip and exposes its Value and its Scroll event.
    /// </summary>
    public class ToolStripTrackBar : ToolStripControlHost
    {
        private System.ComponentModel.IContainer components;

        #region Designer generated code
        /// <summary>
        /// Required for designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public ToolStripTrackBar()
            : base(new TrackBar())
        {
            TrackBarControl.Minimum = 0;
            // The default range is 0 to 5 in steps of 1, with a tick at every step.
            TrackBarControl.Maximum = 5;

            TrackBarControl.LargeChange = 1;
            TrackBarControl.SmallChange = 1;
            TrackBarControl.TickFrequency = 1;
        }

        public TrackBar TrackBarControl
        {
            get { return Control as TrackBar; }
        }

        public int Value
        {
            get { return TrackBarControl.Value; }

            // Values outside Minimum to Maximum make TrackBar throw ArgumentOutOfRangeException.
            set { TrackBarControl.Value = value; }
        }

        protected override void OnSubscribeControlEvents(Control control)
        {
            // Call the base so the base events are connected.
            base.OnSubscribeControlEvents(control);

            // Cast the control to a TrackBar control.
            TrackBar trackBarControl = (TrackBar)control;

            // Add the event.
            trackBarControl.Scroll += new EventHandler(trackBarControl_Scroll);
        }

        /// <summary>
        /// Removing the handler here mirrors adding it in OnSubscribeControlEvents, so replacing or
        /// disposing the hosted control does not leave a stale handler behind.
        /// </summary>
        protected override void OnUnsubscribeControlEvents(Control control)
        {
            // Call the base method so the basic events are unsubscribed.
            base.OnUnsubscribeControlEvents(control);

            // Cast the control to a TrackBar control.
            TrackBar trackBarControl = (TrackBar)control;

            // Remove the event.
            trackBarControl.Scroll -= new EventHandler(trackBarControl_Scroll);
        }

        #region Events (wrapper)
        // Add a Scroll event that wraps the trackBar control's Scroll event 
        EventHandler onScroll;
        public event EventHandler Scroll
        {
            add
            {

                onScroll += value;
            }
            remove { onScroll -= value; }
        }

        /// <summary>
        /// The sender passed on is the inner TrackBar, not this ToolStrip item.
        /// </summary>
        private void trackBarControl_Scroll(object sender, EventArgs e)
        {
            // Raise the Scroll event when the track bar raises its Scroll event.
            if (onScroll != null)
                onScroll(sender, e);
        }
        #endregion
    }
}
