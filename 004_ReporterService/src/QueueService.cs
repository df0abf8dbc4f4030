/*
 * Runs as a Windows service that polls tbl_RptQueue every five seconds for rows whose status is
 * Initialize. Each row becomes a QueueParameter, is marked Processing, and is handed to a
 * ThreadContainer running on a new thread. The two loggers set in OnStart are static on
 * ThreadContainer, so all report threads share them. Once Service.CanRestart is true, the next
 * poll stops the service instead.
 */
using System;
using System.Data;
using System.IO;
using System.ServiceProcess;
using System.Threading;

using Prism.Common;
using Prism.Common.ErrorLogger;
using Prism.Common.DatabaseLibrary;
using Prism.Common.ServiceManager;
using Prism.Reports.QueueParameters;
using Prism.Reports.ServiceProcess;

namespace ReporterService
{
	/// <summary>
	/// The reporter service: polls tbl_RptQueue and runs each waiting report on a thread of its own.
	/// </summary>
	public class QueueService : ServiceBase
	{
		private static DatabaseParams DatabaseArgs = new DatabaseParams { DSN = "ETReporterV1" };
		private Timer PollTimer;

		public QueueService()
		{
			this.ServiceName = "ReporterService";
		}

		public static void Main()
		{
			ServiceBase.Run(new QueueService());
		}

		protected override void OnStart(string[] args)
		{
			string logs = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
			ThreadContainer.ExceptionLogger = new ErrorLog(Path.Combine(logs, "ReporterException.log")) { Application = ServiceName };
			ThreadContainer.ProcessLogger = new ErrorLog(Path.Combine(logs, "ReporterProcess.log")) { Application = ServiceName };
			// A due time of 0 runs the first poll at once. Ticks run on pool threads and can
			// overlap.
			PollTimer = new Timer(state => StartQueuedReports(), null, 0, 5000);
		}

		protected override void OnStop()
		{
			PollTimer.Dispose();
		}

		/// <summary>
		/// Takes every report with status Initialize and starts it; once a restart is asked for,
		/// takes no more and stops the service.
		/// </summary>
		public void StartQueuedReports()
		{
			// Serializes overlapping ticks, so a second tick waits until every selected row has
			// been marked Processing.
			lock(this)
			{
				if(Service.CanRestart)
				{
					Stop();
					return;
				}
				try
				{
					DataTable queued = Database.GetDataTable("SELECT * FROM tbl_RptQueue WHERE Status=" + (int)ReportStatus.Initialize, DatabaseType.SqlServer, DatabaseArgs);
					foreach(DataRow row in queued.Rows)
					{
						QueueParameter param = new QueueParameter(AppId.ReportConsole);
						param.QueueId = Convert.ToInt32(row["ID"]);
						// A null QueueType becomes 0.
						param.QueueType = (QueueType)Convert.ToInt32(row["QueueType"] is DBNull ? 0 : row["QueueType"]);
						param.SearchOption = row["SearchOption"].ToString();
						DateTime time;
						// Dates that are empty or unparseable leave the parameter's own defaults.
						if(DateTime.TryParse(row["StartDate"].ToString(), out time))
							param.StartTime = time;
						if(DateTime.TryParse(row["EndDate"].ToString(), out time))
							param.EndTime = time;

						// Marked before the thread starts, so the next poll does not select this
						// row again.
						ProcessService.SetQueueStatus(param.QueueId, ReportStatus.Processing);
						new Thread(new ThreadContainer(param).StartReportProcessing).Start();
					}
				}
				catch(Exception ex)
				{
					// An exception ends this tick's loop. Rows already started stay Processing,
					// and rows still at Initialize are picked up on a later tick.
					ThreadContainer.ExceptionLogger.Module = "Queue";
					ThreadContainer.ExceptionLogger.LogErrorInfo(ex);
				}
			}
		}
	}
}
