/*
 * Hosts a native 360-degree video renderer inside a WinForms Panel placed on a PlayerControl. The
 * constructor creates the native drawing handle, attaches the panel's window as the single
 * viewport (index 0) and subscribes to the panel's mouse events. Those events forward button
 * states, cursor position, wheel delta and focus changes to the native side. Update360Image pushes
 * each frame's bytes to the renderer, and ResizeVideoWindow moves or resizes the panel. Disconnect
 * ends the cycle: it destroys the handle, unhooks the events and removes and disposes the panel,
 * after which resizing does nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using System.Security.Cryptography;

using BelriMex.Utilities;
using BelriMex.UI;




namespace BelriMex.UI
{
    /// <summary>	Provides a UI control for the GrandEye 360 data.  </summary>
    public class GrandEyeVideoObject
    {
        /// <summary>
        /// The imports below share the StdCall convention and take the handle from InitDrawing as
        /// their first argument. Because only one viewport is attached, the calls in this class
        /// pass 0 for nViewPortIndex.
        /// </summary>
        [DllImport("BelriMex360WrapperLib.dll", CallingConvention = CallingConvention.StdCall,
        CharSet = CharSet.Unicode)]
        public static extern IntPtr BelriMex360WrapperLib_InitDrawing();

        [DllImport("BelriMex360WrapperLib.dll", CallingConvention = CallingConvention.StdCall,
        CharSet = CharSet.Unicode)]
        public static extern void BelriMex360WrapperLib_Destroy(IntPtr hClient);

        [DllImport("BelriMex360WrapperLib.dll", CallingConvention = CallingConvention.StdCall,
        CharSet = CharSet.Unicode)]
        public static extern void BelriMex360WrapperLib_DetachViewPorts(IntPtr hClient);

        [DllImport("BelriMex360WrapperLib.dll", CallingConvention = CallingConvention.StdCall,
        CharSet = CharSet.Unicode)]
        public static extern void BelriMex360WrapperLib_AttachViewPorts(IntPtr hClient, int[] aWindowHandles, int nViewports);

        /// <summary>
        /// newState is 1 for a press and 0 for a release, as the mouse-down and mouse-up handlers
        /// pass them. x and y are in panel client coordinates.
        /// </summary>
        [DllImport("BelriMex360WrapperLib.dll", CallingConvention = CallingConvention.StdCall,
        CharSet = CharSet.Unicode)]
        public static extern void BelriMex360WrapperLib_LMBChanged(IntPtr hClient, int nViewPortIndex, int newState, int x, int y);

        [DllImport("BelriMex360WrapperLib.dll", CallingConvention = CallingConvention.StdCall,
        CharSet = CharSet.Unicode)]
        public static extern void BelriMex360WrapperLib_RMBChanged(IntPtr hClient, int nViewPortIndex, int newState, int x, int y);

        [DllImport("BelriMex360WrapperLib.dll", CallingConvention = CallingConvention.StdCall,
        CharSet = CharSet.Unicode)]
        public static extern void BelriMex360WrapperLib_MouseMove(IntPtr hClient, int nViewPortIndex, int x, int y);

        [DllImport("BelriMex360WrapperLib.dll", CallingConvention = CallingConvention.StdCall,
        CharSet = CharSet.Unicode)]
        public static extern void BelriMex360WrapperLib_MouseFocusChanged(IntPtr hClient, int nViewPortIndex, bool state);

        [DllImport("BelriMex360WrapperLib.dll", CallingConvention = CallingConvention.StdCall,
        CharSet = CharSet.Unicode)]
        public static extern void BelriMex360WrapperLib_MouseWheelScroll(IntPtr hClient, int nViewPortIndex, int change);

        [DllImport("BelriMex360WrapperLib.dll", CallingConvention = CallingConvention.StdCall,
        CharSet = CharSet.Unicode)]
        public static extern void BelriMex360WrapperLib_AbsolutePTZ(IntPtr hClient, int nViewPortIndex,
            int nPan, int nTilt, int nZoom);

        [DllImport("BelriMex360WrapperLib.dll", CallingConvention = CallingConvention.StdCall,
        CharSet = CharSet.Unicode)]
        public static extern void BelriMex360WrapperLib_SetViewType(IntPtr hClient, int nViewType);

        [DllImport("BelriMex360WrapperLib.dll", CallingConvention = CallingConvention.StdCall,
        CharSet = CharSet.Unicode)]
        public static extern void BelriMex360WrapperLib_SetBrightness(IntPtr hClient, float fBrightness);

        [DllImport("BelriMex360WrapperLib.dll", CallingConvention = CallingConvention.StdCall,
        CharSet = CharSet.Unicode)]
        public static extern void BelriMex360WrapperLib_SetContrast(IntPtr hClient, float fContrast);

        [DllImport("BelriMex360WrapperLib.dll", CallingConvention = CallingConvention.StdCall,
        CharSet = CharSet.Unicode)]
        public static extern void BelriMex360WrapperLib_SetSaturation(IntPtr hClient, float fSaturation);


        
        /// <summary>
        /// The bool result is marshalled from a 4-byte Win32 BOOL by default.
        /// </summary>
        [DllImport("BelriMex360WrapperLib.dll", CallingConvention = CallingConvention.StdCall,
        CharSet = CharSet.Unicode)]
        public static extern bool BelriMex360WrapperLib_UpdateFrame(IntPtr hClient, byte[] pData, int nFrameSize,
             int nFrameType, int nWidth, int nHeight);



        /// <summary>
        /// Native renderer handle. IntPtr.Zero means none exists yet or Disconnect has destroyed
        /// it, and the button and frame methods skip their native calls in that state.
        /// </summary>
        public IntPtr m_pBelriMex360Wrapper = IntPtr.Zero;

        private PlayerControl m_owner;
        public Panel m_DisplayPanel;
        /// <summary>
        /// Tracks whether the cursor is over the panel, so MouseMove sends a focus-gained notice
        /// only while this flag is false.
        /// </summary>
        private bool m_bMouseInWindow = false;

        private string m_sIPAddress;

        public enum OrientationEnum
        {
            GE_ORIENTATION_CEILING = 90,
            GE_ORIENTATION_WALL = 0,
            GE_ORIENTATION_AUTO = 1000,
            GE_ORIENTATION_TABLE = -90,
        }

        private bool bQuadOn = false;

        public GrandEyeVideoObject(PlayerControl pc, int width, int height, int left, int top)
        {
            m_owner = pc;
            m_DisplayPanel = new Panel();
            m_DisplayPanel.Location = new Point(left, top);
            m_DisplayPanel.Size = new Size(width, height);

            // The handle must exist before AttachViewPorts, which takes it as its first argument.
            m_pBelriMex360Wrapper = BelriMex360WrapperLib_InitDrawing();
            // Reading Handle makes WinForms create the panel's window if it does not exist yet, so
            // the native side receives a real window to draw into. The one-element array matches
            // the viewport count of 1.
            int[] a = new int[1];
            a[0] = (int)m_DisplayPanel.Handle;
            BelriMex360WrapperLib_AttachViewPorts(m_pBelriMex360Wrapper, a, 1);

            m_DisplayPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(displayPanel_MouseDown);
            m_DisplayPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(displayPanel_MouseUp);
            m_DisplayPanel.MouseWheel += new System.Windows.Forms.MouseEventHandler(displayPanel_MouseWheel);
            m_DisplayPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(displayPanel_MouseMove);
            m_DisplayPanel.MouseLeave += new System.EventHandler(displayPanel_MouseLeave);
            m_DisplayPanel.MouseEnter += new System.EventHandler(displayPanel_MouseEnter);

            // Layout is suspended while the panel is added and then resumed, and Refresh repaints
            // the owner so the new panel shows at once.
            m_owner.SuspendLayout();
            m_owner.Controls.Add(m_DisplayPanel);
            m_owner.ResumeLayout();
            m_owner.Refresh();
        }




        /// <summary>
        /// Order matters here. The handle is destroyed and zeroed first so the checking handlers
        /// stop calling native code; then the handlers are removed and the panel is taken off its
        /// parent and disposed. Call this at most once, because it leaves m_DisplayPanel null and
        /// the unsubscribe lines dereference it.
        /// </summary>
        public void Disconnect()
        {
            if (m_pBelriMex360Wrapper != IntPtr.Zero)
            {
                BelriMex360WrapperLib_Destroy(m_pBelriMex360Wrapper);
            }
            m_pBelriMex360Wrapper = IntPtr.Zero;

            // A new delegate removes the earlier subscription because delegates compare equal when
            // they share target and method.
            m_DisplayPanel.MouseDown -= new System.Windows.Forms.MouseEventHandler(displayPanel_MouseDown);
            m_DisplayPanel.MouseUp -= new System.Windows.Forms.MouseEventHandler(displayPanel_MouseUp);
            m_DisplayPanel.MouseWheel -= new System.Windows.Forms.MouseEventHandler(displayPanel_MouseWheel);
            m_DisplayPanel.MouseMove -= new System.Windows.Forms.MouseEventHandler(displayPanel_MouseMove);
            m_DisplayPanel.MouseLeave -= new System.EventHandler(displayPanel_MouseLeave);
            m_DisplayPanel.MouseEnter -= new System.EventHandler(displayPanel_MouseEnter);

            // Parent is the control the panel was added to, so the panel must still be attached
            // when this runs.
            m_DisplayPanel.Parent.Controls.Remove(m_DisplayPanel);
            m_DisplayPanel.Dispose();
            m_DisplayPanel = null;
        }

        /// <summary>	Resize video window.  </summary>
        ///
        /// <param name="owner">  	The player control that holds the video window. </param>
        /// <param name="width"> 	The width. </param>
        /// <param name="height">	The height. </param>
        public void ResizeVideoWindow(PlayerControl owner, int width, int height, int left, int top)
        {
            // Only the stored owner changes; the panel stays in the Controls collection it was
            // first added to. After Disconnect the panel is null, so the geometry update is
            // skipped.
            m_owner = owner;
            if (m_DisplayPanel != null)
            {
                m_DisplayPanel.Location = new Point(left, top);
                m_DisplayPanel.Size = new Size(width, height);
            }
        }




        /// <summary>	Display panel mouse down.  </summary>
        ///
        /// <param name="sender">	Source of the event. </param>
        /// <param name="e">	 	Mouse event information. </param>
        private void displayPanel_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left and right buttons are forwarded, each with state 1; other buttons are
            // ignored.
            if (m_pBelriMex360Wrapper != IntPtr.Zero)
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    BelriMex360WrapperLib_LMBChanged(m_pBelriMex360Wrapper, 0, 1, e.X, e.Y);
                }
                else if (e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    BelriMex360WrapperLib_RMBChanged(m_pBelriMex360Wrapper, 0, 1, e.X, e.Y);
                }
            }
        }

        /// <summary>	Display panel mouse up.  </summary>
        ///
        /// <param name="sender">	Source of the event. </param>
        /// <param name="e">	 	Mouse event information. </param>
        private void displayPanel_MouseUp(object sender, MouseEventArgs e)
        {
            // Mirrors the mouse-down handler with state 0, so a press and its release reach the
            // same native button call.
            if (m_pBelriMex360Wrapper != IntPtr.Zero)
            {
                if (e.Button == MouseButtons.Left)
                {
                    BelriMex360WrapperLib_LMBChanged(m_pBelriMex360Wrapper, 0, 0, e.X, e.Y);
                }
                else if (e.Button == MouseButtons.Right)
                {
                    BelriMex360WrapperLib_RMBChanged(m_pBelriMex360Wrapper, 0, 0, e.X, e.Y);
                }
            }
        }

        /// <summary>	Display panel mouse move.  </summary>
        ///
        /// <param name="sender">	Source of the event. </param>
        /// <param name="e">	 	Mouse event information. </param>
        private void displayPanel_MouseMove(object sender, MouseEventArgs e)
        {
            // Position is forwarded on every move. The focus-gained notice goes out only while
            // m_bMouseInWindow is false. Since MouseEnter already sets the flag to true, that
            // means a move arriving before any enter event, or after a leave without a new enter.
            BelriMex360WrapperLib_MouseMove(m_pBelriMex360Wrapper, 0, e.X, e.Y);
            if (m_bMouseInWindow == false)
                BelriMex360WrapperLib_MouseFocusChanged(m_pBelriMex360Wrapper, 0, true);

            m_bMouseInWindow = true;
        }

        /// <summary>	Display panel mouse leave.  </summary>
        ///
        /// <param name="sender">	Source of the event. </param>
        /// <param name="e">	 	Event information. </param>
        private void displayPanel_MouseLeave(object sender, EventArgs e)
        {
            // Clearing the flag lets a later move that arrives while it is still false send
            // focus-gained again.
            m_bMouseInWindow = false;
            BelriMex360WrapperLib_MouseFocusChanged(m_pBelriMex360Wrapper, 0, false);
        }

        /// <summary>	Display panel mouse enter.  </summary>
        ///
        /// <param name="sender">	Source of the event. </param>
        /// <param name="e">	 	Event information. </param>
        private void displayPanel_MouseEnter(object sender, EventArgs e)
        {
            // Focusing the panel makes it the control that receives MouseWheel events, which
            // WinForms sends to the focused control.
            m_bMouseInWindow = true;
            m_DisplayPanel.Focus();
        }

        /// <summary>	Display panel mouse wheel.  </summary>
        ///
        /// <param name="sender">	Source of the event. </param>
        /// <param name="e">	 	Mouse event information. </param>
        private void displayPanel_MouseWheel(object sender, MouseEventArgs e)
        {
            // Delta is the raw wheel change, for example +120 for one notch away from the user and
            // -120 for one toward, passed on without scaling.
            BelriMex360WrapperLib_MouseWheelScroll(m_pBelriMex360Wrapper, 0, e.Delta);
        }

        /// <summary>	Updates the 360 image described by image.  </summary>
        ///
        /// <param name="image">	The image. </param>
        public void Update360Image(eSampleType m_CameraStreamType, byte[] image, int nWidth, int nHeight)
        {
            // Frames arriving after Disconnect are dropped by this check. nFrameSize is always
            // image.Length, so the whole array goes as one frame, and the integer value of the
            // sample type is sent as the frame type.
            if (m_pBelriMex360Wrapper != IntPtr.Zero)
            {
                BelriMex360WrapperLib_UpdateFrame(m_pBelriMex360Wrapper, image, image.Length,
                    (int)m_CameraStreamType, nWidth, nHeight);
            }
        }
    }
}
