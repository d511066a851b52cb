// Stand-in for the third-party licensing library that HardwareIdWriter names (namespace Licensing).
// The real library can't be had here. This provider refuses every licence and makes no key.
using System;
using System.ComponentModel;

namespace Licensing
{
	public class EncryptedLicenseProvider : LicenseProvider
	{
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			if (allowExceptions)
				throw new LicenseException(type, instance, "No valid licence for " + type.FullName + ": the licence provider refuses it.");
			return null;
		}
	}
}
