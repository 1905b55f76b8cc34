using System.Runtime.InteropServices;

namespace Landeno.Datahub.Telemetry.Client.Helper;

/// <summary>
/// Makes a console window available for error output in desktop processes.
/// </summary>
public static class ConsoleHelper
{
    private const int SwShow = 5;

    /// <summary>
    /// On Windows a GUI process gets a console allocated, or its hidden console shown. Elsewhere
    /// the process writes to the terminal it was started from, so nothing is done.
    /// </summary>
    public static void EnsureConsoleVisible()
    {
        if (!OperatingSystem.IsWindows()) return;

        var handle = GetConsoleWindow();
        if (handle == IntPtr.Zero)
        {
            AllocConsole();
        }
        else
        {
            ShowWindow(handle, SwShow);
        }
    }

    [DllImport("kernel32.dll")]
    private static extern IntPtr GetConsoleWindow();

    [DllImport("kernel32.dll")]
    private static extern bool AllocConsole();

    [DllImport("user32.dll")]
    private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
}
