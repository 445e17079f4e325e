/*
 * Uninstalls every driver package whose driver-store folder name contains "performaxusb" by
 * running dpinst.exe from an x64 or x86 folder beside this executable. Each INF file in a matching
 * folder gets its own dpinst run.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace RemoveAllMELREMEXDrivers
{
    class Program
    {
        static void Main(string[] args)
        {
            // If the major version is not 5, 6 or 10, no case matches and the search scans the
            // system folder itself.
            string driversFolder = Environment.GetFolderPath(Environment.SpecialFolder.System);
            switch (Environment.OSVersion.Version.Major)
            {
                case 5: // Windows XP 
                    driversFolder = Path.Combine(driversFolder, @"DRVSTORE");
                    break;
                case 6: // New WDM model (Vista and up)
                case 10: // Windows 10 and 11
                    // Both branches build the same path, so any 6.x or 10.x version uses
                    // DriverStore\FileRepository.
                    switch (Environment.OSVersion.Version.Minor)
                    {
                        case 0: // Windows Vista, 10 and 11
                            driversFolder = Path.Combine(driversFolder, @"DriverStore\FileRepository");
                            break;
                        case 1: // Windows 7
                        default: // Windows 8 and 8.1
                            driversFolder = Path.Combine(driversFolder, @"DriverStore\FileRepository");
                            break;
                    }
                    break;
            }

            string localFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The operating system's bitness decides the folder, even when this process runs as
            // 32-bit.
            string arch = (Environment.Is64BitOperatingSystem ? "x64" : "x86");
            string dpInstFolder = Path.Combine(localFolder, arch);

            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = Path.Combine(dpInstFolder, "dpinst.exe");
            startInfo.WorkingDirectory = dpInstFolder;
            startInfo.UseShellExecute = false;
            foreach (string folder in Directory.GetDirectories(driversFolder))
            {
                // Lowercasing the path makes the match case-insensitive.
                if (folder.ToLower().Contains("performaxusb"))
                {
                    foreach (string file in Directory.GetFiles(folder, "*.inf"))
                    {
                        // The path is quoted so spaces in it stay within one argument.
                        startInfo.Arguments = "/u \"" + file + "\" /q";
                        Console.WriteLine(startInfo.FileName + " " + startInfo.Arguments);
                        // Waiting makes the uninstalls run one after another.
                        Process.Start(startInfo).WaitForExit();
                    }
                }
            }
        }
    }
}
