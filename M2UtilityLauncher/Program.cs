/*
 * Starts one of two sibling executables, choosing by whether the native device library reports any
 * connected devices, then exits without waiting.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Reflection;
using System.IO;

namespace M2UtilityLauncher
{
    class Program
    {
        [DllImport("PerformaxCom.dll", CallingConvention = CallingConvention.StdCall)]
        extern static bool fnPerformaxComGetNumDevices(ref UInt32 lpNumDevices);

        static void Main(string[] args)
        {
            // Uses the launcher's own folder so the target resolves regardless of the current
            // working directory.
            string exeDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            UInt32 num_devices = 0;
            // The boolean result is ignored; if the count stays 0, the "A" executable is chosen.
            fnPerformaxComGetNumDevices(ref num_devices);

            // Set Mach2 exe to open
            string exe = (num_devices != 0) ? "M2UtilityB.exe" : "M2UtilityA.exe";

            // Open Mach 2 exe
            Process proc = new Process();
            proc.StartInfo.FileName = Path.Combine(exeDir, exe);
            proc.Start();
        }
    }
}
