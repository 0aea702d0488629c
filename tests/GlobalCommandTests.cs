/*
 * Tests drive the add-in as the host would: Start sets the current project and module 12,
 * registers a fresh command manager and starts a new Addin, and each test then checks the
 * registered command, the publisher's subscriptions or the window the command opens.
 * Project.CurrentProject, the current module, the resolver registry, GlobalCommand.Instance and
 * the publisher are all static, so each test calls Start again to reset them, and parallel runs
 * are turned off. WaitForSubscription polls for the session, and RunCommand closes the first form
 * on a timer and returns its title.
 */
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Aveva.ApplicationFramework;
using Aveva.ApplicationFramework.Presentation;
using Aveva.Core.Database;
using Aveva.Core.Utilities.ModuleInfo;
using Aveva.Global.GlobalCommands;
using AVEVA.SharedServices.Notifications.MessageHandler;
using Xunit;

// GlobalCommand.Instance is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GlobalCommandTests
{
    private const string Key = "AVEVA.Global.GlobalCommand.ShareWork";

    private static MessageLogPublisher Publisher
    {
        get { return MessageLogPublisher.GetInstance(); }
    }

    /// <summary>
    /// Plays the host: opens the project in module 12, registers a command manager and starts the add-in.
    /// </summary>
    private static CommandManager Start(bool isGlobal, int loginUser, string uuid = "P-1", string userName = "alice")
    {
        // The uuid and userName default to "P-1" and "alice"; passing null lets a test check what
        // is sent for missing identifiers.
        Project.CurrentProject = new Project { IsGlobal = isGlobal, GlobalUUID = uuid, UserName = userName, LoginUser = loginUser };
        new ModuleManager().CurrentModule = new Module { Number = 12 };
        CommandManager commandManager = new CommandManager();
        // Register overwrites the entry for the type, so this new, empty manager replaces any
        // manager an earlier test registered.
        DependencyResolver.Register<ICommandManager>(commandManager);
        ((IAddinInjected)new Addin()).Start(new DependencyResolver());
        return commandManager;
    }

    private static void WaitForSubscription(string sessionID)
    {
        Stopwatch watch = Stopwatch.StartNew();
        // The loop polls every 10 ms and gives up after 5000 ms without failing; the assertions
        // that follow then report any mismatch.
        while (GlobalCommand.Instance.SubscriptionID != sessionID && watch.ElapsedMilliseconds < 5000)
        {
            System.Threading.Thread.Sleep(10);
        }
    }

    private static bool RefreshedEnabled(CommandManager commandManager)
    {
        Command command = commandManager.Commands[Key];
        command.Refresh(string.Empty, string.Empty, Key);
        return command.Enabled;
    }

    /// <summary>
    /// Runs the command as the host does and closes the first window that it opens.
    /// </summary>
    private static string RunCommand(bool isGlobal)
    {
        CommandManager commandManager = Start(isGlobal, 1);
        string title = null;
        // The WinForms timer ticks on this thread's message loop, so it can fire only while
        // Execute pumps messages, for example by showing a modal form.
        using (Timer timer = new Timer { Interval = 100 })
        {
            timer.Tick += (sender, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault();
                if (form != null)
                {
                    title = form.Text;
                    form.Close();
                }
            };
            timer.Start();
            commandManager.Commands[Key].Execute();
        }

        // The title is still null if no form was open on any tick.
        return title;
    }

    [Fact]
    public void StartRegistersTheCommandOnce()
    {
        CommandManager commandManager = Start(false, 1);
        ((IAddinInjected)new Addin()).Start(new DependencyResolver());
        Assert.Same(GlobalCommand.Instance, commandManager.Commands[Key]);

        // With null registered, GetImplementationOf returns null, so this start passes only if it
        // tolerates a missing command manager.
        DependencyResolver.Register<ICommandManager>(null);
        ((IAddinInjected)new Addin()).Start(new DependencyResolver());
    }

    [Fact]
    public void RefreshEnablesTheCommandForAGlobalProjectInDesign()
    {
        Assert.True(RefreshedEnabled(Start(true, 1)));
        Assert.False(RefreshedEnabled(Start(false, 1)));

        Start(true, 1);
        CommandManager commandManager = new CommandManager();
        DependencyResolver.Register<ICommandManager>(commandManager);
        // RefreshedEnabled indexes this new, empty manager, so the test needs Load to add the
        // command to the registered manager and expects "draft" to leave it disabled.
        GlobalCommand.Instance.Load("draft");
        Assert.False(RefreshedEnabled(commandManager));
    }

    [Fact]
    public void StartSubscribesTheSessionOfAGlobalProject()
    {
        // A fresh GUID makes the ProjectID assertion tell this subscription apart from any one
        // left in the shared publisher.
        string uuid = System.Guid.NewGuid().ToString();
        Start(true, 7, uuid);
        // The expected session "712" is login user 7 followed by module 12.
        WaitForSubscription("712");

        Assert.Equal("712", GlobalCommand.Instance.SubscriptionID);
        var subscription = Publisher.GetSubscription("712");
        Assert.Equal(uuid, subscription.ProjectID);
        Assert.Equal("12", subscription.ModuleID);
        Assert.Equal("alice", subscription.UserID);
        Assert.Equal(string.Empty, subscription.FromDiscipline);
        Assert.Null(subscription.TopicList);
    }

    [Fact]
    public void SubscriptionSkipsLocalProjectsAndSendsEmptyIdentifiers()
    {
        Start(false, 5);
        // The local start with login 5 must leave no session "512", while null identifiers must
        // arrive as empty strings.
        Start(true, 3, null, null);
        WaitForSubscription("312");

        Assert.Null(Publisher.GetSubscription("512"));
        Assert.Equal(string.Empty, Publisher.GetSubscription("312").ProjectID);
        Assert.Equal(string.Empty, Publisher.GetSubscription("312").UserID);
    }

    [Fact]
    public void ExecuteOpensTheWizardOnlyForAGlobalProject()
    {
        Assert.Equal("Share Claim List", RunCommand(true));
        Assert.Equal("Error", RunCommand(false));
    }
}
