using System;
using System.Diagnostics;
using System.IO;
using Xunit;

public class ProgramTests
{
    static string Run(string program, string workingDirectory, params (string Name, string Value)[] environment)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, program)) { WorkingDirectory = workingDirectory, RedirectStandardOutput = true };
        foreach (var variable in environment)
            start.Environment[variable.Name] = variable.Value;
        using var process = Process.Start(start);
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
    }

    [Theory]
    [InlineData("0", "M2UtilityA.exe opened")]
    [InlineData("2", "M2UtilityB.exe opened")]
    public void LauncherOpensUtilityByDeviceCount(string devices, string opened)
    {
        Assert.Equal(opened, Run("M2UtilityLauncher.dll", ".", ("PERFORMAX_DEVICES", devices)).Trim());
    }
}
