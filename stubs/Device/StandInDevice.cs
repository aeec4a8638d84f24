// Stand-in for the phone, tablet or UWP device: it starts the shared app as a platform head
// would, then is its screen (it prints the page on top) and its fingers (it runs commands).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.AppCenter.Push;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Yatzy.Interfaces;

namespace Yatzy.Device
{
	public sealed class StandInDevice : IDisposable
	{
		static bool registered;
		readonly TextWriter output;
		readonly MainLoop loop;
		readonly Queue<AlertArguments> alerts = new Queue<AlertArguments>();
		Page shown;

		/// <summary>
		/// The device now running, for the platform services that print.
		/// </summary>
		public static StandInDevice Current { get; private set; }

		public App App { get; }

		public List<string> Log { get; } = new List<string>();

		public bool Quit { get; private set; }

		/// <summary>
		/// Does the platform's part: services, idiom, new App(dbFile), start, and shows the first page.
		/// </summary>
		public StandInDevice(string idiom = "phone", string platform = "Android", string dbFile = null, string website = null, TextWriter output = null)
		{
			this.output = output ?? TextWriter.Null;
			Current = this;
			loop = new MainLoop();
			SynchronizationContext.SetSynchronizationContext(loop);

			var phone = idiom == "phone";
			// Any idiom but phone gives a tablet with a fixed screen size here, whereas a UWP head
			// on a desktop reports the Desktop idiom and every real head reports the screen it
			// runs on.
			var screen = phone ? new Size(360, 640) : new Size(1024, 768);
			Xamarin.Forms.Device.PlatformServices = new PlatformServices(loop, platform, uri => Print("OPEN: " + uri.OriginalString));
			Xamarin.Forms.Device.Info = new StandInDeviceInfo(screen);
			Xamarin.Forms.Device.SetIdiom(phone ? TargetIdiom.Phone : TargetIdiom.Tablet);
			if (!registered)
			{
				DependencyService.Register<ISystemResourcesProvider, StandInSystemResources>();
				DependencyService.Register<IToggleFullScreenService, ToggleFullScreenService>();
				DependencyService.Register<IXBoxSignIn, XBoxSignIn>();
				registered = true;
			}
			MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, OnAlert);
			MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, sheet) =>
			{
				Print("SHEET: " + sheet.Title + " [" + string.Join("] [", sheet.Buttons) + "]");
				// A real platform shows the sheet and waits for the button the user taps; here
				// each sheet is answered at once with its cancel button.
				sheet.SetResult(sheet.Cancel);
			});

			if (!string.IsNullOrEmpty(website))
			{
				Models.Constants.WebsiteUrl = website;
			}
			dbFile = dbFile ?? Path.Combine(Path.GetTempPath(), "yatzy-" + Guid.NewGuid().ToString("N") + ".db3");
			App = new App(dbFile);
			App.SendStart();
			Settle();
		}

		/// <summary>
		/// The alert waiting for an answer, if any.
		/// </summary>
		public AlertArguments Alert => alerts.Count > 0 ? alerts.Peek() : null;

		/// <summary>
		/// The page on top: the last modal page, else the current page of the main page.
		/// </summary>
		public Page Top
		{
			get
			{
				var modal = App.MainPage?.Navigation.ModalStack.LastOrDefault();
				return Innermost(modal ?? App.MainPage);
			}
		}

		static Page Innermost(Page page)
		{
			while (true)
			{
				if (page is NavigationPage navigation && navigation.CurrentPage != null)
				{
					page = navigation.CurrentPage;
				}
				else if (page is TabbedPage tabbed && tabbed.CurrentPage != null)
				{
					page = tabbed.CurrentPage;
				}
				else
				{
					return page;
				}
			}
		}

		public void Print(string line)
		{
			Log.Add(line);
			output.WriteLine(line);
		}

		void OnAlert(Page page, AlertArguments alert)
		{
			alerts.Enqueue(alert);
			if (alerts.Count == 1)
			{
				PrintAlert(alert);
			}
		}

		void PrintAlert(AlertArguments alert)
		{
			var buttons = alert.Accept == null ? "[" + alert.Cancel + "]" : "[" + alert.Accept + "] [" + alert.Cancel + "]";
			Print("ALERT: " + alert.Title + (string.IsNullOrEmpty(alert.Message) ? "" : "\n  " + alert.Message.Replace("\n", "\n  ")) + "\n  " + buttons);
		}

		/// <summary>
		/// Runs the app's queued work until it is idle or waits for an alert's answer, then sends
		/// appearing and lays out the page on top when it has changed.
		/// </summary>
		void Settle()
		{
			for (var round = 0; round < 20; round++)
			{
				// A renderer sets IsPlatformEnabled as it creates each element's native view; here
				// every element under the main page and under each modal page is marked by
				// reflection before every round.
				EnablePlatform(App.MainPage);
				foreach (var modal in App.MainPage?.Navigation.ModalStack ?? new List<Page>())
				{
					EnablePlatform(modal);
				}
				// A real main loop never stops; here queued work runs only until the app is idle,
				// an alert waits for its answer, or 15 seconds pass.
				loop.RunUntilIdle(() => alerts.Count > 0, TimeSpan.FromSeconds(15));
				var top = Top;
				if (top == shown)
				{
					return;
				}
				if (shown != null)
				{
					((IPageController)shown).SendDisappearing();
				}
				shown = top;
				if (top != null)
				{
					var size = Xamarin.Forms.Device.Info.ScaledScreenSize;
					((IPageController)top).SendAppearing();
					top.Layout(new Rectangle(0, 0, size.Width, size.Height));
				}
			}
		}

		static readonly PropertyInfo isPlatformEnabled = typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

		/// <summary>
		/// Marks every element of the tree as shown by a platform, as a renderer does: only then do
		/// pages send their alerts and lay out their children.
		/// </summary>
		static void EnablePlatform(Element root)
		{
			if (root == null)
			{
				return;
			}
			foreach (var element in Walk(root).OfType<VisualElement>())
			{
				if (!(bool)isPlatformEnabled.GetValue(element))
				{
					isPlatformEnabled.SetValue(element, true);
				}
			}
		}

		public void Run(params string[] lines)
		{
			foreach (var line in lines)
			{
				Run(line);
			}
		}

		/// <summary>
		/// Runs one command, or answers the pending alert with a button's text.
		/// </summary>
		public void Run(string line)
		{
			line = line.Trim();
			if (line.Length == 0 || Quit)
			{
				return;
			}
			if (alerts.Count > 0)
			{
				Answer(line);
			}
			else
			{
				var space = line.IndexOf(' ');
				var verb = space < 0 ? line : line.Substring(0, space);
				var rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
				Command(verb.ToLowerInvariant(), rest);
			}
			Settle();
			if (alerts.Count == 0 && !Quit)
			{
				Print(Screen);
			}
		}

		void Answer(string line)
		{
			var alert = alerts.Peek();
			bool result;
			if (alert.Accept != null && string.Equals(line, alert.Accept, StringComparison.OrdinalIgnoreCase))
			{
				result = true;
			}
			else if (string.Equals(line, alert.Cancel, StringComparison.OrdinalIgnoreCase))
			{
				result = false;
			}
			else
			{
				Print("answer with a button's text: " + (alert.Accept == null ? alert.Cancel : alert.Accept + " or " + alert.Cancel));
				return;
			}
			alerts.Dequeue();
			Print("> " + line);
			// An alert raised by the answer itself is printed when it arrives; one already waiting
			// is printed now.
			var waiting = alerts.Count > 0;
			alert.SetResult(result);
			if (waiting)
			{
				PrintAlert(alerts.Peek());
			}
		}

		void Command(string verb, string rest)
		{
			switch (verb)
			{
				case "tap":
					Tap(rest);
					break;
				case "type":
					var space = rest.IndexOf(' ');
					var name = space < 0 ? rest : rest.Substring(0, space);
					var text = space < 0 ? string.Empty : rest.Substring(space + 1);
					var entry = Find<InputView>(name) ?? throw new DeviceException("no text field " + name);
					// A real keyboard changes Text one keystroke at a time and raises Completed
					// only when return is pressed; here the whole text is set in one step, and an
					// Entry always completes.
					entry.Text = text;
					(entry as Entry)?.SendCompleted();
					break;
				case "pick":
					Pick(rest);
					break;
				case "back":
					Back();
					break;
				case "sleep":
					App.SendSleep();
					Print("(asleep)");
					break;
				case "resume":
					App.SendResume();
					break;
				case "push":
					PushNotification(rest);
					break;
				case "quit":
					App.SendSleep();
					Settle();
					Quit = true;
					Print("(quit)");
					break;
				case "screen":
					break;
				default:
					throw new DeviceException("unknown command " + verb + ": tap, type, pick, back, sleep, resume, push, quit");
			}
		}

		/// <summary>
		/// A push arrives as TITLE|MESSAGE followed by key=value pairs of custom data.
		/// </summary>
		void PushNotification(string rest)
		{
			var bar = rest.IndexOf('|');
			var title = bar < 0 ? rest : rest.Substring(0, bar);
			var words = (bar < 0 ? string.Empty : rest.Substring(bar + 1)).Split(' ');
			var data = words.Where(w => w.Contains('=')).Select(w => w.Split('=', 2)).ToDictionary(p => p[0], p => p[1]);
			var message = string.Join(" ", words.Where(w => !w.Contains('=')));
			if (!Push.Raise(new PushNotificationReceivedEventArgs { Title = title, Message = message, CustomData = data }))
			{
				Print("(push is not enabled)");
			}
		}

		void Back()
		{
			var modal = App.MainPage.Navigation.ModalStack.LastOrDefault();
			if (modal != null)
			{
				if (!modal.SendBackButtonPressed())
				{
					App.MainPage.Navigation.PopModalAsync();
				}
			}
			else if (!App.MainPage.SendBackButtonPressed())
			{
				// With no modal page and the back press unhandled, a real Android head leaves the
				// app; here only a line is printed.
				Print("(back: nothing to go back to)");
			}
		}

		void Tap(string target)
		{
			// A tab of a tabbed page is tapped by its title.
			if (Top.Parent is TabbedPage tabs && tabs.Children.FirstOrDefault(p => p.Title == target) is Page tab)
			{
				tabs.CurrentPage = tab;
				return;
			}
			var element = Find<Element>(target) ?? throw new DeviceException("nothing to tap named " + target);
			for (var e = element; e != null; e = e.Parent)
			{
				if (e is VisualElement visual && !visual.IsEnabled)
				{
					Print("(" + target + " is disabled)");
					return;
				}
			}
			for (var e = element; e != null && !(e is Page); e = e.Parent)
			{
				if (e is Button button)
				{
					// Only Clicked is raised here; a real touch on a button also raises Pressed
					// and Released.
					button.SendClicked();
					return;
				}
				if (e is ImageButton imageButton)
				{
					imageButton.SendClicked();
					return;
				}
				if (e is View view)
				{
					var taps = view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
					if (taps.Count > 0)
					{
						// Every tap recognizer fires on this single tap, whatever its
						// NumberOfTapsRequired, where a real platform fires only those whose count
						// of taps is met.
						taps.ForEach(t => t.SendTapped(view));
						return;
					}
				}
			}
			Print("(" + target + " does nothing when tapped)");
		}

		void Pick(string rest)
		{
			var space = rest.LastIndexOf(' ');
			if (space < 0)
			{
				throw new DeviceException("pick LIST ROW");
			}
			var name = rest.Substring(0, space);
			var row = rest.Substring(space + 1);
			var element = Find<Element>(name) ?? throw new DeviceException("no list named " + name);
			switch (element)
			{
				case ListView list:
					var items = list.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
					var item = int.TryParse(row, out var index) && index >= 0 && index < items.Count ? items[index] : items.FirstOrDefault(i => RowText(list, i).Contains(row, StringComparison.OrdinalIgnoreCase));
					if (item == null)
					{
						throw new DeviceException("no row " + row + " in " + name);
					}
					// Clearing first makes a row that is already selected raise ItemSelected
					// again, here twice (null, then the item); a real tap on a row also raises
					// ItemTapped, which is never raised here.
					if (Equals(list.SelectedItem, item))
					{
						list.SelectedItem = null;
					}
					list.SelectedItem = item;
					break;
				case Syncfusion.XForms.ComboBox.SfComboBox combo:
					var rows = combo.ComboBoxSource?.Cast<object>().Select(o => o.ToString()).ToList() ?? new List<string>();
					combo.SelectedIndex = int.TryParse(row, out var at) ? at : rows.FindIndex(r => r.Equals(row, StringComparison.OrdinalIgnoreCase));
					break;
				case Picker picker:
					picker.SelectedIndex = int.Parse(row);
					break;
				default:
					throw new DeviceException(name + " is no list");
			}
		}

		/// <summary>
		/// An element of the top page: by its field name in the page class, else by x:Name,
		/// ClassId, text or image file, visible ones first.
		/// </summary>
		public T Find<T>(string name) where T : Element
		{
			var page = Top;
			var field = page.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(f => f.Name == name);
			if (field?.GetValue(page) is T named)
			{
				return named;
			}
			var all = Walk(page).OfType<T>().OrderBy(e => Visible(e) ? 0 : 1).ToList();
			return all.FirstOrDefault(e => e.StyleId == name || e.ClassId == name)
				?? all.FirstOrDefault(e => Text(e) == name)
				?? all.FirstOrDefault(e => ImageFile(Source(e)) is string file && (file == name || Path.GetFileNameWithoutExtension(file) == name));
		}

		static bool Visible(Element element)
		{
			for (var e = element; e != null; e = e.Parent)
			{
				if (e is VisualElement visual && !visual.IsVisible)
				{
					return false;
				}
			}
			return true;
		}

		static IEnumerable<Element> Walk(Element element)
		{
			yield return element;
			if (element is ListView)
			{
				yield break;
			}
			foreach (var child in ((IElementController)element).LogicalChildren.ToList())
			{
				foreach (var e in Walk(child))
				{
					yield return e;
				}
			}
		}

		static string Text(Element element)
		{
			switch (element)
			{
				case Label label:
					return label.Text ?? label.FormattedText?.ToString();
				case Button button:
					return button.Text;
				case InputView input:
					return input.Text;
				default:
					return null;
			}
		}

		/// <summary>
		/// The picture an image or an image button shows, else null.
		/// </summary>
		static ImageSource Source(Element element)
		{
			return (element as Image)?.Source ?? (element as Button)?.ImageSource ?? (element as ImageButton)?.Source;
		}

		static string ImageFile(ImageSource source)
		{
			switch (source)
			{
				case FileImageSource file:
					return file.File;
				case UriImageSource uri:
					return uri.Uri?.ToString();
				default:
					return null;
			}
		}

		static string RowText(ListView list, object item)
		{
			var content = list.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, list).CreateContent() : list.ItemTemplate?.CreateContent();
			if (content is ViewCell cell)
			{
				cell.BindingContext = item;
				return string.Join(" | ", Walk(cell.View).Where(Visible).Select(e => e is Image image ? ImageFile(image.Source) : Text(e)).Where(t => !string.IsNullOrEmpty(t)));
			}
			if (content is TextCell textCell)
			{
				textCell.BindingContext = item;
				return textCell.Text + (string.IsNullOrEmpty(textCell.Detail) ? "" : " | " + textCell.Detail);
			}
			return item?.ToString();
		}

		/// <summary>
		/// The page on top as a person sees it: title, then every visible label, button, text
		/// field, image, list row and web address, under its field name where it has one.
		/// </summary>
		public string Screen
		{
			get
			{
				var page = Top;
				if (page == null)
				{
					return "(no page)";
				}
				var names = page.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(f => typeof(Element).IsAssignableFrom(f.FieldType))
					.Select(f => (f.Name, Value: f.GetValue(page) as Element))
					.Where(f => f.Value != null)
					.GroupBy(f => f.Value)
					.ToDictionary(g => g.Key, g => g.First().Name);
				var lines = new List<string> { "=== " + page.GetType().Name + (string.IsNullOrEmpty(page.Title) ? "" : " \"" + page.Title + "\"") + " ===" };
				Describe(page, names, lines);
				return string.Join("\n", lines);
			}
		}

		static void Describe(Element element, Dictionary<Element, string> names, List<string> lines)
		{
			if (element is VisualElement visual && !visual.IsVisible)
			{
				return;
			}
			names.TryGetValue(element, out var name);
			name = name ?? (string.IsNullOrEmpty(element.StyleId) || element.StyleId == element.GetType().FullName ? null : element.StyleId);
			var prefix = (name == null ? "" : name + " ") + "(" + element.GetType().Name + ")";
			switch (element)
			{
				case Label _:
				case Button _:
				case InputView _:
					var text = Text(element);
					var placeholder = (element as Entry)?.Placeholder;
					if (string.IsNullOrEmpty(text) && ImageFile(Source(element)) is string picture)
					{
						lines.Add(prefix + ": " + picture);
					}
					else if (!string.IsNullOrEmpty(text) || !string.IsNullOrEmpty(placeholder) || name != null)
					{
						lines.Add(prefix + ": " + (string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(placeholder) ? "[" + placeholder + "]" : text));
					}
					return;
				case Image image:
					lines.Add(prefix + ": " + ImageFile(image.Source));
					return;
				case WebView web:
					lines.Add(prefix + ": " + ((web.Source as UrlWebViewSource)?.Url ?? (web.Source as HtmlWebViewSource)?.BaseUrl));
					return;
				case ListView list:
					lines.Add(prefix + ":");
					var i = 0;
					foreach (var item in list.ItemsSource?.Cast<object>() ?? Enumerable.Empty<object>())
					{
						lines.Add("   " + i++ + ": " + RowText(list, item));
					}
					return;
				case Syncfusion.XForms.ComboBox.SfComboBox combo:
					lines.Add(prefix + ": " + combo.Text + " [" + string.Join(", ", combo.ComboBoxSource?.Cast<object>() ?? Enumerable.Empty<object>()) + "]");
					return;
				case BoxView box when !string.IsNullOrEmpty(box.ClassId):
					lines.Add(prefix + ": " + box.ClassId);
					return;
			}
			foreach (var child in ((IElementController)element).LogicalChildren.ToList())
			{
				Describe(child, names, lines);
			}
		}

		public void Dispose()
		{
			MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
			MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
			if (Current == this)
			{
				Current = null;
			}
		}
	}

	public sealed class DeviceException : Exception
	{
		public DeviceException(string message) : base(message)
		{
		}
	}
}
