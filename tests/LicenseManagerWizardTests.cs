/*
 * Runs RunLicenseManagerWizard through Program.NewProject, which calls RunStarted,
 * ProjectFinishedGenerating and RunFinished in that order, against proxy DTEs that record each
 * ExecuteCommand argument in Executed. One test checks the single command the wizard issues; the
 * other checks that a null or failing DTE makes NewProject throw nothing.
 */
namespace Tests
{
    using C1Wizard;
    using System.Runtime.InteropServices;
    using System.Runtime.Remoting.Messaging;
    using VisualStudio;
    using Xunit;

    public class LicenseManagerWizardTests
    {
        [Fact]
        public void NewProjectRunsTheLicenseManagerThroughTheDte()
        {
            var dte = new Automation(typeof(EnvDTE.DTE));
            Program.NewProject(new RunLicenseManagerWizard(), dte.GetTransparentProxy());
            Assert.Equal(new[] { "Tools.GrapeCityLicenseManager" }, dte.Executed);
        }

        /// <summary>
        /// Throws as Visual Studio's DTE does for a command that is not registered.
        /// </summary>
        class UnregisteredCommandDte : Automation
        {
            public UnregisteredCommandDte() : base(typeof(EnvDTE.DTE))
            {
            }

            public override IMessage Invoke(IMessage msg)
            {
                // base.Invoke records the command first; the ReturnMessage then carries the
                // COMException, which the transparent proxy throws at the wizard's call.
                base.Invoke(msg);
                return new ReturnMessage(new COMException("Command is not valid."), (IMethodCallMessage)msg);
            }
        }

        [Fact]
        public void NoDteOrAFailingCommandIsSwallowed()
        {
            Program.NewProject(new RunLicenseManagerWizard(), null);
            var dte = new UnregisteredCommandDte();
            Program.NewProject(new RunLicenseManagerWizard(), dte.GetTransparentProxy());
            Assert.Single(dte.Executed);
        }
    }
}
