// Stands in for Android's main looper: the one queue of work for the thread that runs the app (the UI thread).
// Device.BeginInvokeOnMainThread, timers, the ticker of animations and every await on the main thread post to
// it. Nothing runs it by itself: whoever plays the device calls RunUntilIdle (or RunFor) on that thread.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Android.OS
{
	public static class Looper
	{
		static readonly object Gate = new object();
		static readonly Queue<Action> Queue = new Queue<Action>();
		static readonly HashSet<Timer> Timers = new HashSet<Timer>();
		static readonly Stopwatch Clock = Stopwatch.StartNew();
		static Thread _thread;
		static int _operations, _busy, _results, _app, _pass, _requestPass;
		static long _lastWork;

		/// <summary>Makes the calling thread the app's main thread, with a SynchronizationContext that posts
		/// to the queue and counts async void operations. A new app in the same process starts clean: the
		/// last one's queued work, timers and counts go, and its timers and operations count no more.</summary>
		internal static void Prepare()
		{
			lock (Gate)
			{
				_app++;
				Queue.Clear();
				foreach (var t in Timers)
					t.Dispose();
				Timers.Clear();
				_operations = _busy = _results = 0;
			}
			_thread = Thread.CurrentThread;
			SynchronizationContext.SetSynchronizationContext(new MainThreadContext { App = _app });
			HttpWatch.Start();
		}

		internal static bool IsMainThread => Thread.CurrentThread == _thread;

		internal static void Post(Action action)
		{
			lock (Gate)
			{
				Queue.Enqueue(action);
				Monitor.PulseAll(Gate);
			}
		}

		/// <summary>Work in flight that the queue waits for: an HTTP request, a running animation, a short
		/// timer before its first tick.</summary>
		internal static void Busy(int delta)
		{
			lock (Gate)
			{
				_busy += delta;
				_lastWork = Clock.ElapsedMilliseconds;
				Monitor.PulseAll(Gate);
			}
		}

		/// <summary>Device.StartTimer: ticks on a real timer, each tick runs on the main thread; the callback
		/// returning false stops it. A timer of up to a second counts as work until its first tick, so a short
		/// delay before a navigation is waited for; longer ones (such as the carousel's) are not.</summary>
		internal static void StartTimer(TimeSpan interval, Func<bool> callback)
		{
			bool counts = interval <= TimeSpan.FromSeconds(1);
			if (counts)
				Busy(1);
			int app = _app;
			Timer timer = null;
			timer = new Timer(_ => Post(() =>
			{
				if (app != _app)
					return;
				bool again = false;
				try
				{
					again = callback();
				}
				finally
				{
					if (counts)
					{
						counts = false;
						Busy(-1);
					}
					if (again)
						timer.Change(interval, Timeout.InfiniteTimeSpan);
					else
						lock (Gate)
						{
							Timers.Remove(timer);
							timer.Dispose();
						}
				}
			}));
			lock (Gate)
				Timers.Add(timer);
			timer.Change(interval, Timeout.InfiniteTimeSpan);
		}

		/// <summary>Runs the queue on the calling (main) thread until the app is idle: the queue empty, no async
		/// void operation, request (until its result is posted), animation or short timer in progress, and nothing
		/// new for 150 ms (counted from this call at the earliest). Returns false if that did not happen within the
		/// timeout. An exception thrown by the app's work comes out here, as an app crash would.</summary>
		public static bool RunUntilIdle(TimeSpan timeout)
		{
			return Run(timeout, 150);
		}

		/// <summary>Runs the queue for the given time, whatever happens (to let timers tick).</summary>
		public static void RunFor(TimeSpan time)
		{
			Run(time, -1);
		}

		static bool Run(TimeSpan timeout, int settleMs)
		{
			long end = Clock.ElapsedMilliseconds + (long)timeout.TotalMilliseconds;
			lock (Gate)
				_lastWork = Clock.ElapsedMilliseconds;
			while (true)
			{
				Action next;
				lock (Gate)
				{
					// A pass ends whatever the main thread ran before it (see HttpWatch).
					_pass++;
					Monitor.PulseAll(Gate);
					long now = Clock.ElapsedMilliseconds;
					if (Queue.Count == 0)
					{
						if (settleMs >= 0 && _operations == 0 && _busy == 0 && now - _lastWork >= settleMs)
							return true;
						if (now >= end)
							return false;
						Monitor.Wait(Gate, (int)Math.Min(20, end - now));
						continue;
					}
					if (now >= end)
						return false;
					next = Queue.Dequeue();
				}
				try
				{
					next();
				}
				finally
				{
					lock (Gate)
						_lastWork = Clock.ElapsedMilliseconds;
				}
			}
		}

		sealed class MainThreadContext : SynchronizationContext
		{
			public int App;

			public override void Post(SendOrPostCallback d, object state)
			{
				Looper.Post(() => d(state));
				// From another thread this is the result of an await: that of a request, once it has stopped.
				if (!IsMainThread)
					lock (Gate)
						if (_results > 0)
						{
							_results--;
							Busy(-1);
						}
			}

			public override void OperationStarted()
			{
				lock (Gate)
					if (App == _app)
						_operations++;
			}

			public override void OperationCompleted()
			{
				lock (Gate)
				{
					if (App == _app)
						_operations--;
					_lastWork = Clock.ElapsedMilliseconds;
					Monitor.PulseAll(Gate);
				}
			}

			public override SynchronizationContext CreateCopy()
			{
				return this;
			}
		}

		/// <summary>Counts the app's HTTP requests in flight, through the events HttpClient writes. Stop comes
		/// with the reply's headers, before the body is read and the awaiting code is posted to the main thread:
		/// from there the request counts until a result is posted. Code that awaits the request has done so once
		/// the main thread has finished what it was running when the request started, so the stopping thread
		/// waits for that first; a request that stops on the main thread has its result there already.</summary>
		sealed class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
		{
			static IDisposable _subscription;

			public static void Start()
			{
				if (_subscription == null)
					_subscription = DiagnosticListener.AllListeners.Subscribe(new HttpWatch());
			}

			public void OnNext(DiagnosticListener listener)
			{
				if (listener.Name == "HttpHandlerDiagnosticListener")
					listener.Subscribe(this, (name, a, b) => true);
			}

			public void OnNext(KeyValuePair<string, object> e)
			{
				if (e.Key == "System.Net.Http.HttpRequestOut.Start")
				{
					lock (Gate)
						_requestPass = _pass;
					Busy(1);
				}
				else if (e.Key == "System.Net.Http.HttpRequestOut.Stop" && IsMainThread)
					Busy(-1);
				else if (e.Key == "System.Net.Http.HttpRequestOut.Stop")
					lock (Gate)
					{
						while (_pass == _requestPass)
							Monitor.Wait(Gate);
						_results++;
					}
			}

			public void OnCompleted() { }

			public void OnError(Exception error) { }
		}
	}
}
