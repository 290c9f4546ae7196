using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;

using Zalvanix.ZMC.Server;
using Zalvanix.ZMC.Graphics;
using Zalvanix.ZMC.Client;

namespace Zalvanix.ZMC.Heatmapping
{
	/// <summary>
	/// Manages the population of occupancy heatmaps and playback from historical data.
	/// Animated playback (if supported) is on a timer, with a bool set to track repetition.
	/// </summary>
	class HeatmapCoordinator : IHeatmapController
	{
		private MainForm mainForm;
		private HeatmapParams heatmapParams;
		private GraphicWindow gw;
		private IFrameSource frameSource;
		private Timer timer;
		/// <summary>
		/// Volatile because the timer callback reads this on a thread-pool thread while the UI may
		/// set it at any time.
		/// </summary>
		private volatile bool animationRepeating = true;

		public HeatmapCoordinator(MainForm mainForm, GraphicWindow gw, HeatmapParams heatmapParams)
		{
			this.mainForm = mainForm;
			this.heatmapParams = heatmapParams;
			this.gw = gw;
		}
		public bool IsAnimated { get; private set; }

		#region Event - HeatmapClosed
		public event EventHandler HeatmapClosed;
		public void SendHeatmapClosed()
		{
			if (HeatmapClosed != null)
				HeatmapClosed(this, new EventArgs());
		}
		#endregion

		#region Event - FrameAvailable
		public event EventHandler<int> FrameAvail;

		#region Animation Control
		public bool AnimationRepeating
		{
			get { return animationRepeating; }
			set { animationRepeating = value; }
		}

		/// <summary>
		/// True from StartAnimation until StopAnimation clears the timer, including after a
		/// non-repeating run ends itself.
		/// </summary>
		public bool AnimationRunning { get { return timer != null; } }
		public void StartAnimation(bool repeating)
		{
			animationRepeating = repeating;
			// First tick after 1 s, then every 1 s. Ticks run on thread-pool threads, so
			// FrameAvail is raised off the UI thread.
			timer = new System.Threading.Timer(timerTick, null, 1000, 1000);
		}

		/// <summary>
		/// Advances one frame per tick. Past the last frame it wraps to frame 1 when repeating.
		/// Otherwise it returns null, so the frame stays put and the timer is stopped.
		/// </summary>
		private void timerTick(object state)
		{
			bool shouldStop = false;

			//Frame number is signed actually, to handle historical addressing
			frameSource.MoveToFrameNo(currentFrame =>
			{
				// With MaxFrame 12 and current frame 12, nextFrame is 13; it becomes 1 when
				// repeating.
				int nextFrame = currentFrame + 1;
				if (nextFrame > frameSource.MaxFrame)
				{
					if (animationRepeating)
						nextFrame = 1;
					else
					{
						shouldStop = true;
						// Null tells MoveToFrameNo to keep the current frame rather than throw.
						return null;
					}
				}

				return nextFrame;
			});

			// Stopped after MoveToFrameNo returns, so the timer is never disposed while the frame
			// lock is held.
			if (shouldStop)
				StopAnimation();

			// Raised on the stopping tick too, so listeners still receive the final frame number.
			if (FrameAvail != null)
				FrameAvail(this, frameSource.FrameNo);
		}

		public void StopAnimation()
		{
			var stopped = Interlocked.Exchange(ref timer, null);
			if (stopped != null)
				stopped.Dispose();
		}

		#endregion

		#endregion

		/// <summary>
		/// Invoked when the HeatmapParams includes a SelectedPeriod
		/// </summary>
		internal void Init()
		{
			// The frame source must exist before the panel and layer are built, because both read
			// from it (MaxValueDisplay, the layer's data).
			SensorDetails sourceDevices = new SensorDetails(mainForm.DataServer, mainForm.NetworkEngine, gw);
			var queryClient = new HeatmapQueryClient(mainForm.ProjectServer, mainForm.DataServer, mainForm.NetworkEngine);

			// Throws when no source supports the parameters; the rest of Init then never runs.
			frameSource = FrameSource.Create(sourceDevices, queryClient, heatmapParams);
			// Only sources with more than one frame count as animated; the base default MaxFrame
			// is 1.
			IsAnimated = frameSource.MaxFrame > 1;

			pnlHeatmapDetails pnlDetails = new pnlHeatmapDetails(heatmapParams, this, frameSource.MaxValueDisplay);

			gw.InitHeatmapLayer(frameSource, this);

			pnlDetails.DoRemoveFromLayout = mainForm.AddHeatmappingPanel(pnlDetails);
		}

		/// <summary>
		/// Called by playback buttons to directly switch frames
		/// </summary>
		public void MoveToFrame(int value)
		{
			// Ignores the current frame. BufferedFrameSource throws ArgumentOutOfRangeException
			// for 0 or above MaxFrame. Sources that keep the base MoveToFrameNo throw
			// NotSupportedException.
			frameSource.MoveToFrameNo(_ => value);
			if (FrameAvail != null)
				FrameAvail(this, frameSource.FrameNo);
		}
	}

	/// <summary>
	/// Subroutine of HeatmapCoordinator:
	/// Provides occupancy data points to plot a heatmap.
	/// Since data timestamps may not cleanly align with
	/// DateTime.Now, the ingest is buffered to one tick per configured
	/// datapoint per FramePeriod.
	/// 
	/// The fastest query that is supported is one key per 5 minutes.
	/// 
	/// MVP features:
	///		Static display across a defined range
	///		Use average NN as max display size
	///		Only support selectable percent mode
	/// </summary>
	abstract class FrameSource : IFrameSource
	{
		#region IFrameSource Implementation (abstract members)
		/// <summary>
		/// Returns the datapoints for the active frame
		/// </summary>
		public abstract IEnumerable<DataPoint> DataPoints { get; }

		/// <summary>
		/// Gets the label for the period of the current active frame
		/// </summary>
		public abstract System.DateTime TimeStamp { get; }

		/// <summary>
		/// Returns the frame that DataPoints currently represents.
		/// Used to highlight the active range.
		/// </summary>
		public abstract int FrameNo { get; }

		/// <summary>
		/// Returns the period described by the active frame.
		/// Used to label the time of the frame in heatmap detail panel.
		/// </summary>
		public abstract TimeSpan FramePeriod { get; }

		/// <summary>
		/// Returns a formatted representation of the max display range
		/// </summary>
		public abstract string MaxValueDisplay { get; }

		/// <summary>
		/// Returns the value range use to calculate rendered color
		/// </summary>
		public abstract float MaxValue { get; }
		#endregion
		#region IFrameSource Implementation (optional members)
		public double StampSize { get { return getStampSize(); } }
		public int MaxFrame { get { return getMaxFrame(); } }
		#endregion

		static public IFrameSource Create(SensorDetails sourceDevices, HeatmapQueryClient queryClient, HeatmapParams prms)
		{
			// Example: an average nearest-neighbour distance of 40 gives a stamp size hint of 60.
			double stampSizeHint = sourceDevices.GetAverageNearestNeighbour() * 1.5;
			FrameSource res;

			// Both checks require ValueSubject and split on prms.Animated, so at most one can
			// succeed.
			if (PercentageOverPeriodStaticFrameSource.CanCreateFor(prms, sourceDevices, queryClient, stampSizeHint, out res))
				return res;

			if (PercentageUngroupedAnimationFrameSource.CanCreateFor(prms, sourceDevices, queryClient, stampSizeHint, out res))
				return res;

			// Reached for any subject other than ValueSubject.
			throw new Exception("The selected heatmap parameters are not supported at present");
		}

		/// <summary>
		/// Specific to BufferedFrameSource.
		/// Advances the frame, ensuring the first frame is always valid, and invoked under a lock.
		/// Will throw an ArgumentOutOfRange is getNextFrame produces an invalid value (0, or > max)
		/// </summary>
		/// <param name="getNextFrame"></param>
		public virtual void MoveToFrameNo(Func<int, int?> getNextFrame)
		{
			// Only BufferedFrameSource overrides this; DemoFrameSource inherits the throw.
			throw new NotSupportedException();
		}

		/// <summary>
		/// May override if only one stampsize value makes sense - uses a fixed size, or else average NN
		/// </summary>
		protected virtual double getStampSize() { return 50; }

		/// <summary>
		/// One frame means a single static display, so IsAnimated stays false.
		/// </summary>
		protected virtual int getMaxFrame() { return 1; }
	}

	class DemoFrameSource : FrameSource
	{
		SensorDetails sourceDevices;
		readonly double stampSize;
		private HeatmapParams prms;

		public DemoFrameSource(SensorDetails sourceDevices, double stampSizeHint, HeatmapParams prms)
		{
			this.sourceDevices = sourceDevices;
			this.stampSize = stampSizeHint;
			this.prms = prms;
		}

		private int getBlockNo(string funcName)
		{
			return int.Parse(new String(funcName.Reverse().TakeWhile(Char.IsDigit).Reverse().ToArray()));
		}

		public override IEnumerable<DataPoint> DataPoints
		{
			get
			{
				// Every sensor gets Value 1, equal to MaxValue, so every stamp draws at full
				// scale.
				return sourceDevices.GetSensorKeys()
					.Select(sk =>
					{
						DatapointKey datapointKey = sourceDevices.GetDatapointKey(sk);

						return new DataPoint
						{
							Id = datapointKey.Id,
							ModuleName = datapointKey.ModuleId,
							SensorNo = datapointKey.SensorNo,
							Value = 1
						};
					});
			}
		}

		public override System.DateTime TimeStamp { get { return DateTime.Now; } }
		public override int FrameNo { get { return 1; } }
		public override TimeSpan FramePeriod { get { return TimeSpan.FromMinutes(5); } }
		public override string MaxValueDisplay { get { return "100%"; } }
		public override float MaxValue { get { return 1; } } //Full scale

		protected override double getStampSize() { return stampSize; }
	}

	/// <summary>
	/// The chosen display type does not find animation periods, or subject (count/dwell)
	/// </summary>
	class PercentageOverPeriodStaticFrameSource
	{
		public static bool CanCreateFor(HeatmapParams prms, SensorDetails sourceDevices, HeatmapQueryClient queryClient, double stampSizeHint, out FrameSource res)
		{
			res = null;
			// Only static displays of ValueSubject are handled here.
			if (prms.Animated || prms.Subject != HeatmapSubject.ValueSubject)
				return false;

			int sliceSize = FrameSourceUtils.GetSliceSize(prms);

			// One slice of sliceSize 5-minute blocks. StartTime must have a value or .Value
			// throws.
			SeriesQueryResult query = queryClient.GetOccupancySlices(sourceDevices, prms.StartTime.Value, sliceSize, 1);

			var frame = FrameSourceUtils.SlicesToFrame(sourceDevices, query.TakeDatapoints(sourceDevices.Count));

			// Example: sliceSize 12 gives a 60-minute frame period.
			res = new BufferedFrameSource(sourceDevices, stampSizeHint, prms.StartTime.Value, TimeSpan.FromMinutes(5 * sliceSize), 1, new[] { frame }.ToList());
			return true;
		}
	}

	/// <summary>
	/// The chosen display type supports animation, summing to percentageover X
	/// </summary>
	class PercentageUngroupedAnimationFrameSource
	{
		public static bool CanCreateFor(HeatmapParams prms, SensorDetails sourceDevices, HeatmapQueryClient queryClient, double stampSizeHint, out FrameSource res)
		{
			SeriesQueryResult query;
			res = null;

			if (!prms.Animated || prms.Subject != HeatmapSubject.ValueSubject)
				return false;

			int frameCount = FrameSourceUtils.GetRepeats(prms);
			int sliceSize = FrameSourceUtils.GetSliceSize(prms);

			TimeSpan framePeriod = TimeSpan.FromMinutes(sliceSize * 5);

			query = queryClient.GetOccupancySlices(sourceDevices, prms.StartTime.Value, sliceSize, frameCount);

			// Frames are cut from the stream in order, sourceDevices.Count slices each, so the
			// stream must list one slice per sensor per period, period by period.
			var allFrames = Enumerable.Range(0, frameCount)
				.Select(_ => FrameSourceUtils.SlicesToFrame(sourceDevices, query.TakeDatapoints(sourceDevices.Count)))
				.ToList();

			res = new BufferedFrameSource(sourceDevices, stampSizeHint, prms.StartTime.Value, framePeriod, frameCount, allFrames);
			return true;
		}
	}

	class BufferedFrameSource : FrameSource
	{
		readonly SensorDetails sensors;
		readonly double stampSize;
		readonly DateTime startTime;
		readonly TimeSpan framePeriod;
		readonly int frameCount;
		readonly List<List<DataPoint>> buffer;

		/// <summary>
		/// frameNo is 1-based; DataPoints reads buffer[frameNo - 1].
		/// </summary>
		int frameNo = 1; //Displayed to user, indexed by 1
		private object nextFrameLock = new object();

		public BufferedFrameSource(SensorDetails sensors, double stampSizeHint, DateTime startTime, TimeSpan framePeriod, int frameCount, List<List<DataPoint>> buffer)
		{
			this.sensors = sensors;
			this.stampSize = stampSizeHint;
			this.startTime = startTime;
			this.framePeriod = framePeriod;
			this.frameCount = frameCount;
			this.buffer = buffer;
		}

		public override IEnumerable<DataPoint> DataPoints
		{
			// An empty buffer yields no points instead of indexing into it.
			get { return buffer.Any() ? buffer[frameNo - 1] : new DataPoint[0]; }
		}

		/// <summary>
		/// Always the query start time, whichever frame is active.
		/// </summary>
		public override System.DateTime TimeStamp { get { return startTime; } }
		public override int FrameNo { get { return frameNo; } }
		public override TimeSpan FramePeriod { get { return framePeriod; } }
		/// <summary>
		/// Example: a 5-minute period is 300 s, so MaxValue 15 gives 15 / 300 * 20 * 100 = 100%.
		/// The format rounds to a whole number.
		/// </summary>
		public override string MaxValueDisplay { get { return String.Format("{0:0}%", MaxValue / FramePeriod.TotalSeconds * 20 * 100); } }

		private Lazy<float> maxValue
		{
			get
			{
				return new Lazy<float>(() =>
				{
					var all = buffer.SelectMany(f => f.Select(v => v.Value));
					// Returns 0 for an empty buffer, so Max() is never called on an empty
					// sequence.
					if (!all.Any())
						return 0;

					return all.Max();
				});
			}
		}

		public override float MaxValue
		{
			get { return maxValue.Value; }
		}

		protected override int getMaxFrame()
		{
			return frameCount;
		}

		private DataPoint convertToDatapoint(SensorSlice ss)
		{
			DatapointKey datapointKey = sensors.GetDatapointKey((ss.ModuleId, ss.ChannelId, ss.SensorId));

			return new DataPoint()
			{
				Id = datapointKey.Id,
				ModuleName = datapointKey.ModuleId,
				SensorNo = datapointKey.SensorNo,
				Value = (int)ss.Count
			};
		}

		protected override double getStampSize() { return stampSize; }

		public override void MoveToFrameNo(Func<int, int?> getNextFrame)
		{
			// Serialises timer ticks and playback buttons. getNextFrame runs inside the lock, so
			// the read-compute-write of frameNo is atomic.
			lock (nextFrameLock)
			{
				int currentFrame = frameNo;
				int? nextFrame = getNextFrame(currentFrame);

				if (nextFrame == null)
					return;
				// Rejects 0 and values above MaxFrame; frameNo is left unchanged when this throws.
				if (nextFrame == 0 || nextFrame > MaxFrame)
					throw new ArgumentOutOfRangeException("frameNo");

				frameNo = nextFrame.Value;
			}
		}
	}

	/// <summary>
	/// Fetches database data for heatmapping, and implements encoding/decoding
	/// </summary>
	class HeatmapQueryClient
	{
		private IProjectServer projectServer;
		IDataServer dataServer;
		private INetworkEngine net;

		public HeatmapQueryClient(IProjectServer projectServer, IDataServer dataServer, INetworkEngine net)
		{
			this.projectServer = projectServer;
			this.dataServer = dataServer;
			this.net = net;
		}

		/// <summary>
		/// NOTE: query and retrieve MUST be in sync - handle otherwise, eg, if you change the forms/options during a query
		/// Assumes SlicesToFrame has already been confirmed to behave well with the request.
		/// sliceSize of 1, noSlices of 288 means a full day of historical data, binned into blocks of 5 minutes
		/// </summary>
		public SeriesQueryResult GetOccupancySlices(SensorDetails sourceDevices, DateTime startTime, int sliceBlocks, int noSlices)
		{
			// A fresh key per call ties later ContinueHeatmapQuery pulls to this query only.
			Guid queryKey = Guid.NewGuid();

			var sensorKeys = sourceDevices.GetSensorKeys().ToList();

			// With no sensors, no server query is started.
			if (!sensorKeys.Any())
				return new SeriesQueryResult(new SensorSlice[0], () => null);

			//Must be sent as UTC to query correctly
			DateTime timeQueryStart = startTime.ToUniversalTime();

			//To avoid server polling blips, the first slices are returned immediately
			SensorSlice[] res = projectServer.StartHeatmapQuery(queryKey, sensorKeys, timeQueryStart, (uint)sliceBlocks, (uint)noSlices);

			//Then followed by others by pull protocol
			return new SeriesQueryResult(res, () => projectServer.ContinueHeatmapQuery(queryKey));
		}
	}

	/// <summary>
	/// Provides sequential access to a buffer of SensorSlices, for purposes of plotting heatmaps.
	/// </summary>
	class SeriesQueryResult
	{
		SensorSlice[] currentBlock;
		Func<SensorSlice[]> getNextBlock;
		int currentPos = 0;

		public SeriesQueryResult(SensorSlice[] initialBlock, Func<SensorSlice[]> getNextBlock)
		{
			// Slice start times are rewritten in place, for the first block and every pulled
			// block.
			this.currentBlock = adjustToLocalTimeZone(initialBlock);
			this.getNextBlock = () => adjustToLocalTimeZone(getNextBlock());
		}

		private SensorSlice[] adjustToLocalTimeZone(SensorSlice[] block)
		{
			foreach (var h in block)
				h.StartTime = h.StartTime.ToLocalTime();
			return block;
		}

		internal IEnumerable<SensorSlice> EnumerateDatapoints()
		{
			while (currentBlock != null && currentBlock.Length != 0)
			{
				foreach (var h in currentBlock)
					yield return h;
				
				currentBlock = getNextBlock();
			}
		}

		/// <summary>
		/// Primary support for repeating historical playback
		/// </summary>
		internal IEnumerable<SensorSlice> TakeDatapoints(int takeCount)
		{
			// All takes share one cursor across calls. Example: with blocks of 10, three takes of
			// 4 yield 0–3, 4–7, then 8, 9 and the first two of the next block. A null or empty
			// block ends the current take early, and every later take yields nothing.
			while (takeCount-- > 0)
			{
				if (currentPos >= (currentBlock?.Length ?? 0))
					yield break;
				yield return currentBlock[currentPos++];
				if (currentBlock != null && currentPos >= currentBlock.Length)
				{
					currentBlock = getNextBlock();
					if ((currentBlock?.Length ?? 0) == 0)
						yield break;

					currentPos = 0;
				}
			}
		}
	}
}
