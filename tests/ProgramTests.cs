/*
 * Runs built console programs as child processes through env and checks their standard output. One
 * test checks which utility the launcher reports for a device count. The other builds a fake
 * driver store in a temporary directory and expects uninstall calls for just the two matching
 * folders.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

public class ProgramTests
{
    static string Run(string program, string workingDirectory, params string[] environment)
    {
        // env applies each NAME=VALUE pair to the child only, leaving this process's environment
        // unchanged.
        var start = new ProcessStartInfo("env", [.. environment, "dotnet", Path.Combine(AppContext.BaseDirectory, program)]) { WorkingDirectory = workingDirectory, RedirectStandardOutput = true };
        using var process = Process.Start(start);
        // Output is read fully before waiting, since waiting first could block once the pipe
        // fills.
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
    }

    [Theory]
    [InlineData("0", "M2UtilityA.exe opened")]
    [InlineData("2", "M2UtilityB.exe opened")]
    public void LauncherOpensUtilityByDeviceCount(string devices, string opened)
    {
        Assert.Equal(opened, Run("M2UtilityLauncher.dll", ".", "PERFORMAX_DEVICES=" + devices).Trim());
    }

    [Theory]
    [InlineData("5.1", "DRVSTORE")]
    [InlineData("6.2", @"DriverStore\FileRepository")]
    [InlineData("10.0", @"DriverStore\FileRepository")]
    public void RemoverUninstallsOnlyPerformaxDrivers(string winver, string store)
    {
        string work = Directory.CreateTempSubdirectory().FullName;
        // The two matching names differ in case, and "other" must produce no call.
        foreach (string folder in new[] { "performaxusb_1", "PerformaxUSB_2", "other" })
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(work, store, folder)).FullName, "a.inf"), "");
        // The temp tree is the working directory, so expected paths are relative to it.
        string output = Run("RemoveAllMELREMEXDrivers.dll", work, "WINVER=" + winver, "LD_PRELOAD=" + Path.Combine(AppContext.BaseDirectory, "winver.so"));
        // Only lines starting with "dpinst " count, so other output is ignored.
        string[] calls = output.Split('\n').Where(line => line.StartsWith("dpinst ")).ToArray();
        Assert.Equal(2, calls.Length);
        Assert.Contains($"dpinst /u {store}/performaxusb_1/a.inf /q", calls);
        Assert.Contains($"dpinst /u {store}/PerformaxUSB_2/a.inf /q", calls);
    }
}
