// Stand-in for AForge.Controls: VideoSourcePlayer shows the frames of its video source, raises
// NewFrame (with the frame by reference) before it shows each one, and keeps the last frame;
// PictureBox is the WinForms one.
using System;
using System.Drawing;
using System.Windows.Forms;
using AForge.Video;

namespace AForge.Controls
{
    public class PictureBox : System.Windows.Forms.PictureBox { }

    public class VideoSourcePlayer : Control
    {
        IVideoSource source;
        Bitmap current;
        readonly object sync = new object();

        public VideoSourcePlayer()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = Color.Black;
        }

        public delegate void NewFrameHandler(object sender, ref Bitmap image);
        public event NewFrameHandler NewFrame;
        public event PlayingFinishedEventHandler PlayingFinished;

        public Color BorderColor { get; set; } = Color.Black;

        public IVideoSource VideoSource
        {
            get => source;
            set
            {
                if (source != null) { source.NewFrame -= OnSourceFrame; source.PlayingFinished -= OnSourceFinished; }
                source = value;
                if (source != null) { source.NewFrame += OnSourceFrame; source.PlayingFinished += OnSourceFinished; }
            }
        }

        public bool IsRunning => source != null && source.IsRunning;

        public void Start() => source?.Start();

        public void SignalToStop() => source?.SignalToStop();

        public Bitmap GetCurrentVideoFrame()
        {
            lock (sync) return (Bitmap)current?.Clone();
        }

        void OnSourceFrame(object sender, NewFrameEventArgs e)
        {
            var frame = (Bitmap)e.Frame.Clone();
            NewFrame?.Invoke(this, ref frame);
            lock (sync)
            {
                current?.Dispose();
                current = frame;
            }
            try
            {
                if (IsHandleCreated && !IsDisposed) BeginInvoke((Action)Invalidate);
            }
            catch (InvalidOperationException) { }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) source?.SignalToStop();
            base.Dispose(disposing);
        }

        void OnSourceFinished(object sender, ReasonToFinishPlaying reason) => PlayingFinished?.Invoke(this, reason);

        protected override void OnPaint(PaintEventArgs e)
        {
            lock (sync)
            {
                if (current != null) e.Graphics.DrawImage(current, ClientRectangle);
            }
            if (BorderColor.A > 0) using (var pen = new Pen(BorderColor)) e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
        }
    }
}
