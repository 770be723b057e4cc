/*
 * Tests the settings helpers: Registry reads back the string and int values it writes and builds
 * key names from a hive and subkey, and Utils names the host release from Application.Version.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices.Core;
using MagiSN;
using Xunit;

// The host's state and standard output are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SettingsTests
{
	[Fact]
	public void RegistryReadsBackWhatItWritesAndFallsBackToDefaults()
	{
		Registry registry = new Registry();
		Assert.True(registry.SetString("MagiSNTests", "Name", "pipe"));
		Assert.True(registry.SetInt("MagiSNTests", "Count", 7));
		Assert.Equal("pipe", registry.GetString("MagiSNTests", "Name", "none"));
		Assert.Equal(7, registry.GetInt("MagiSNTests", "Count", 0));
		// A value written as an int is not read back as a string, so the default comes back.
		Assert.Equal("none", registry.GetString("MagiSNTests", "Count", "none"));
		Assert.Equal(3, registry.GetInt("MagiSNTests", "Missing", 3));
		Assert.Equal(1512, registry.GetLanguageId());
		Assert.Equal(@"HKEY_CURRENT_USER\Software\Welvidor Oy", registry.GetAppKeyName(null, null));
		Assert.Equal(@"HKEY_LOCAL_MACHINE\Software\Welvidor Oy\MagiSNTests", registry.GetAppKeyName("HKEY_LOCAL_MACHINE", "MagiSNTests"));
		// A subkey that already begins with a hive is used as it stands, and the hive argument is
		// ignored.
		Assert.Equal(@"HKEY_USERS\MagiSNTests", registry.GetAppKeyName("HKEY_LOCAL_MACHINE", @"HKEY_USERS\MagiSNTests"));
	}

	[Fact]
	public void ReleaseNameOfListedVersionOnly()
	{
		// Application.Version is static and shared by every test, so it is saved here and restored
		// at the end.
		Version version = Application.Version;
		Application.Version = new Version(23, 1);
		Assert.Equal("AutoCAD 2020", Utils.AcadName());
		Application.Version = new Version(24, 1);
		Assert.Null(Utils.AcadName());
		Application.Version = version;
	}
}
