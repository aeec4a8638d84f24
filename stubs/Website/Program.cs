// Stand-in for the game's website: serves the global high scores (top fifty by score for one, two
// and three games) as JSON in the shape of Yatzy.Models.WebsiteHighScore.WebsiteHighScoreRoot,
// read from highscores.json beside the program. Bound to 127.0.0.1 only.
//
//   dotnet run --project stubs/Website -- --port 5080
//   GET http://127.0.0.1:5080/highscores/1   (one game; /2 and /3 for two and three games)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace Yatzy.Website
{
	/// <summary>
	/// One row of the data file: the list it belongs to (Games) and the entry the app shows.
	/// </summary>
	public class Entry
	{
		public int Games { get; set; }
		public string Date { get; set; }
		public string Name { get; set; }
		public int Score { get; set; }
	}

	/// <summary>
	/// The stand-in website. Start(port) serves until Stop(); Program runs it from the command line.
	/// </summary>
	public class WebsiteServer : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		readonly List<Entry> entries;

		public WebsiteServer(int port, string dataFile = null)
		{
			dataFile = dataFile ?? Path.Combine(AppContext.BaseDirectory, "highscores.json");
			// The data file starts with a comment line saying what it is.
			var options = new JsonSerializerOptions { ReadCommentHandling = JsonCommentHandling.Skip };
			entries = JsonSerializer.Deserialize<List<Entry>>(File.ReadAllText(dataFile), options) ?? new List<Entry>();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		}

		public void Start()
		{
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			if (listener.IsListening)
			{
				listener.Stop();
			}
			listener.Close();
		}

		public void Dispose()
		{
			Stop();
		}

		void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					// Stop() ends the wait with an exception.
					return;
				}
				Answer(context);
			}
		}

		void Answer(HttpListenerContext context)
		{
			var path = context.Request.Url.AbsolutePath.TrimEnd('/');
			Console.WriteLine(context.Request.HttpMethod + " " + path);

			int games;
			var response = context.Response;
			if (context.Request.HttpMethod == "GET" && path.StartsWith("/highscores/")
				&& int.TryParse(path.Substring("/highscores/".Length), out games) && games >= 1 && games <= 3)
			{
				// The top fifty of that list, highest score first.
				var items = entries.Where(e => e.Games == games).OrderByDescending(e => e.Score).Take(50)
					.Select(e => new { e.Date, e.Name, e.Score });
				var body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new { Items = items }));
				response.ContentType = "application/json; charset=utf-8";
				response.ContentLength64 = body.Length;
				response.OutputStream.Write(body, 0, body.Length);
			}
			else
			{
				response.StatusCode = 404;
			}
			response.Close();
		}
	}

	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = 5080;
			for (int i = 0; i < args.Length - 1; i++)
			{
				if (args[i] == "--port" && !int.TryParse(args[i + 1], out port))
				{
					Console.Error.WriteLine("usage: Website --port PORT");
					return 2;
				}
			}

			using (var server = new WebsiteServer(port))
			{
				server.Start();
				Console.WriteLine("Website stand-in listening on http://127.0.0.1:" + port + "/highscores/1 .. /3");

				// Serve until Ctrl+C or the process is ended.
				var done = new ManualResetEventSlim();
				Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
				AppDomain.CurrentDomain.ProcessExit += (s, e) => done.Set();
				done.Wait();
			}
			return 0;
		}
	}
}
