// Stand-in for AForge.Video.DirectShow (a camera is a device). One camera is listed when
// CAMERA_STANDIN_IMAGES names an image file or a folder of images, none when it is unset; its name
// is CAMERA_STANDIN_NAME (default "Intra Oral Camera"). The camera delivers the images as frames,
// about 25 a second, cycling through the folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using AForge.Video;

namespace AForge.Video.DirectShow
{
    public static class FilterCategory
    {
        public static readonly Guid VideoInputDevice = new Guid("860BB310-5D01-11d0-BD3B-00A0C911CE86");
    }

    public class FilterInfo
    {
        public FilterInfo(string name, string moniker) { Name = name; MonikerString = moniker; }
        public string Name { get; }
        public string MonikerString { get; }
    }

    public class FilterInfoCollection : IEnumerable<FilterInfo>
    {
        readonly List<FilterInfo> items = new List<FilterInfo>();

        public FilterInfoCollection(Guid category)
        {
            var path = Environment.GetEnvironmentVariable("CAMERA_STANDIN_IMAGES");
            if (category == FilterCategory.VideoInputDevice && !string.IsNullOrEmpty(path) && (File.Exists(path) || Directory.Exists(path)))
                items.Add(new FilterInfo(Environment.GetEnvironmentVariable("CAMERA_STANDIN_NAME") ?? "Intra Oral Camera", path));
        }

        public int Count => items.Count;
        public FilterInfo this[int index] => items[index];
        public IEnumerator<FilterInfo> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    public class VideoCapabilities
    {
        public VideoCapabilities(Size size) { FrameSize = size; }
        public Size FrameSize { get; }
        public int AverageFrameRate => 25;
    }

    public class VideoCaptureDevice : IVideoSource
    {
        readonly List<string> files;
        Thread thread;
        volatile bool stop;

        public VideoCaptureDevice(string monikerString)
        {
            files = Directory.Exists(monikerString)
                ? Directory.GetFiles(monikerString).Where(f => new[] { ".jpg", ".jpeg", ".png", ".bmp" }.Contains(Path.GetExtension(f).ToLowerInvariant())).OrderBy(f => f).ToList()
                : new List<string> { monikerString };
            VideoCapabilities = files.Take(1).Select(f => { using (var img = Image.FromFile(f)) return new VideoCapabilities(img.Size); }).ToArray();
        }

        public event NewFrameEventHandler NewFrame;
        public event PlayingFinishedEventHandler PlayingFinished;
        public VideoCapabilities[] VideoCapabilities { get; }
        public VideoCapabilities VideoResolution { get; set; }
        public bool IsRunning => thread != null && thread.IsAlive;

        public void Start()
        {
            if (IsRunning) return;
            stop = false;
            thread = new Thread(Run) { IsBackground = true, Name = "camera stand-in" };
            thread.Start();
        }

        public void SignalToStop() { stop = true; }

        void Run()
        {
            // A camera delivers 24-bit RGB frames.
            var frames = files.Select(f =>
            {
                using (var img = Image.FromFile(f))
                {
                    var frame = new Bitmap(img.Width, img.Height, PixelFormat.Format24bppRgb);
                    using (var g = Graphics.FromImage(frame)) g.DrawImage(img, 0, 0, img.Width, img.Height);
                    return frame;
                }
            }).ToList();
            for (int i = 0; !stop; i++)
            {
                using (var frame = (Bitmap)frames[i % frames.Count].Clone())
                    NewFrame?.Invoke(this, new NewFrameEventArgs(frame));
                Thread.Sleep(40);
            }
            PlayingFinished?.Invoke(this, ReasonToFinishPlaying.StoppedByUser);
        }
    }
}
