// Stand-in for the third-party licensing library that HardwareIdWriter names (namespace Licensing2).
// mbsslIayTq keeps its name; it computes an id from this machine's own properties, one flag each.
using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace Licensing2
{
	public static class HardwareIdSource
	{
		public static string mbsslIayTq(bool machineName, bool operatingSystem, bool processors, bool network, bool machineId, bool userName)
		{
			StringBuilder parts = new StringBuilder();
			if (machineName)
				parts.Append(Environment.MachineName).Append('|');
			if (operatingSystem)
				parts.Append(Environment.OSVersion.VersionString).Append(Environment.Is64BitOperatingSystem).Append('|');
			if (processors)
				parts.Append(Environment.ProcessorCount).Append('|');
			if (network)
				foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces().OrderBy(n => n.Id))
					parts.Append(nic.GetPhysicalAddress()).Append(',');
			if (machineId && File.Exists("/etc/machine-id"))
				parts.Append(File.ReadAllText("/etc/machine-id").Trim()).Append('|');
			if (userName)
				parts.Append(Environment.UserName);

			using (SHA256 sha = SHA256.Create())
			{
				byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(parts.ToString()));
				string hex = BitConverter.ToString(hash, 0, 10).Replace("-", "");
				return string.Join("-", Enumerable.Range(0, 5).Select(i => hex.Substring(i * 4, 4)));
			}
		}
	}
}
