// Mono can fail to load one assembly for two tests at once: they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    using Microsoft.Win32;
    using System;
    using System.IO;
    using System.Threading;
    using VisualStudio;
    using Xunit;

    /// <summary>
    /// The registry and the Program Files folders are temporary ones.
    /// </summary>
    public class SamplesExplorerCommandTests : IDisposable
    {
        /// <summary>
        /// A random folder under the temp path; xUnit builds a new instance for each test, so each
        /// test installs into its own folder, which Dispose deletes with everything in it.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public SamplesExplorerCommandTests()
        {
            // Mono keeps Registry.LocalMachine in files under this folder, so SetCpu writes there;
            // it lies outside root, so the CPU identifier outlives each test, and each test here
            // sets its own.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "SamplesExplorerCommandTests"));
            // Both Program Files folders sit inside root, so the command is enabled only after
            // Install in that same test.
            Environment.SetEnvironmentVariable("ProgramFiles", Path.Combine(root, "Program Files"));
            Environment.SetEnvironmentVariable("ProgramFiles(x86)", Path.Combine(root, "Program Files (x86)"));
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        static void SetCpu(string identifier)
        {
            // The identifier decides which Program Files folder the command looks in: with an
            // Intel64 one the program is found under Program Files (x86), with an x86 one under
            // Program Files.
            using (var cpu = Registry.LocalMachine.CreateSubKey(@"HARDWARE\DESCRIPTION\System\CentralProcessor\0"))
                cpu.SetValue("Identifier", identifier);
        }

        /// <summary>
        /// Places a program at Samples Explorer's path under that folder; it leaves a file when it starts.
        /// </summary>
        string Install(string programFiles)
        {
            var program = Path.Combine(Directory.CreateDirectory(Path.Combine(root, programFiles, "Common Files", "VelteNor Shared", "SampleExplorer")).FullName, "SamplesExplorer.exe");
            // A shell script named .exe: when run it touches its own path plus .started, the very
            // path Install returns, so a test can tell it was started.
            File.WriteAllText(program, "#!/bin/sh\ntouch \"$0.started\"\n");
            // The script must be executable to start; WaitForExit makes chmod finish before any
            // query.
            System.Diagnostics.Process.Start("chmod", "+x \"" + program + "\"").WaitForExit();
            return program + ".started";
        }

        [Fact]
        public void TheCommandIsEnabledOnceSamplesExplorerIsInstalledAndStartsIt()
        {
            SetCpu("Intel64 Family 6 Model 85 Stepping 7");
            Assert.False(Program.QueriedCommand().Enabled);

            var started = Install("Program Files (x86)");
            var command = Program.QueriedCommand();
            Assert.True(command.Enabled);
            command.Invoke();
            // The program runs on its own, so this polls up to 100 times at 100 ms, about ten
            // seconds, for its marker.
            for (int i = 0; i < 100 && !File.Exists(started); i++)
                Thread.Sleep(100);
            Assert.True(File.Exists(started));
        }

        [Fact]
        public void OnAnX86CpuProgramFilesIsTheFolderUsed()
        {
            SetCpu("x86 Family 6 Model 23 Stepping 10");
            Install("Program Files (x86)");
            Assert.False(Program.QueriedCommand().Enabled);
            Install("Program Files");
            Assert.True(Program.QueriedCommand().Enabled);
        }
    }
}
