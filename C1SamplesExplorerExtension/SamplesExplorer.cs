using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;
using System.Diagnostics;
using Microsoft.Win32;
using System.ComponentModel.Design;

namespace GrapeCity.Apps.Tools.C1SamplesExplorerExtension
{
    /// <summary>
    /// Resolves shared install folders under the Program Files directory that matches the processor
    /// architecture.
    /// </summary>
    internal static class FolderOps
    {
        internal static string GetCommonFilesPath()
        {
            return Path.Combine(GetPgmFiles(), "Common Files");
        }

        internal static string GetPgmFiles()
        {
            // On a 64-bit machine the 32-bit Program Files folder is used, so lookups go under the
            // "ProgramFiles(x86)" location.
            if (!CheckIf64())
                return System.Environment.GetEnvironmentVariable("ProgramFiles");
            else
                return System.Environment.GetEnvironmentVariable("ProgramFiles(x86)");
        }

        static bool CheckIf64()
        {
            bool result = false;
            using (RegistryKey processorKey = Registry.LocalMachine.
                OpenSubKey("HARDWARE\\DESCRIPTION\\System\\CentralProcessor\\0", false))
            {
                // Only the first processor entry is read. Any identifier containing "x86" counts
                // as 32-bit, and every other identifier is treated as 64-bit.
                if (processorKey.GetValue("Identifier").ToString().Contains("x86"))
                {
                    result = false;
                }
                else result = true;
            }
            return result;
        }
    }

    /// <summary>
    /// Command handler
    /// </summary>
    internal sealed class SamplesExplorerCommand
    {
        /// <summary>
        /// Command ID.
        /// </summary>
        public const int CommandId = 0x0104;

        /// <summary>
        /// Command menu group (command set GUID).
        /// </summary>
        public static readonly Guid CommandSet = new Guid("6744ffe1-c672-4d9e-85d2-22016538c8c5");

        /// <summary>
        /// Package that provides this command, not null.
        /// </summary>
        private readonly Package package;

        /// <summary>
        /// Initializes a new instance of the <see cref="SamplesExplorerCommand"/> class.
        /// Adds our command handlers for menu (commands must exist in the package command table file).
        /// </summary>
        /// <param name="package">Owner package, not null.</param>
        private SamplesExplorerCommand(Package package)
        {
            if (package == null)
            {
                throw new ArgumentNullException("package");
            }
            this.package = package;
            OleMenuCommandService commandService = this.ServiceProvider.GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
            if (commandService != null)
            {
                var menuCommandID = new CommandID(CommandSet, CommandId);
                var menuItem = new OleMenuCommand(this.MenuItemCallback, menuCommandID);
                // Status is re-evaluated each time the menu is queried, so the command enables or
                // disables as the executable appears or disappears, with no restart.
                menuItem.BeforeQueryStatus += new EventHandler((sender, evt) =>
                {
                    var cmd = (OleMenuCommand)sender;
                    var commonFilesPath = FolderOps.GetCommonFilesPath();
                    // Must stay identical to the path in MenuItemCallback, or the command could be
                    // enabled for a file it does not launch.
                    var executablePath = Path.Combine(commonFilesPath, "VelteNor Shared", "SampleExplorer", "SamplesExplorer.exe");
                    cmd.Enabled = File.Exists(executablePath);
                });
                // Without a menu command service nothing is registered, but construction still
                // succeeds.
                commandService.AddCommand(menuItem);
            }
        }

        /// <summary>
        /// Gets the instance of the command.
        /// </summary>
        public static SamplesExplorerCommand Instance
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the service provider from the owner package.
        /// </summary>
        private System.IServiceProvider ServiceProvider
        {
            get
            {
                return this.package;
            }
        }

        /// <summary>
        /// Initializes the singleton instance of the command.
        /// </summary>
        /// <param name="package">Owner package, not null.</param>
        public static void Initialize(Package package)
        {
            // Each call replaces the previous instance; the package calls this once during its own
            // initialization.
            Instance = new SamplesExplorerCommand(package);
        }

        /// <summary>
        /// This function is the callback used to execute the command when the menu item is clicked.
        /// See the constructor to see how the menu item is associated with this function using
        /// OleMenuCommandService service and MenuCommand class.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event args.</param>
        private void MenuItemCallback(object sender, EventArgs e)
        {
            var commonFilesPath = FolderOps.GetCommonFilesPath();
            var executablePath = Path.Combine(commonFilesPath, "VelteNor Shared","SampleExplorer", "SamplesExplorer.exe");
            try
            {
                // Any exception from starting the process is ignored, so a failed launch never
                // reaches Visual Studio.
                Process.Start(executablePath);
            }
            catch { }
        }
    }
}
