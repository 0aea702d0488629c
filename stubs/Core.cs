// Stand-in for the host CAD application's project database and module information: the host sets
// the current project and the current module.
namespace Aveva.Core.Database
{
    /// <summary>
    /// A project that the host has open.
    /// </summary>
    public class Project
    {
        public static Project CurrentProject { get; set; }

        public bool IsGlobal { get; set; }

        public string GlobalUUID { get; set; }

        public string UserName { get; set; }

        public int LoginUser { get; set; }
    }
}

namespace Aveva.Core.Utilities.ModuleInfo
{
    /// <summary>
    /// A module of the host.
    /// </summary>
    public class Module
    {
        public int Number { get; set; }
    }

    /// <summary>
    /// The host's module manager; every instance sees the one current module.
    /// </summary>
    public class ModuleManager
    {
        private static Module currentModule;

        public Module CurrentModule
        {
            get { return currentModule; }
            set { currentModule = value; }
        }
    }
}
