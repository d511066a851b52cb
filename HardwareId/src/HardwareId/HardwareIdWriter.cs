/*
 * Writes a hardware identifier string to a text file and to the console, then optionally confirms
 * the output path in a message box. The license is validated in the static constructor and again
 * at the start of Main. The output file defaults to HardwareID.txt beside the executable.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Licensing2;
using System.ComponentModel;
using Licensing;
using App.Reporting;

namespace HardwareId
{
	
	[LicenseProvider(typeof(EncryptedLicenseProvider))]
	internal class HardwareIdWriter
	{
		static HardwareIdWriter()
		{
			LicenseManager.Validate(typeof(HardwareIdWriter));
		}

		public HardwareIdWriter()
		{
			Reporter.Placeholder();
		}

		[STAThread]
		private static void Main(string[] args)
		{
			LicenseManager.Validate(typeof(HardwareIdWriter));
			string s = HardwareIdSource.mbsslIayTq(true, true, true, true, true, true);
			bool quiet = false;

			string file = Path.GetDirectoryName(Application.ExecutablePath)+"\\HardwareID.txt";
			// Any argument other than -q replaces the output path, so if several paths are given
			// the last one wins.
			for (int i=0; i<args.Length; i++)
			{
				if (args[i]=="-q")
					quiet = true;
				else
					file = args[i];
			}

				
			
			try
			{
				FileStream	fs = new FileStream(file, FileMode.Create, FileAccess.ReadWrite);
				StreamWriter sw = new StreamWriter(fs);
				sw.Write(s);
				sw.Close();
				System.Console.Write(s);
			}
			catch
			{
				MessageBox.Show("Can't write to file '" + file + "'.", "Hardware ID", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning); 
			}

			try
			{
				if (!quiet)
				{
					MessageBox.Show("Hardware ID created in:" + Environment.NewLine + file, "Hardware ID", 
						MessageBoxButtons.OK, MessageBoxIcon.Warning); 
				}
			}
			catch
			{} 
		}
	}
}
