/*
 * Declares an internal class whose constructor just calls Reporter.Placeholder.
 */
using System.Management;
using System.Security;
using System.Security.Cryptography;
using App.Reporting;

internal class ILLicenseModule
{
	public ILLicenseModule()
	{
		Reporter.Placeholder();
	}
}
