namespace Aveva.Global.GlobalCommands
{
    using System;
    using Aveva.ApplicationFramework;

    /// <summary>
    /// Add-in that registers the global command.
    /// </summary>
    public class Addin : IAddinInjected, IAddin
    {
        /// <summary>
        /// The same text serves as both the Name and the Description of the add-in.
        /// </summary>
        internal const string ApplicationName = "Global Command";
        internal const string ResourceFile = "AvevaSharedIcons";
        
        /// <summary>
        /// Gets the Description.
        /// </summary>
        public string Description
        {
            get { return ApplicationName; }
        }

        /// <summary>
        /// Gets the Name.
        /// </summary>
        public string Name
        {
            get { return ApplicationName; }
        }

        #region public function
        /// <summary>
        /// Not used; the add-in is started through the resolver overload.
        /// </summary>
        ///
        /// <param name="serviceManager">
        /// ServiceManager object.
        /// </param>
        public void Start(ServiceManager serviceManager)
        {
        }

        /// <summary>
        /// Start the Addin.
        /// </summary>
        ///
        /// <param name="resolver">
        /// Object of IDependencyResolver interface.
        /// </param>
        public void Start(IDependencyResolver resolver)
        {
            // This passes the module name as "design", so the add-in always loads as the design
            // module and the command can be enabled.
            GlobalCommand.Instance.Load("design");
        }

        /// <summary>
        /// Stops the Addin.
        /// </summary>
        public void Stop()
        {
        }
        #endregion
    }
}
