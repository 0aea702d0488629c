// Plays the host CAD application's part: opens a project, loads the add-in and runs its command,
// through the stand-ins in stubs/.
namespace Host
{
    using System;
    using Aveva.ApplicationFramework;
    using Aveva.ApplicationFramework.Presentation;
    using Aveva.Core.Database;
    using Aveva.Core.Utilities.ModuleInfo;
    using Aveva.Global.GlobalCommands;

    public static class Program
    {
        public static int Main(string[] args)
        {
            // Five arguments are required because args[0] to args[4] are all read below; with
            // fewer, the method prints usage and returns 1 before any host state is set.
            if (args.Length < 5)
            {
                Console.WriteLine("usage: Host.exe global|local <project-uuid> <user-name> <login-user> <module-number>");
                return 1;
            }

            // Only the exact lower-case text "global" makes the project global, so "Global" gives
            // a local one; int.Parse throws FormatException when args[3] is not an integer.
            Project.CurrentProject = new Project
            {
                IsGlobal = args[0] == "global",
                GlobalUUID = args[1],
                UserName = args[2],
                LoginUser = int.Parse(args[3])
            };
            // ModuleManager keeps the module in a static field, so this throwaway instance still
            // sets the module that every other ModuleManager returns.
            new ModuleManager().CurrentModule = new Module { Number = int.Parse(args[4]) };
            CommandManager commandManager = new CommandManager();
            // The static registry now maps ICommandManager to this manager, and the command is
            // later read back from this same instance.
            DependencyResolver.Register<ICommandManager>(commandManager);

            IAddin addin = new Addin();
            Console.WriteLine("Add-in: " + addin.Name);
            ((IAddinInjected)addin).Start(new DependencyResolver());

            // The indexer throws KeyNotFoundException when no command with this key has been added
            // to the collection.
            Command command = commandManager.Commands["AVEVA.Global.GlobalCommand.ShareWork"];
            // Enabled is read only after Refresh is called with the command's own key, as the
            // tests' RefreshedEnabled helper does.
            command.Refresh(string.Empty, string.Empty, command.Key);
            Console.WriteLine("Enabled: " + command.Enabled);
            command.Execute();

            Console.WriteLine("Subscription: " + GlobalCommand.Instance.SubscriptionID);
            addin.Stop();
            return 0;
        }
    }
}
