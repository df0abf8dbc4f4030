/*
 * Runs one queued report request on the calling thread and tracks it in a static table keyed by
 * the thread's hash code, so that cancellation can reach reports already running.
 * StartReportProcessing registers a CurrentThreadData entry, builds a ProcessService with the log
 * settings and a progress callback, runs it, and removes the entry at the end. On each progress
 * event, the callback calls CancelReport. CancelReport collects every tracked queue id, asks the
 * database which of those rows have ClientStopped status, and sets Cancel on the matching entries.
 * The callback then copies Cancel and Warning onto the running request. ExceptionLogger and
 * ProcessLogger are dereferenced during setup, so they are set before StartReportProcessing runs.
 */
using System;
using System.Collections;
using System.Data;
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
	/// This is a class which would call the actual REPORT PROCESSING module
	/// </summary>
	public class ThreadContainer
	{
		/// <summary>
		/// Maps a thread hash code to the CurrentThreadData of each report in progress, and is
		/// shared by all instances.
		/// </summary>
		public static Hashtable ThreadRecord = new Hashtable();
		public static ErrorLog ExceptionLogger = null;
		public static ErrorLog ProcessLogger = null;
		private static DatabaseParams DatabaseArgs = new DatabaseParams();

		private QueueParameter Queue;
		private ProcessService ReportRequest = null;

		public ThreadContainer()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="reportParams">QueueParames</param>
		public ThreadContainer(QueueParameter reportParams)
		{
			this.Queue = reportParams;
		}	


		/// <summary>
		/// This method starts the reporting process
		/// </summary>
		public void StartReportProcessing()
		{
			int currentThreadId = 0;
			try
			{
				// Once a run has returned RestartAbort, later requests return here without
				// processing, and the finally block still runs.
				if(Service.CanRestart)
					return;

				//Create a Thread ID and add it to the Hash table for error log purpose
				currentThreadId = System.Threading.Thread.CurrentThread.GetHashCode();

				// The hash code can repeat for a reused thread, so a stale entry is removed before
				// the new one is added. Writers and enumerations of the table hold its SyncRoot.
				lock(ThreadRecord.SyncRoot)
				if(ThreadRecord.Contains(currentThreadId))
					ThreadRecord.Remove(currentThreadId);

				// The queue id stored here is what CancelReport matches against stopped rows in
				// the queue table.
				CurrentThreadData threadData = new CurrentThreadData();
				threadData.Cancel = false;
				threadData.Warning = false;
				threadData.ReportTime = DateTime.Now;
				threadData.QueueId = this.Queue.QueueId;
				threadData.QueType = this.Queue.QueueType;


				lock(ThreadRecord.SyncRoot)
				ThreadRecord.Add(currentThreadId, threadData);

				ReportStatus status = ReportStatus.Initialize;

				ReportRequest = new ProcessService(Queue);
				ReportRequest.ExceptionLogger = ExceptionLogger.LogFileName;
				ReportRequest.ProcessLogger	  = ProcessLogger.LogFileName;
				ReportRequest.Application	  = ExceptionLogger.Application;
				ReportRequest.On_Service_Processing += new ProcessService.Event_On_Service_Processing(On_Service_Processing);

				// On_Service_Processing finds this entry by the current thread's hash code, so it
				// matches only when the event is raised on this thread.
				status = ReportRequest.StartReportProcessing();

				if(status == ReportStatus.RestartAbort)
				{
					Service.CanRestart = true;
				}
			}
			catch(Exception ex)
			{
				ExceptionLogger.ReportType	= "";
				ExceptionLogger.Module		= "Thread Container";
				ExceptionLogger.LogErrorInfo(ex);
			}
			finally
			{
				// This runs on success, on failure and on early return, so the table keeps only
				// reports still in progress before the thread is aborted.
				lock(ThreadRecord.SyncRoot)
				if(ThreadRecord.Contains(currentThreadId))
				ThreadRecord.Remove(currentThreadId);

				GC.WaitForPendingFinalizers();
				GC.Collect();
				Thread.CurrentThread.Abort();
			}
		}

		/// <summary>
		/// The entry is read again after CancelReport because a struct taken from the table is a
		/// copy and would not show the Cancel flag set there. Once Cancel is true, no further
		/// database check is made.
		/// </summary>
		private void On_Service_Processing(int fileNo, int totalCount, string currentFile, ReportStatus status)
		{
			int currentThreadId = System.Threading.Thread.CurrentThread.GetHashCode();
			CurrentThreadData threadData = (CurrentThreadData)ThreadRecord[currentThreadId];

			//Cancel the current report when a cancel request comes from the database
			if(!threadData.Cancel)
			{
				CancelReport();
				threadData = (CurrentThreadData)ThreadRecord[currentThreadId];
			}

			ReportRequest.Cancel	= threadData.Cancel;
			ReportRequest.Warning	= threadData.Warning;
		}

		public static void CancelReport()
		{			
			string queueIds = string.Empty;
			CurrentThreadData threadData;

			lock(ThreadRecord.SyncRoot)
			foreach(DictionaryEntry record in ThreadRecord)
			{
				threadData	= (CurrentThreadData)ThreadRecord[record.Key];
				queueIds = queueIds + threadData.QueueId.ToString() + ",";
			}

			if(queueIds.Length > 0)
			{
				// Drops the trailing comma, so ids 5 and 9 give "5,9," and then "5,9".
				queueIds = queueIds.Substring(0,queueIds.Length-1);

				IDataReader reader = null;
				DatabaseArgs.DatabaseType	= DatabaseType.SqlServer;
				DatabaseArgs.DSN			= "ETReporterV1";
				DatabaseArgs.SqlQry			= "SELECT ID,Status FROM tbl_RptQueue WHERE ID IN(" + queueIds + ") And Status=" + (int)ReportStatus.ClientStopped;

				reader = Database.ExecuteReader(DatabaseArgs);

				try
				{
				while(reader.Read())
				{
					lock(ThreadRecord.SyncRoot)
					foreach(object key in new ArrayList(ThreadRecord.Keys))
					{
						threadData	= (CurrentThreadData)ThreadRecord[key];
						if(threadData.QueueId == int.Parse(reader["ID"].ToString()))
						{
							threadData.Cancel		= true;
							// The change is stored back because threadData is a copy of a value
							// type.
							ThreadRecord[key]		= threadData;
						}

					}
				}
				}
				finally
				{
					reader.Close();
				}
			}
			else
				return;
		}

	}

	public struct CurrentThreadData
	{
		public bool Cancel;
		public bool Warning;
		public int QueueId;
		public DateTime ReportTime;
		public QueueType QueType;
	}
}
