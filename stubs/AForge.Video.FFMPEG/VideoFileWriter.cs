// Stand-in for AForge.Video.FFMPEG: VideoFileWriter writes a real MP4 by piping raw frames to
// Debian's ffmpeg program.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace AForge.Video.FFMPEG
{
    public enum VideoCodec { Default, MPEG4, WMV1, WMV2, MSMPEG4v2, MSMPEG4v3, H263P, FLV1, MPEG2, Raw }

    public class VideoFileWriter : IDisposable
    {
        Process ffmpeg;
        int width, height;

        public bool IsOpen => ffmpeg != null;

        public void Open(string fileName, int width, int height, int frameRate, VideoCodec codec, int bitRate)
        {
            Close();
            this.width = width;
            this.height = height;
            var info = new ProcessStartInfo("ffmpeg",
                $"-y -loglevel error -f rawvideo -pix_fmt bgra -s {width}x{height} -r {frameRate} -i - -c:v mpeg4 -b:v {bitRate} -pix_fmt yuv420p \"{fileName.Replace('\\', '/')}\"")
            { UseShellExecute = false, RedirectStandardInput = true, CreateNoWindow = true };
            ffmpeg = Process.Start(info);
        }

        public void WriteVideoFrame(Bitmap frame)
        {
            if (ffmpeg == null) throw new InvalidOperationException("The writer is not open.");
            using (var scaled = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            {
                using (var g = Graphics.FromImage(scaled)) g.DrawImage(frame, 0, 0, width, height);
                var data = scaled.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                var row = new byte[width * 4];
                try
                {
                    for (int y = 0; y < height; y++)
                    {
                        Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, row.Length);
                        ffmpeg.StandardInput.BaseStream.Write(row, 0, row.Length);
                    }
                }
                finally { scaled.UnlockBits(data); }
            }
        }

        public void Close()
        {
            if (ffmpeg == null) return;
            ffmpeg.StandardInput.Close();
            ffmpeg.WaitForExit(30000);
            ffmpeg.Dispose();
            ffmpeg = null;
        }

        public void Dispose() => Close();
    }
}
