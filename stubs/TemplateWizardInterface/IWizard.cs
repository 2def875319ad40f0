// Stand-in for the Visual Studio SDK's template wizard interface: the types that C1ProjectTemplateWizard uses.
namespace Microsoft.VisualStudio.TemplateWizard
{
    using EnvDTE;
    using System.Collections.Generic;

    public enum WizardRunKind
    {
        AsNewItem,
        AsNewProject,
        AsMultiProject
    }

    public interface IWizard
    {
        void BeforeOpeningFile(ProjectItem projectItem);

        void ProjectFinishedGenerating(Project project);

        void ProjectItemFinishedGenerating(ProjectItem projectItem);

        void RunFinished();

        void RunStarted(object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams);

        bool ShouldAddProjectItem(string filePath);
    }
}
