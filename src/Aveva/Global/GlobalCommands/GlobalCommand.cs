namespace Aveva.Global.GlobalCommands
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using Aveva.ApplicationFramework;
    using Aveva.ApplicationFramework.Presentation;
    using Aveva.Core.Utilities.ModuleInfo;
    using AVEVA.Global.AddIn.UI.View;
    using Aveva.Core.Database;
    using AVEVA.SharedServices.Notifications.MessageHandler;
    using AVEVA.SharedServices.Notifications.Contracts.DataContracts;
    using AVEVA.SharedServices.ExceptionManagement;
    using System.Threading;

    /// <summary>
    /// Global Command class.
    /// </summary>
    public class GlobalCommand : Command
    {
        /// <summary>
        /// Single instance of the class.
        /// </summary>
        public static readonly GlobalCommand Instance = new GlobalCommand();

        /// <summary>
        /// Subscription identifier.
        /// </summary>
        private static string subId = string.Empty;

        /// <summary>
        /// Holds the value of CommandsCollection for the GUI.
        /// </summary>
        private CommandsCollection mCommands;

        /// <summary>
        /// Notification publisher.
        /// </summary>
        private MessageLogPublisher notificationPublisher = null;

        /// <summary>
        ///  flag to store module type
        /// </summary>
        private bool isValidModule;

        /// <summary>
        /// Gets or sets a value indicating whether IsValidModule.
        /// </summary>
        private bool IsValidModule
        {
            get
            {
                return this.isValidModule;
            }

            set
            {
                this.isValidModule = value;
            }
        }

        /// <summary>
        /// Gets or sets subscription id.
        /// </summary>
        public string SubscriptionID { get;  private set; }

        /// <summary>
        /// Prevents a default instance of the GlobalCommand class from being created.
        /// </summary>
        private GlobalCommand()
        {
            // The key identifies the command in the framework's command collection. Load uses it
            // to prevent registering the command twice.
            this.Key = "AVEVA.Global.GlobalCommand.ShareWork";
        }

        /// <summary>
        /// Overridden Execute method to show Wizard form.
        /// </summary>
        public override void Execute()
        {
            // Errors from building the dialog are shown to the user in a message box.
            if (IsValid)
            {
                try
                {
                    ShareClaimList shareClaimList = new ShareClaimList();
                    shareClaimList.ShowDialog();
                }
                catch (Exception ex)
                {
                    MessageBoxEx.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, true);
                }
            }
            else
            {
                // This branch runs when the current project is not global.
                string message = "Project is not Global - Functionality not available";
                MessageBoxEx.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, true);
            }
        }

        /// <summary>
        /// Overridden IsValid property to check for the validity of the command.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                // A command is valid only when the current project is global. Execute uses this to
                // choose between the dialog and the error.
                if (Project.CurrentProject.IsGlobal == true)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Overridden Refresh method to enable the command based on the current project type.
        /// </summary>
        ///
        /// <param name="context">
        /// Context value to refresh the command.
        /// </param>
        ///
        /// <param name="changed">
        /// Context value to refresh the command.
        /// </param>
        ///
        /// <param name="key">
        /// Key value to identify the command.
        /// </param>
        public override void Refresh(string context, string changed, string key)
        {
            // The command is enabled only for a global project that was loaded in a valid module.
            // Both conditions must hold.
            this.Enabled = Project.CurrentProject.IsGlobal;
            if (this.Enabled)
            {
                this.Enabled = this.IsValidModule;
            }

            // The base Refresh runs after Enabled is set, so it sees the final value.
            base.Refresh(context, changed, key);
        }

        /// <summary>
        /// This always reports Enabled, whatever the context. Refresh still sets the Enabled
        /// property on its own.
        /// </summary>
        public override CommandState GetState(string context)
        {
            return CommandState.Enabled;
        }

        #region subscription
        /// <summary>
        /// Method to notify the subscriber.
        /// </summary>
        /// <param name="moduleName">moduleName.</param>
        public void Load(string moduleName)
        {
            // Subscribing to Command Manager
            ICommandManager commandManager =
                DependencyResolver.GetImplementationOf<ICommandManager>();
            // Without a command manager there is nowhere to register, so Load stops before it adds
            // or subscribes anything.
            if (commandManager == null)
                return;

            // Keeps the framework's collection so the command registers with the same set the GUI
            // reads.
            mCommands = commandManager.Commands;

            if (mCommands != null)
            {
                // The command goes into the shared collection once, keyed by its Key. A repeat
                // Load finds the key, so it neither adds a duplicate nor starts a second
                // subscription.
                if (!mCommands.ContainsKey(Instance.Key))
                {
                    mCommands.Add(Instance);
                    // The module check is case-insensitive, so the "design" passed by the add-in
                    // matches "DESIGN". Only the design and admin modules can enable the command
                    // in Refresh.
                    this.IsValidModule = (moduleName.ToUpperInvariant() == "DESIGN" || moduleName.ToUpperInvariant() == "ADMIN");
                    if (!string.IsNullOrEmpty(moduleName))
                    {
                        
                        try
                        {
                            SubscriptionDataContract subscriptionDataContract = new SubscriptionDataContract();
                            string projectID = string.Empty;
                            string moduleID = string.Empty;
                            string userID = string.Empty;

                            ModuleManager manager = new ModuleManager();
                            // The subscription needs both a current project and a current module.
                            // Without them, Load registers the command and does nothing more.
                            if (Project.CurrentProject != null && manager.CurrentModule != null)
                            {
                                // Notifications are only for global projects, which matches the
                                // rule in IsValid.
                                if (Project.CurrentProject.IsGlobal == true)
                                {
                                    // The subscription runs on its own thread so that loading the
                                    // add-in does not wait on the notification service.
                                    ThreadStart threadStart = delegate
                                    {
                                        // The publisher is fetched inside the thread, so any delay
                                        // in getting it stays off the caller's thread.
                                        notificationPublisher = MessageLogPublisher.GetInstance();
                                        try
                                        {
                                            // Each identifier keeps its empty default when the
                                            // project gives no value, so the contract fields are
                                            // empty strings rather than null.
                                            if (!string.IsNullOrEmpty(Project.CurrentProject.GlobalUUID))
                                            {
                                                projectID = Project.CurrentProject.GlobalUUID;
                                            }

                                            if (!string.IsNullOrEmpty(manager.CurrentModule.Number.ToString()))
                                            {
                                                moduleID = manager.CurrentModule.Number.ToString();
                                            }

                                            if (!string.IsNullOrEmpty(Project.CurrentProject.UserName))
                                            {
                                                userID = Project.CurrentProject.UserName;
                                            }
                                            subscriptionDataContract.FromDiscipline = string.Empty;
                                            subscriptionDataContract.ModuleID = moduleID;
                                            subscriptionDataContract.ProjectID = projectID;
                                            subscriptionDataContract.UserID = userID;
                                            // The session ID joins the login user and the module
                                            // number, for example user "7" and module "12" give
                                            // "712". The same user in a different module gets a
                                            // different session.
                                            subscriptionDataContract.SessionID = Project.CurrentProject.LoginUser.ToString() + moduleID;
                                            // A null TopicList goes to the service as it is. No
                                            // topic filter is set here.
                                            subscriptionDataContract.TopicList = null;
                                            notificationPublisher.RegisterforNotifications(subscriptionDataContract);
                                            // SubscriptionID is set only after registration
                                            // returns. If registration throws, SubscriptionID
                                            // keeps its earlier value.
                                            SubscriptionID = subscriptionDataContract.SessionID;
                                        }
                                        catch (Exception ex)
                                        {
                                            // Failures on the background thread go to the
                                            // host's exception management instead of escaping
                                            // the thread.
                                            new ManagedException(ex, "Subscription-Data load", 1);
                                        }
                                    };
                                    Thread thread = new Thread(threadStart);
                                    thread.Start();
                                }
                            }
                            
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Method to throw any Exception
        /// </summary>
        /// <param name="message">Message to be displayed.</param>
        /// <param name="source">Function origin.</param>
        /// <returns>Exception</returns>
        private Exception ThrowException(string message, string source)
        {
            Exception ex = new Exception(message);
            ex.Source = source;
            return ex;
        }
    }
}
