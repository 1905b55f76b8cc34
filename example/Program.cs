using System.Reflection;

// Runs one library job and prints what it computed: `dotnet run --project example -- <command> [args]`.
// Each part's commands live in their own file as static methods marked [Command].
var commands = typeof(CommandAttribute).Assembly.GetTypes()
    .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
    .Select(m => (Method: m, Attribute: m.GetCustomAttribute<CommandAttribute>()))
    .Where(c => c.Attribute != null)
    .ToDictionary(c => c.Attribute!.Name, c => c);

if (args.Length == 0 || !commands.TryGetValue(args[0], out var command))
{
    Console.WriteLine("Commands:");
    foreach (var c in commands.Values.OrderBy(c => c.Attribute!.Name))
        Console.WriteLine($"  {c.Attribute!.Name} {c.Attribute.Usage}");
    return args.Length == 0 ? 0 : 1;
}

command.Method.Invoke(null, [args[1..]]);
return 0;

[AttributeUsage(AttributeTargets.Method)]
sealed class CommandAttribute(string name, string usage = "") : Attribute
{
    public string Name { get; } = name;
    public string Usage { get; } = usage;
}
