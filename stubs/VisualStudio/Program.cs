// Stand-in for Visual Studio, which loads both parts on Windows: it does the host's part against the real classes,
// and gives the Windows facts that Mono lacks where they are absent.
namespace VisualStudio
{
    using C1Wizard;
    using EnvDTE;
    using GrapeCity.Apps.Tools.C1SamplesExplorerExtension;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.TemplateWizard;
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Design;
    using System.IO;
    using System.Reflection;
    using System.Runtime.Remoting.Messaging;
    using System.Runtime.Remoting.Proxies;

    /// <summary>
    /// Visual Studio's automation objects (EnvDTE): ExecuteCommand prints the command it runs.
    /// </summary>
    public class Automation : RealProxy
    {
        public readonly List<string> Executed = new List<string>();

        public Automation(Type type) : base(type)
        {
        }

        /// <summary>
        /// Unlike a real DTE, every member but ExecuteCommand throws here, and the command is only
        /// recorded and printed, not run.
        /// </summary>
        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            if (call.MethodName != "ExecuteCommand")
                throw new NotImplementedException(call.MethodName);
            Executed.Add((string)call.Args[0]);
            Console.WriteLine("DTE: executed " + call.Args[0]);
            return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
        }
    }

    public static class Program
    {
        static void Main()
        {
            using (var cpu = Registry.LocalMachine.CreateSubKey(@"HARDWARE\DESCRIPTION\System\CentralProcessor\0"))
                if (cpu.GetValue("Identifier") == null)
                    cpu.SetValue("Identifier", (Environment.Is64BitOperatingSystem ? "Intel64" : "x86") + " Family 6 Model 0 Stepping 0");
            foreach (var name in new[] { "ProgramFiles", "ProgramFiles(x86)" })
                if (Environment.GetEnvironmentVariable(name) == null)
                    Environment.SetEnvironmentVariable(name, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Program Files"));

            NewProject(new RunLicenseManagerWizard(), new Automation(typeof(DTE)).GetTransparentProxy());

            var command = QueriedCommand();
            Console.WriteLine("Samples Explorer command: " + (command.Enabled ? "enabled" : "disabled"));
            if (command.Enabled)
                command.Invoke();
        }

        /// <summary>
        /// What Visual Studio does with a template's wizard as it makes a new project.
        /// </summary>
        public static void NewProject(IWizard wizard, object dte)
        {
            // Visual Studio fills this dictionary with template parameters; here it is empty.
            wizard.RunStarted(dte, new Dictionary<string, string>(), WizardRunKind.AsNewProject, new object[0]);
            wizard.ProjectFinishedGenerating((Project)new Automation(typeof(Project)).GetTransparentProxy());
            wizard.RunFinished();
        }

        /// <summary>
        /// Loads the package as once sited (SetSite, which ends in Initialize, needs WPF) and queries its command's
        /// status as the menu does.
        /// </summary>
        public static OleMenuCommand QueriedCommand()
        {
            IServiceProvider package = new SamplesExplorerCommandPackage();
            typeof(Package).GetMethod("Initialize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(package, null);
            var commands = (IMenuCommandService)package.GetService(typeof(IMenuCommandService));
            var command = (OleMenuCommand)commands.FindCommand(new CommandID(new Guid("6744ffe1-c672-4d9e-85d2-22016538c8c5"), 0x0104));
            var status = command.OleStatus;
            return command;
        }
    }
}
