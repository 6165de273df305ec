// Stand-in for the AForge.NET video library (AForge.Video): the frame event types shared by the
// camera and the player stand-ins.
using System;
using System.Drawing;

namespace AForge.Video
{
    public enum ReasonToFinishPlaying { EndOfStreamReached, StoppedByUser, DeviceLost, VideoSourceError }

    public class NewFrameEventArgs : EventArgs
    {
        public NewFrameEventArgs(Bitmap frame) { Frame = frame; }
        public Bitmap Frame { get; }
    }

    public delegate void NewFrameEventHandler(object sender, NewFrameEventArgs eventArgs);
    public delegate void PlayingFinishedEventHandler(object sender, ReasonToFinishPlaying reason);

    /// <summary>A source of frames: the camera stand-in.</summary>
    public interface IVideoSource
    {
        event NewFrameEventHandler NewFrame;
        event PlayingFinishedEventHandler PlayingFinished;
        bool IsRunning { get; }
        void Start();
        void SignalToStop();
    }
}
