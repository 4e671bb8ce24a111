/*
 * These tests check how CFileStream reads the printer list and writes the log, using the real
 * files in the program's fixed folder. The constructor saves the bytes of the list, the backup and
 * the log. Dispose then writes those bytes back, or deletes each file that did not exist before.
 * It also removes the folder if the test created it, and it unregisters every controller ID that
 * starts with "File", which is why every ID in these tests starts that way. The three paths are
 * read through reflection from non-public static fields of CFileStream.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using DralaRia.Models;
using DralaRia.Models.Communicate;
using Xunit;

namespace DralaRia.Tests
{
    /// <summary>
    /// The printer list file and the log, in the program's fixed folder. What was there before
    /// is put back after each test.
    /// </summary>
    [Collection("DralaRia")]
    public class FileTests : IDisposable
    {
        private static readonly string ListFile = FixedPath("FilePath");
        private static readonly string BackupFile = FixedPath("BackUpFilePath");
        private static readonly string LogFile = FixedPath("LogFilePath");

        private readonly string[] m_saved = { ListFile, BackupFile, LogFile };
        private readonly byte[][] m_contents;
        private readonly bool m_folderExisted = Directory.Exists(Path.GetDirectoryName(ListFile));

        public FileTests()
        {
            // A null entry marks a file that did not exist yet, so Dispose deletes that file
            // rather than rewriting it.
            m_contents = m_saved.Select(f => File.Exists(f) ? File.ReadAllBytes(f) : null).ToArray();
        }

        public void Dispose()
        {
            for (int i = 0; i < m_saved.Length; i++)
            {
                if (m_contents[i] == null)
                    File.Delete(m_saved[i]);
                else
                    File.WriteAllBytes(m_saved[i], m_contents[i]);
            }
            // If the folder was absent, none of the three files existed, so the loop above has
            // just deleted all of them. The non-recursive Directory.Delete needs the folder to be
            // empty.
            if (!m_folderExisted && Directory.Exists(Path.GetDirectoryName(ListFile)))
            {
                Directory.Delete(Path.GetDirectoryName(ListFile));
            }
            // ToList copies the matching IDs first, so the loop does not enumerate IDList while
            // RemovePrinter changes it.
            foreach (string id in ControllerCommunicate.Controller.IDList.Where(id => id.StartsWith("File")).ToList())
            {
                ControllerCommunicate.Controller.RemovePrinter(id);
            }
        }

        private static string FixedPath(string field)
        {
            // If CFileStream has no field by this name, GetField returns null and the static
            // initializers of this class throw.
            return (string)typeof(CFileStream).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        private static string PrinterList(params string[] printers)
        {
            // Each string is wrapped as one Printer element, so a test can leave out any child
            // element.
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><SettingList><Printers>"
                + string.Concat(printers.Select(p => "<Printer>" + p + "</Printer>"))
                + "</Printers></SettingList>";
        }

        /// <summary>
        /// Each valid entry is registered under its ID stripped of characters not allowed in file
        /// names; an empty ID, a repeated ID and a missing address are skipped.
        /// </summary>
        [Fact]
        public void LoadPrinterListRegistersTheValidEntries()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ListFile));
            // Stripping "/" and ":" turns "File/A:1" into "FileA1". That makes the third entry a
            // repeat of the first. The second entry has an empty ID and the fourth has no address,
            // so only FileA1 and FileC are expected, in file order.
            File.WriteAllText(ListFile, PrinterList(
                "<ID>File/A:1</ID><Nickname>First</Nickname><IPAddress>127.0.0.51</IPAddress><DomainName>a._printer._tcp.local</DomainName>",
                "<ID></ID><Nickname>No ID</Nickname><IPAddress>127.0.0.52</IPAddress>",
                "<ID>FileA1</ID><Nickname>Repeated</Nickname><IPAddress>127.0.0.53</IPAddress>",
                "<ID>FileB</ID><Nickname>No address</Nickname>",
                "<ID>FileC</ID><Nickname>Third</Nickname><IPAddress>127.0.0.54</IPAddress>"));

            CFileStream.LoadPrinterList();

            var controller = ControllerCommunicate.Controller;
            // The controller is a singleton, so the check filters on the "File" prefix and ignores
            // printers left by other code.
            Assert.Equal(new[] { "FileA1", "FileC" }, controller.IDList.Where(id => id.StartsWith("File")));
            Assert.Equal("First", controller.Printers["FileA1"].Nickname);
            Assert.Equal("127.0.0.51", controller.Printers["FileA1"].IPAddress);
            Assert.Equal("a._printer._tcp.local", controller.Printers["FileA1"].DomainName);
        }

        /// <summary>
        /// A main file of 100 bytes or less is replaced by the backup before it is read.
        /// </summary>
        [Fact]
        public void LoadPrinterListFallsBackToTheBackup()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ListFile));
            // This string is far under the 100-byte limit, which makes LoadPrinterList use the
            // backup.
            File.WriteAllText(ListFile, "<SettingList><Printers /></SettingList>");
            File.WriteAllText(BackupFile, PrinterList("<ID>FileBackup</ID><Nickname>Saved</Nickname><IPAddress>127.0.0.55</IPAddress>"));

            CFileStream.LoadPrinterList();

            Assert.Contains("FileBackup", ControllerCommunicate.Controller.IDList);
            // The main file must now hold the backup's text, which shows the backup was copied
            // over it and not just read.
            Assert.Equal(File.ReadAllText(BackupFile), File.ReadAllText(ListFile));
        }

        /// <summary>
        /// Each call appends one time-stamped line to the log.
        /// </summary>
        [Fact]
        public void LogConditionAppendsALine()
        {
            string condition = "Test condition " + Guid.NewGuid();
            // The log may already hold lines, so the test checks the growth by one line rather
            // than a total.
            int before = File.Exists(LogFile) ? File.ReadAllLines(LogFile).Length : 0;

            CFileStream.LogCondition(condition);

            string[] lines = File.ReadAllLines(LogFile);
            Assert.Equal(before + 1, lines.Length);
            Assert.EndsWith(" " + condition, lines.Last());
            // The part before the final space must parse as a date and time. The condition is 15
            // characters plus a 36-character GUID, so 51 in all. If the line is 71 characters
            // long, the first 19 are parsed.
            Assert.True(DateTime.TryParse(lines.Last().Substring(0, lines.Last().Length - condition.Length - 1), out _));
        }
    }
}
