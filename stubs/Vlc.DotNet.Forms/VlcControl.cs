// Stand-in for Vlc.DotNet.Forms (a media player, so a plain stand-in): Play shows the chosen
// file's name and its first frame (taken with Debian's ffmpeg when it is there); IsPlaying holds
// until Stop.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Vlc.DotNet.Forms
{
    public class VlcLibDirectoryNeededEventArgs : EventArgs
    {
        public DirectoryInfo VlcLibDirectory { get; set; }
    }

    public class VlcControl : Control, ISupportInitialize
    {
        string media;
        Image firstFrame;

        public VlcControl()
        {
            VlcMediaPlayer = new MediaPlayer(this);
            Video = new VideoSettings();
            BackColor = Color.Black;
            ForeColor = Color.White;
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public event EventHandler<VlcLibDirectoryNeededEventArgs> VlcLibDirectoryNeeded;
        public DirectoryInfo VlcLibDirectory { get; set; }
        public string[] VlcMediaplayerOptions { get; set; }
        public int Spu { get; set; }
        public MediaPlayer VlcMediaPlayer { get; }
        public VideoSettings Video { get; }
        public bool IsPlaying { get; private set; }

        public void BeginInit() { }

        public void EndInit()
        {
            var e = new VlcLibDirectoryNeededEventArgs();
            VlcLibDirectoryNeeded?.Invoke(this, e);
            if (e.VlcLibDirectory != null) VlcLibDirectory = e.VlcLibDirectory;
        }

        public void Play() => Start(media);

        public void Play(string mrl, params string[] options) => Start(mrl);

        public void Stop()
        {
            IsPlaying = false;
            Invalidate();
        }

        void Start(string mrl)
        {
            media = mrl;
            firstFrame?.Dispose();
            firstFrame = mrl != null && File.Exists(mrl) ? FirstFrame(mrl) : null;
            IsPlaying = true;
            Invalidate();
        }

        static Image FirstFrame(string file)
        {
            var png = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            try
            {
                using (var p = Process.Start(new ProcessStartInfo("ffmpeg", $"-loglevel error -y -i \"{file}\" -frames:v 1 \"{png}\"") { UseShellExecute = false, CreateNoWindow = true }))
                    p.WaitForExit(10000);
                if (!File.Exists(png)) return null;
                using (var img = Image.FromFile(png)) return new Bitmap(img);
            }
            catch (Exception) { return null; }
            finally { if (File.Exists(png)) File.Delete(png); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (firstFrame != null) e.Graphics.DrawImage(firstFrame, ClientRectangle);
            if (media != null) TextRenderer.DrawText(e.Graphics, (IsPlaying ? "▶ " : "■ ") + Path.GetFileName(media), Font, new Point(8, 8), ForeColor);
        }

        public class MediaPlayer
        {
            readonly VlcControl owner;
            internal MediaPlayer(VlcControl owner) { this.owner = owner; }
            public void SetMedia(FileInfo file, params string[] options) => owner.media = file.FullName;
        }

        public class VideoSettings
        {
            public string AspectRatio { get; set; }
        }
    }
}
