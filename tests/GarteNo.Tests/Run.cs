using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace GarteNo.Tests
{
	/// <summary>
	/// Starts the programs of the build under mono, as a user does, and collects their output.
	/// </summary>
	static class Run
	{
		public static string Dir => AppDomain.CurrentDomain.BaseDirectory;

		/// <summary>The folder of the host stand-in, where it finds its plug-ins.</summary>
		public static string HostDir => Path.GetFullPath(typeof(Run).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "HostDir").Value);

		public static (int code, string stdout, string stderr) Mono(string exe, string args, string stdin = null)
		{
			ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + args)
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				RedirectStandardInput = true,
				WorkingDirectory = Dir,
			};
			using (Process p = Process.Start(psi))
			{
				var err = p.StandardError.ReadToEndAsync();
				var output = p.StandardOutput.ReadToEndAsync();
				if (stdin != null)
					p.StandardInput.Write(stdin);
				p.StandardInput.Close();
				p.WaitForExit();
				return (p.ExitCode, output.Result, err.Result);
			}
		}

		/// <summary>
		/// Runs the host stand-in; commands come from stdin, one per line.
		/// </summary>
		public static (int code, string stdout, string stderr) Host(string args, string stdin = null)
		{
			return Mono(Path.Combine(HostDir, "GarteNoHost.exe"), args, stdin);
		}

		/// <summary>
		/// The non-empty lines a host run printed.
		/// </summary>
		public static string[] Lines(string output)
		{
			return output.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Length > 0).ToArray();
		}

		public static string TempDir()
		{
			string dir = Path.Combine(Path.GetTempPath(), "garteno-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>
		/// Writes a CSV of bars (date, time, open, high, low, close, volume) and returns its path.
		/// </summary>
		public static string Bars(string dir, string name, params string[] bars)
		{
			string file = Path.Combine(dir, name + ".csv");
			File.WriteAllLines(file, new[] { "date,time,open,high,low,close,volume" }.Concat(bars));
			return file;
		}

		public static readonly string[] FiveDays =
		{
			"2026-12-07,,10,11,9,10.5,1000",
			"2026-12-08,,10.5,12,10,11.5,1200",
			"2026-12-09,,11.5,12.5,11,12,900",
			"2026-12-10,,12,13,11.5,12.5,1500",
			"2026-12-11,,12.5,14,12,13.5,1800",
		};
	}
}
