namespace Landeno.PlugIns.Standard.Offline.Abstractions;

/// <summary>Shows messages to the user, so that checks can report without knowing the UI.</summary>
public interface IMessageBoxService
{
    void ShowError(string message, string caption);
}
