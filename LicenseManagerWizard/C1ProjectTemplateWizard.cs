/*
 * Adapts the Visual Studio template wizard interface to abstract hooks that subclasses fill in.
 * RunStarted stores the automation object as a DTE, then runs the dialog hook before the template
 * hook with the same replacements dictionary. ProjectFinishedGenerating runs the before-save hook
 * and then the after-save hook. The parameterless RunFinished hands the stored DTE to the abstract
 * overload.
 */
namespace C1Wizard
{
    using EnvDTE;
    using Microsoft.VisualStudio.TemplateWizard;
    using System.Collections.Generic;

    public abstract class C1ProjectTemplateWizard : IWizard
    {
        /// <summary>
        /// Set only by RunStarted, so it is still null if RunFinished is called before RunStarted.
        /// </summary>
        DTE dte;
        public abstract void BeforeOpeningFile(ProjectItem projectItem);

        public abstract void ProjectItemFinishedGenerating(ProjectItem projectItem);

        public abstract void RunFinished(DTE dte);

        public void ProjectFinishedGenerating(Project project)
        {
            this.RunBeforeSaveSolution(project);
            this.RunAfterSaveSolution(project);
        }

        public void RunFinished()
        {
            this.RunFinished(dte);
        }

        public void RunStarted(object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams)
        {
            dte = (DTE)automationObject;
            this.RunBeforeWizardDialogCreate(replacementsDictionary);
            this.ApplyToProjectTemplate(replacementsDictionary);
        }

        public bool ShouldAddProjectItem(string filePath)
        {
            // Returns true for every path, so no template item is ever skipped.
            return true;
        }

        public abstract void RunBeforeSaveSolution(Project project);

        public abstract void RunAfterSaveSolution(Project project);

        public abstract void RunBeforeWizardDialogCreate(Dictionary<string, string> replacementsDictionary);

        public abstract void ApplyToProjectTemplate(Dictionary<string, string> replacementsDictionary);
    }
}
