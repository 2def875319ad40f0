/*
 * Leaves every hook empty except RunFinished, which runs one Visual Studio command once the
 * template wizard has finished.
 */
namespace C1Wizard
{
    using EnvDTE;
    using System;
    using System.Collections.Generic;

    public class RunLicenseManagerWizard : C1ProjectTemplateWizard
    {
        public override void ApplyToProjectTemplate(Dictionary<string, string> replacementsDictionary)
        {
        }

        public override void BeforeOpeningFile(ProjectItem projectItem)
        {
        }

        public override void ProjectItemFinishedGenerating(ProjectItem projectItem)
        {
        }

        public override void RunAfterSaveSolution(Project project)
        {
        }

        public override void RunBeforeSaveSolution(Project project)
        {
        }

        public override void RunBeforeWizardDialogCreate(Dictionary<string, string> replacementsDictionary)
        {
        }

        public override void RunFinished(DTE dte)
        {
            // The DTE is null when RunStarted never stored one, and in that case no command runs.
            if (dte != null)
            {
                try
                {
                    // Any exception from ExecuteCommand, for example when no command has this
                    // name, is caught and ignored, so the wizard still completes.
                    dte.ExecuteCommand(@"Tools.GrapeCityLicenseManager");
                }
                catch(Exception)
                {
                }
            }
        }
    }
}
