/*
 * Shows a modal WPF error box with one OK button and returns once it is closed.
 */
using System.Windows;
using Landeno.PlugIns.Standard.Offline.Abstractions;

namespace Landeno.PlugIns.Standard.Offline.Services;

public class MessageBoxService : IMessageBoxService
{
    public void ShowError(string message, string caption) =>
        MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Error);
}
