// Stands in for the Android phone the app runs on: starts the app's launcher activity against a given
// web service, runs the app's main thread, and turns commands (a tap, typing, a pick, the back button,
// a scanned barcode…) into what the device would do, printing the screen after each once the app is idle.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace PhoneStandIn
{
	public sealed class Phone : IDisposable
	{
		public const string DefaultApi = "http://127.0.0.1:5080";

		public const string Help = "commands: screen | tap N|text | type N|placeholder text | pick N|title value|#k | select N|text"
			+ " | menu | menu N|title | scan CODE | answer ok|cancel|button | back | wait [seconds] | quit";

		readonly BlockingCollection<Action> _work = new BlockingCollection<Action>();
		readonly HashSet<Cell> _appeared = new HashSet<Cell>();
		readonly List<string> _errors = new List<string>();
		Thread _thread;
		object _activity;
		int _intents;

		/// <summary>The screen as printed after the last command.</summary>
		public Screen Screen { get; private set; }
		/// <summary>Exceptions that reached the app's main thread (a real phone would have crashed).</summary>
		public List<Exception> Errors { get; } = new List<Exception>();
		/// <summary>Banner texts seen during the last command (a banner may be gone by the time it is printed).</summary>
		internal readonly List<string> BannersSeen = new List<string>();
		public bool IsOn => _thread != null;

		/// <summary>Starts the app on its own main thread: the data folder is the app's personal folder
		/// (its database and remembered credentials); returns the first screen.</summary>
		public string Start(string apiUrl = DefaultApi, string dataDir = null)
		{
			dataDir = dataDir ?? System.IO.Path.Combine(System.IO.Path.GetTempPath(), "tordalor-phone");
			System.IO.Directory.CreateDirectory(dataDir);
			_thread = new Thread(() => { foreach (var a in _work.GetConsumingEnumerable()) a(); }) { IsBackground = true, Name = "phone main" };
			_thread.Start();
			return OnMain(() =>
			{
				_intents = Host.IntentCount;
				_activity = Host.Launch(apiUrl.TrimEnd('/'), dataDir, this);
				return Look().Text;
			});
		}

		/// <summary>Runs one command line and returns what the phone then shows (with a line about the
		/// command first when it did not do what was asked).</summary>
		public string Do(string command)
		{
			if (!IsOn) return "(the phone is off)";
			command = (command ?? "").Trim();
			if (command == "quit") { Dispose(); return "(the phone is off)"; }
			return OnMain(() =>
			{
				BannersSeen.Clear();
				_errors.Clear();
				_intents = Host.IntentCount;
				_command = command;
				string note;
				try { note = Run(command); }
				catch (Exception e) { note = Crash(e); }
				var screen = Look();
				var head = string.Concat(_errors.Select(x => "!! " + x + "\n"));
				return head + (note != null ? "> " + note + "\n" : "") + screen.Text;
			});
		}

		/// <summary>Runs code on the phone's main thread (for tests that look at the app's objects).</summary>
		public T OnMain<T>(Func<T> f)
		{
			if (Thread.CurrentThread == _thread) return f();
			var done = new TaskCompletionSource<T>();
			_work.Add(() => { try { done.SetResult(f()); } catch (Exception e) { done.SetException(e); } });
			return done.Task.GetAwaiter().GetResult();
		}

		string Run(string line)
		{
			var sp = line.IndexOf(' ');
			var cmd = (sp < 0 ? line : line.Substring(0, sp)).ToLowerInvariant();
			var arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
			var dialog = Host.DialogOpen;
			switch (cmd)
			{
				case "": case "screen": return null;
				case "help": return Help;
			}
			if (Finished) return "the app is closed (its activity has finished): quit and start the phone again";
			switch (cmd)
			{
				case "wait":
					Host.RunFor(TimeSpan.FromSeconds(double.TryParse(arg, out var s) ? s : 3));
					return null;
				case "answer":
					return Host.Answer(arg) ? null : "there is no open dialog with a button " + arg;
				case "back":
					if (dialog) return Host.Answer("cancel") ? null : "the dialog cannot be closed";
					Host.Back(_activity);
					return null;
			}
			if (dialog) return "a dialog is open: answer it first (answer ok|cancel)";
			switch (cmd)
			{
				case "tap": return Tap(arg);
				case "type": return Type(arg);
				case "pick": return Pick(arg);
				case "select": return Select(arg);
				case "menu": return Menu(arg);
				case "scan":
					var scanner = Screen.Items.FirstOrDefault(i => i.Kind == "scanner");
					if (scanner == null) return "no camera scanner on the screen";
					if (arg.Length == 0) return "scan what? scan CODE";
					return Host.Scan(scanner.Target, arg) ? null : "the camera is not scanning";
				default: return "unknown command " + cmd + "; " + Help;
			}
		}

		Item Resolve(string what, Func<Item, bool> kind, out string error)
		{
			error = null;
			var item = int.TryParse(what, out var n) ? Screen[n] : Screen.Find(what, kind) ?? Screen.Find(what);
			if (item == null) error = int.TryParse(what, out _) ? $"no item {what} on the screen" : $"nothing reading \"{what}\" on the screen";
			return item;
		}

		string Tap(string what)
		{
			var item = Resolve(what, i => i.CanTap, out var error);
			if (item == null) return error;
			if (!item.Enabled) return $"{item} is disabled";
			if (item.Tap != null) item.Tap();
			else if (item.Select != null) item.Select();
			else if (item.Type != null) return $"{item} is typed into: type {item.Number} TEXT";
			else if (item.Choose != null) return $"{item} is picked from: pick {item.Number} VALUE";
			else return $"{item} does nothing when tapped";
			return null;
		}

		/// <summary>Splits "N rest" or "label rest" where label is the longest text that starts the line.</summary>
		Item Split(string arg, Func<Item, string> label, Func<Item, bool> kind, out string rest)
		{
			rest = null;
			var sp = arg.IndexOf(' ');
			var first = sp < 0 ? arg : arg.Substring(0, sp);
			if (int.TryParse(first, out var n)) { rest = sp < 0 ? "" : arg.Substring(sp + 1); return Screen[n]; }
			var best = Screen.Items.Where(kind).Select(i => (i, l: label(i) ?? ""))
				.Where(x => x.l.Length > 0 && arg.StartsWith(x.l, StringComparison.OrdinalIgnoreCase)
					&& (arg.Length == x.l.Length || arg[x.l.Length] == ' '))
				.OrderByDescending(x => x.l.Length).FirstOrDefault();
			if (best.i == null) return null;
			rest = arg.Substring(best.l.Length).TrimStart();
			return best.i;
		}

		string Type(string arg)
		{
			var item = Split(arg, i => (i.Target as Entry)?.Placeholder ?? (i.Target as SearchBar)?.Placeholder,
				i => i.Type != null, out var text);
			if (item == null) return "type where? type N text, or type PLACEHOLDER text (see the entries on the screen)";
			if (item.Type == null) return $"{item} takes no typing";
			if (!item.Enabled) return $"{item} is disabled";
			item.Type(text);
			return null;
		}

		string Pick(string arg)
		{
			var item = Split(arg, i => (i.Target as Picker)?.Title, i => i.Choose != null, out var value);
			if (item == null) return "pick in what? pick N value, or pick TITLE value";
			if (item.Choose == null) return $"{item} is not a picker";
			if (!item.Enabled) return $"{item} is disabled";
			var c = item.Choices;
			var k = value.StartsWith("#") && int.TryParse(value.Substring(1), out var ord) ? ord - 1
				: c.IndexOf(c.FirstOrDefault(x => string.Equals(x, value, StringComparison.OrdinalIgnoreCase))
					?? c.FirstOrDefault(x => x.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0));
			if (k < 0 || k >= c.Count || value.Length == 0) return $"{item} has no choice \"{value}\"";
			item.Choose(k);
			return null;
		}

		string Select(string what)
		{
			var item = Resolve(what, i => i.Select != null, out var error);
			if (item == null) return error;
			if (item.Select == null) return $"{item} is not a list row";
			if (!item.Enabled) return $"{item} is disabled";
			item.Select();
			return null;
		}

		string Menu(string what)
		{
			if (!(Application.Current?.MainPage is FlyoutPage root)) return "this screen has no side menu";
			if (what.Length == 0) { root.IsPresented = !root.IsPresented; return null; }
			if (!root.IsPresented) { root.IsPresented = true; Look(); }
			var items = Screen.Items.Where(i => i.Kind == "menu").ToList();
			var item = int.TryParse(what, out var n) ? (n >= 1 && n <= items.Count ? items[n - 1] : null)
				: items.FirstOrDefault(i => string.Equals(i.Text, what, StringComparison.OrdinalIgnoreCase))
					?? items.FirstOrDefault(i => i.Text.IndexOf(what, StringComparison.OrdinalIgnoreCase) >= 0);
			if (item == null) return $"the side menu has no item {what}";
			item.Tap();
			return null;
		}

		/// <summary>Runs the main thread until the app is idle, then reads the screen (again when list cells
		/// have just appeared, since they may load on appearing).</summary>
		Screen Look()
		{
			Walker w = null;
			for (int round = 0; round < 3 && (w == null || w.CellsAppeared); round++)
			{
				Settle();
				w = new Walker(_appeared);
				try { Screen = w.Read(this); }
				catch (Exception e) { Crash(e); }
			}
			return Screen;
		}

		void Settle()
		{
			for (int i = 0; i < 20; i++)
			{
				try { StillBusy = !Host.RunUntilIdle(); return; }
				catch (Exception e) { Crash(e); }
			}
		}

		internal bool StillBusy;
		internal bool Finished => Host.Finished(_activity);

		string Crash(Exception e)
		{
			Errors.Add(e);
			var msg = "app error: " + e.GetType().Name + ": " + e.Message + " at " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
			_errors.Add(msg);
			return null;
		}

		/// <summary>Whether the last command started an intent; its line is printed then, or on "screen".</summary>
		internal bool NewIntent => Host.IntentCount != _intents;
		internal bool ShowIntent => NewIntent || _command == "screen";
		string _command;

		public void Dispose()
		{
			if (_thread == null) return;
			try { OnMain(() => { Host.Stop(_activity); return 0; }); } catch (Exception) { }
			_work.CompleteAdding();
			_thread.Join(5000);
			_thread = null;
		}
	}
}
