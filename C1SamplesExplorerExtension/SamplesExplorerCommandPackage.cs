using Microsoft.VisualStudio.Shell;
using System;
using System.Runtime.InteropServices;

namespace GrapeCity.Apps.Tools.C1SamplesExplorerExtension
{
    /// <summary>
    /// ProvideAutoLoad has Visual Studio load the package when one of the listed UI contexts
    /// becomes active, not only on first command use.
    /// </summary>
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]
    [ProvideMenuResource("Menus.ctmenu", 1)]
    [Guid(PackageGuidString)]
    [ProvideAutoLoad("f1536ef8-92ec-443c-9ed7-fdadf150da82")]
    [ProvideAutoLoad("ADFC4E64-0397-11D1-9F4E-00A0C911004F")]
    [ProvideAutoLoad("ADFC4E65-0397-11D1-9F4E-00A0C911004F")]
    public sealed class SamplesExplorerCommandPackage : Package
    {
        /// <summary>
        /// SamplesExplorerCommandPackage GUID string.
        /// </summary>
        public const string PackageGuidString = "3efde6a5-11c2-4238-ad16-8af5afd7dc44";

        /// <summary>
        /// Initializes a new instance of the <see cref="SamplesExplorerCommandPackage"/> class.
        /// </summary>
        public SamplesExplorerCommandPackage()
        {
        }

        #region Package Members

        /// <summary>
        /// Initialization of the package; this method is called right after the package is sited, so this is the place
        /// where you can put all the initialization code that rely on services provided by VisualStudio.
        /// </summary>
        protected override void Initialize()
        {
            // Registers the menu command using this package as the service provider for the menu
            // command service.
            SamplesExplorerCommand.Initialize(this);
            base.Initialize();
        }

        #endregion
    }
}
