using System.Windows;
using System.Windows.Controls;

namespace Landeno.PlugIns.Standard.Offline;

/// <summary>
/// Shown from start-up until the main window has its articles. It stays in the root namespace:
/// App names it SplashScreen, which in any other namespace clashes with System.Windows.SplashScreen.
/// </summary>
public class SplashScreen : Window
{
    public SplashScreen(bool demoMode)
    {
        WindowStyle = WindowStyle.None;
        ResizeMode = ResizeMode.NoResize;
        WindowStartupLocation = WindowStartupLocation.CenterScreen;
        ShowInTaskbar = false;
        Width = 360;
        Height = 100;

        var panel = new StackPanel { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(24) };
        if (demoMode)
        {
            panel.Children.Add(new TextBlock { Text = "DEMO", FontWeight = FontWeights.Bold, HorizontalAlignment = HorizontalAlignment.Center });
        }
        panel.Children.Add(new ProgressBar { IsIndeterminate = true, Height = 12 });
        Content = panel;
    }
}
