// Stand-in for the host CAD application's presentation framework: its commands, its command
// manager and its message box.
namespace Aveva.ApplicationFramework.Presentation
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// The state of a command.
    /// </summary>
    public enum CommandState
    {
        Enabled
    }

    /// <summary>
    /// A command that the host runs.
    /// </summary>
    public class Command
    {
        public string Key { get; set; }

        public bool Enabled { get; set; }

        public virtual bool IsValid
        {
            get { return true; }
        }

        public virtual void Execute()
        {
        }

        public virtual void Refresh(string context, string changed, string key)
        {
        }

        public virtual CommandState GetState(string context)
        {
            return CommandState.Enabled;
        }
    }

    /// <summary>
    /// The host's commands, held by their Key.
    /// </summary>
    public class CommandsCollection
    {
        private readonly Dictionary<string, Command> commands = new Dictionary<string, Command>();

        public Command this[string key]
        {
            get { return this.commands[key]; }
        }

        public bool ContainsKey(string key)
        {
            return this.commands.ContainsKey(key);
        }

        public void Add(Command command)
        {
            this.commands.Add(command.Key, command);
        }
    }

    /// <summary>
    /// The host's command manager.
    /// </summary>
    public interface ICommandManager
    {
        CommandsCollection Commands { get; }
    }

    /// <summary>
    /// The host's command manager, holding one collection of commands.
    /// </summary>
    public class CommandManager : ICommandManager
    {
        private readonly CommandsCollection commands = new CommandsCollection();

        public CommandsCollection Commands
        {
            get { return this.commands; }
        }
    }

    /// <summary>
    /// The host's message box; it hands on to the WinForms message box.
    /// </summary>
    public static class MessageBoxEx
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool hostOption)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }
}
