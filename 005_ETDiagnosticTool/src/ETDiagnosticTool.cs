using System;
using System.Management;
using Microsoft.VisualBasic.Devices;

namespace ETDiagnosticTool
{
	/// <summary>
	/// System information for the diagnostics page; what cannot be read gives "Not found".
	/// </summary>
	public static class ETDiagnosticTool
	{
		private const string NotFound = "Not found";

		public static string GetOSInformation()
		{
			return Environment.OSVersion.VersionString;
		}

		/// <summary>
		/// Total physical memory, such as "8,192 MB".
		/// </summary>
		public static string GetMemoryPData()
		{
			try
			{
				return (new ComputerInfo().TotalPhysicalMemory / (1024 * 1024)).ToString("n0") + " MB";
			}
			catch
			{
				return NotFound;
			}
		}

		/// <summary>
		/// A property of the WMI class Win32_ComputerSystem, such as "manufacturer" or "model".
		/// </summary>
		public static string QueryComputerSystem(string property)
		{
			try
			{
				using(ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT " + property + " FROM Win32_ComputerSystem"))
				{
					foreach(ManagementObject system in searcher.Get())
						return Convert.ToString(system[property]);
				}
			}
			catch
			{
			}
			return NotFound;
		}

		/// <summary>
		/// The text with its environment variables expanded; a variable that is not set gives
		/// "Not found".
		/// </summary>
		public static string QueryEnvironment(string text)
		{
			string value = Environment.ExpandEnvironmentVariables(text);
			return value == text ? NotFound : value;
		}
	}
}
