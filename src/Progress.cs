/*
 * Shows a circular progress indicator as an overlay centred on the master form. It is driven both
 * by the CAD control's Progress event and by explicit Wait calls. A counter of pending waits keeps
 * it spinning, while a non-zero percent shows a wedge with the value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DevComponents.DotNetBar.Controls;
using VectorDraw.Professional.Control;

namespace mm
{
    class Progress : System.Windows.Forms.UserControl
    {
        private MasterForm master;

        /// <summary>
        /// Added to the master's controls and brought to the front so it sits above them; it starts
        /// hidden.
        /// </summary>
        public Progress(MasterForm masterform)
        {
            InitializeComponent();
            Visible = false;
            master = masterform;
            master.Controls.Add(this);
            BringToFront();
            master.CAD.Progress += new ProgressEventHandler(CAD_Progress);
        }

        ~Progress()
        {
            master.CAD.Progress -= new ProgressEventHandler(CAD_Progress);
            master = null;
        }

        private int waiting = 0;

        /// <summary>
        /// Calls nest, so each Wait(true) needs a matching Wait(false); two true calls and one
        /// false leave waiting at 1 and the wait cursor on. Percent(0) then recomputes spinner and
        /// visibility.
        /// </summary>
        public void Wait(bool value)
        {
            if (value)
                waiting++;
            else
                waiting--;
            Application.UseWaitCursor = Waiting;
            Cursor = Cursors.Default;
            Percent(0);
        }

        public bool Waiting { get { return waiting > 0; } }
        
        private long ticks = 0;
        
        public void Percent(int value)
        {
            Counter.Value = value;
            // The spinner runs only for percent 0 while waiting; a non-zero percent shows the
            // value instead.
            bool running = value == 0 && Waiting;
            if (Counter.IsRunning != running)
                Counter.IsRunning = running;
            // Centred when it becomes visible: a 1000x800 parent and the 128x128 control give
            // location (436, 336).
            bool visible = (value != 0 || Waiting) && Parent.Visible;
            if (Visible != visible)
            {
                if (visible)
                    Location = new Point((Parent.Width - Width) / 2, (Top = (Parent.Height - Height) / 2));
                Visible = visible;
                if (visible)
                    Refresh();
            }
            if (visible)
                if (DateTime.Now.Ticks - ticks > 1000000)
                {
                    Counter.Refresh();
                    ticks = DateTime.Now.Ticks;
                }
        }

        void CAD_Progress(object sender, long percent, string jobDescription)
        {
            // While waiting, zero reports from the CAD control are ignored so the spinner state
            // set by Wait stays as is.
            if (Waiting && percent == 0)
                return;
            Percent((int)percent);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.Controls.CircularProgress Counter;

        private void InitializeComponent()
        {
            this.Counter = new DevComponents.DotNetBar.Controls.CircularProgress();
            this.SuspendLayout();
            // 
            // Counter
            // 
            this.Counter.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.Counter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Counter.FocusCuesEnabled = false;
            this.Counter.Font = new System.Drawing.Font("Segoe UI", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Counter.Location = new System.Drawing.Point(16, 16);
            this.Counter.Name = "Counter";
            this.Counter.PieBorderDark = System.Drawing.Color.Transparent;
            this.Counter.PieBorderLight = System.Drawing.Color.Transparent;
            this.Counter.ProgressBarType = DevComponents.DotNetBar.eCircularProgressType.Wedge;
            this.Counter.ProgressColor = System.Drawing.Color.Black;
            this.Counter.ProgressTextFormat = "";
            this.Counter.ProgressTextVisible = true;
            this.Counter.Size = new System.Drawing.Size(96, 96);
            this.Counter.SpokeBorderDark = System.Drawing.Color.Transparent;
            this.Counter.SpokeBorderLight = System.Drawing.Color.Transparent;
            this.Counter.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
            this.Counter.TabIndex = 2;
            // 
            // Progress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.Controls.Add(this.Counter);
            this.Name = "Progress";
            this.Padding = new System.Windows.Forms.Padding(16);
            this.Size = new System.Drawing.Size(128, 128);
            this.ResumeLayout(false);
        }
    }
}
