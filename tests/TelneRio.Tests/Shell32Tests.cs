/*
 * Checks the shell helper against real files: descriptors are bare file names, no icon comes back,
 * FileExecute reports whether the file exists, and the folder getters match this machine's.
 */
using System;
using System.IO;
using Xunit;

namespace TelneRio.Tests
{
    public class Shell32Tests
    {
        [Fact]
        public void FileDescriptorIsTheDisplayNameAndStaysCached()
        {
            string file = Path.Combine(Files.NewFolder(), "report.tkp");
            File.WriteAllText(file, "");
            // Constructed here with a file path; the other tests use the parameterless
            // constructor.
            tvShell32Access shell = new tvShell32Access(file);

            Assert.Equal("report.tkp", shell.GetFileDescriptor(file));
            Assert.Null(shell.GetFileIcon(file));
            // A path that does not exist still yields its file name, and asking twice gives the
            // same answer.
            Assert.Equal("other.tkb", shell.GetFileDescriptor("/x/other.tkb"));
            Assert.Equal("other.tkb", shell.GetFileDescriptor("/x/other.tkb"));
        }

        [Fact]
        public void FileExecuteAnswersWhetherTheFileOpens()
        {
            string folder = Files.NewFolder();
            File.WriteAllText(Path.Combine(folder, "a.txt"), "");
            tvShell32Access shell = new tvShell32Access();

            Assert.True(shell.FileExecute(Path.Combine(folder, "a.txt")));
            Assert.False(shell.FileExecute(Path.Combine(folder, "missing.txt")));
        }

        [Fact]
        public void SpecialFoldersAreThisMachines()
        {
            tvShell32Access shell = new tvShell32Access();
            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), shell.GetAppDataPath());
            Assert.True(Directory.Exists(shell.GetProgramPath()));
        }
    }
}
