// Stand-in for Microsoft.AppCenter, .Analytics, .Crashes and .Push (an analytics, crash-report and
// push service, not served by the registry). Nothing is sent anywhere: log calls write a line, the
// install is always fresh with no crash, and Push.Raise lets the stand-in device deliver a push.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.AppCenter
{
	public enum LogLevel
	{
		Verbose,
		Debug,
		Info,
		Warn,
		Error,
		Assert,
		None
	}

	public static class AppCenter
	{
		static readonly Guid installId = Guid.NewGuid();

		public static LogLevel LogLevel { get; set; } = LogLevel.Assert;

		public static bool Started { get; private set; }

		public static void Start(string appSecret, params Type[] services)
		{
			Started = true;
			AppCenterLog.Info("AppCenter", "Started with " + services.Length + " services");
		}

		public static Task<Guid?> GetInstallIdAsync()
		{
			return Task.FromResult<Guid?>(installId);
		}
	}

	public static class AppCenterLog
	{
		public static void Info(string tag, string message)
		{
			Console.Error.WriteLine("[" + tag + "] " + message);
		}
	}
}

namespace Microsoft.AppCenter.Analytics
{
	public static class Analytics
	{
		public static void TrackEvent(string name, IDictionary<string, string> properties = null)
		{
			AppCenterLog.Info("Analytics", name);
		}
	}
}

namespace Microsoft.AppCenter.Crashes
{
	public delegate bool ShouldProcessErrorReportCallback(ErrorReport report);

	public class AndroidErrorDetails
	{
		public string ThreadName { get; set; }
	}

	public class ErrorReport
	{
		public Exception Exception { get; set; }

		public AndroidErrorDetails AndroidDetails { get; set; }
	}

	public class SendingErrorReportEventArgs : EventArgs
	{
		public ErrorReport Report { get; set; }
	}

	public class SentErrorReportEventArgs : EventArgs
	{
		public ErrorReport Report { get; set; }
	}

	public class FailedToSendErrorReportEventArgs : EventArgs
	{
		public ErrorReport Report { get; set; }

		public object Exception { get; set; }
	}

	public static class Crashes
	{
		static bool enabled;

		public static event EventHandler<SendingErrorReportEventArgs> SendingErrorReport;
		public static event EventHandler<SentErrorReportEventArgs> SentErrorReport;
		public static event EventHandler<FailedToSendErrorReportEventArgs> FailedToSendErrorReport;

		public static ShouldProcessErrorReportCallback ShouldProcessErrorReport { get; set; }

		public static Task SetEnabledAsync(bool enable)
		{
			enabled = enable;
			return Task.CompletedTask;
		}

		public static Task<bool> HasCrashedInLastSessionAsync()
		{
			return Task.FromResult(false);
		}

		public static Task<ErrorReport> GetLastSessionCrashReportAsync()
		{
			return Task.FromResult<ErrorReport>(null);
		}

		/// <summary>
		/// Records the error in the log; with no crash service the report counts as not sent.
		/// </summary>
		public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
		{
			AppCenterLog.Info("Crashes", exception.ToString());
			var report = new ErrorReport { Exception = exception };
			if (ShouldProcessErrorReport?.Invoke(report) == false)
			{
				return;
			}
			SendingErrorReport?.Invoke(null, new SendingErrorReportEventArgs { Report = report });
			FailedToSendErrorReport?.Invoke(null, new FailedToSendErrorReportEventArgs { Report = report, Exception = "no crash service" });
		}
	}
}

namespace Microsoft.AppCenter.Push
{
	public class PushNotificationReceivedEventArgs : EventArgs
	{
		public string Title { get; set; }

		public string Message { get; set; }

		public IDictionary<string, string> CustomData { get; set; }
	}

	public static class Push
	{
		static bool enabled;

		public static event EventHandler<PushNotificationReceivedEventArgs> PushNotificationReceived;

		public static Task SetEnabledAsync(bool enable)
		{
			enabled = enable;
			return Task.CompletedTask;
		}

		/// <summary>
		/// Delivers a notification as the push service would: only while push is enabled.
		/// </summary>
		public static bool Raise(PushNotificationReceivedEventArgs args)
		{
			if (!enabled)
			{
				return false;
			}
			PushNotificationReceived?.Invoke(null, args);
			return true;
		}
	}
}
