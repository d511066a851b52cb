using System;
using System.Diagnostics;
using System.IO;

namespace GarteNo.Tests
{
	/// <summary>
	/// Starts a program of the build under mono, as a user does, and collects its output.
	/// </summary>
	static class Run
	{
		public static string Dir => AppDomain.CurrentDomain.BaseDirectory;

		public static (int code, string stdout, string stderr) Mono(string exe, string args, string stdin = null, string workDir = null)
		{
			ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Dir, exe) + "\" " + args)
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				RedirectStandardInput = true,
				WorkingDirectory = workDir ?? Dir,
			};
			using (Process p = Process.Start(psi))
			{
				if (stdin != null)
					p.StandardInput.Write(stdin);
				p.StandardInput.Close();
				var err = p.StandardError.ReadToEndAsync();
				string output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				return (p.ExitCode, output, err.Result);
			}
		}

		public static string TempDir()
		{
			string dir = Path.Combine(Path.GetTempPath(), "garteno-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}
	}
}
