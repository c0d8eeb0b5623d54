// Stand-in for the toolset programs started by name (Ping.exe, TraceRoute.exe, PortScanner.exe,
// Cisco-Config-Viewer.exe): it shows the command line it was given and, when TOOL_STANDIN_LOG
// names a file, appends the line to it.
using System;
using System.IO;

internal static class Program
{
    private static int Main(string[] args)
    {
        string name = Path.GetFileName(Environment.GetCommandLineArgs()[0]);
        string[] parts = new string[args.Length + 1];
        parts[0] = name;
        args.CopyTo(parts, 1);
        string line = string.Join("|", parts);
        Console.WriteLine(line);
        string log = Environment.GetEnvironmentVariable("TOOL_STANDIN_LOG");
        if (!string.IsNullOrEmpty(log))
            File.AppendAllText(log, line + Environment.NewLine);
        return 0;
    }
}
