// The client's own heatmap contract (namespace Zalvanix.ZMC.Heatmapping), kept here because the graphics engine stand-in draws from it.
using System;
using System.Collections.Generic;

namespace Zalvanix.ZMC.Heatmapping
{
    /// <summary>
    /// Heatmap contracts: data points, a frame source with metadata, and an animation controller
    /// with close and frame events.
    /// </summary>
    public class DataPoint
    {
        public string Id { get; set; }
        public string ModuleName { get; set; }
        public int SensorNo { get; set; }
        public float Value { get; set; }
    }

    public interface IFrameSource
    {
        IEnumerable<DataPoint> DataPoints { get; }
        DateTime TimeStamp { get; }
        int FrameNo { get; }
        TimeSpan FramePeriod { get; }
        string MaxValueDisplay { get; }
        float MaxValue { get; }
        double StampSize { get; }
        int MaxFrame { get; }
        void MoveToFrameNo(Func<int, int?> getNextFrame);
    }

    public interface IHeatmapController
    {
        event EventHandler HeatmapClosed;
        event EventHandler<int> FrameAvail;
        bool IsAnimated { get; }
        bool AnimationRepeating { get; set; }
        bool AnimationRunning { get; }
        void StartAnimation(bool repeating);
        void StopAnimation();
        void MoveToFrame(int value);
        void SendHeatmapClosed();
    }
}
