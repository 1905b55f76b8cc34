// Stand-in for the DCF side of the host program RalneRen (DcfCommunication*): the framework through
// which a plug-in finds the running RalneRen clients and asks them about manufacturers. RalneRen is not
// running here, so there are no client ids and no request gets a reply: messages are built as the host
// would read them, and the reply handler is called with null.
using System.Diagnostics.CodeAnalysis;
using DcfCommunication.Abstracts;

namespace DcfCommunication
{
    public sealed class DcfFramework : IDcfFramework
    {
        public static IDcfFramework DefaultInstance { get; } = new DcfFramework();

        /// <summary>Ids of the RalneRen clients connected to this framework: none, as no host runs.</summary>
        public int[] GetRalnerenClientIds() => [];

        public IWrappedMessage CreateMessageForManufValidRequest(string manufacturer) =>
            new WrappedMessage("ManufValidRequest").Add(new WrappedMessage("ManufName", manufacturer));

        public IWrappedMessage CreateMessageForManufFeatureRequest(string manufacturer) =>
            new WrappedMessage("ManufFeatureRequest").Add(new WrappedMessage("ManufName", manufacturer));

        /// <summary>Asks RalneRen to take the ULD product saved in a file into its project or database.</summary>
        public IWrappedMessage CreateMessageForUldProduct(string destination, string uldFile) =>
            new WrappedMessage("UldProduct").Add(new WrappedMessage("Destination", destination)).Add(new WrappedMessage("File", uldFile));

        /// <summary>Sends to the connected clients and hands their reply to <paramref name="onReply"/>: no client, no reply (null).</summary>
        public bool SendMessageWithReply(IWrappedMessage message, Func<IWrappedMessage?, bool> onReply) => onReply(null);

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// A DCF message, and each of its parts: a name, an optional text value and named sub-parts
    /// (a bool part is a sub-part whose value reads "true" or "false").
    /// </summary>
    public sealed class WrappedMessage(string name, string? value = null) : IWrappedMessage, IWrappedMessagePart
    {
        private readonly List<WrappedMessage> _parts = [];

        private string Name => name;

        public WrappedMessage Add(WrappedMessage part)
        {
            _parts.Add(part);
            return this;
        }

        public bool TryGetPart(string partName, [MaybeNullWhen(false)] out IWrappedMessagePart part) =>
            (part = GetParts(partName).FirstOrDefault()) is not null;

        public IEnumerable<IWrappedMessagePart> GetParts(string partName) => _parts.Where(x => x.Name == partName);

        public bool TryGetBoolPart(string partName, out bool result)
        {
            result = false;
            return TryGetPart(partName, out var part) && part.TryGetString(out var text) && bool.TryParse(text, out result);
        }

        public List<string> GetStrings(string partName) => _parts.Where(x => x.Name == partName && x.Value is not null).Select(x => x.Value!).ToList();

        public bool TryGetString([MaybeNullWhen(false)] out string text) => (text = value) is not null;

        private string? Value => value;
    }
}

namespace DcfCommunication.Abstracts
{
    public interface IDcfFramework : IDisposable
    {
        int[] GetRalnerenClientIds();

        IWrappedMessage CreateMessageForManufValidRequest(string manufacturer);

        IWrappedMessage CreateMessageForManufFeatureRequest(string manufacturer);

        IWrappedMessage CreateMessageForUldProduct(string destination, string uldFile);

        bool SendMessageWithReply(IWrappedMessage message, Func<IWrappedMessage?, bool> onReply);
    }

    public interface IWrappedMessage
    {
        bool TryGetPart(string partName, [MaybeNullWhen(false)] out IWrappedMessagePart part);

        IEnumerable<IWrappedMessagePart> GetParts(string partName);
    }

    public interface IWrappedMessagePart
    {
        bool TryGetBoolPart(string partName, out bool result);

        List<string> GetStrings(string partName);

        bool TryGetString([MaybeNullWhen(false)] out string text);
    }
}

namespace DcfCommunication.Extensions
{
    public static class PlatformDetectionExtensions
    {
        public static bool IsWindows() => OperatingSystem.IsWindows();
    }
}
