/*
 * Each test launches the built helper in a child dotnet process through Run and checks its exit
 * code together with both output streams. Toasts are expected on standard output as the
 * application ID, a colon and the toast XML, as the notifier stub prints them. Errors are expected
 * on standard error, with standard output left empty.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace WindowsToasterHelper.Tests
{
    // Runs the built program as a user does.
    public class WindowsToasterHelperTests
    {
        // Main's -1, as a process exit code.
        const int Failed = 255;

        static (int Code, string Out, string Err) Run(params string[] args)
        {
            var dll = Path.Combine(AppContext.BaseDirectory, "WindowsToasterHelper.dll");
            // The DLL path goes first, so the command is dotnet, then the DLL, then the options.
            // The working directory is the test output folder, under which the image test expects
            // pic.png to resolve.
            var start = new ProcessStartInfo("dotnet", args.Prepend(dll))
            {
                WorkingDirectory = AppContext.BaseDirectory,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using var process = Process.Start(start);
            var output = process.StandardOutput.ReadToEnd();
            var err = process.StandardError.ReadToEnd();
            // ExitCode can only be read after the process has exited.
            process.WaitForExit();
            return (process.ExitCode, output, err);
        }

        [Fact]
        public void ShowsToastWithTextsInSlotsAndExtraOnesSkipped()
        {
            var result = Run("--aumi", "Demo.App", "--text", "One|Two|Three|Four");

            Assert.Equal(0, result.Code);
            // With no template named, ToastImageAndText04 is expected; its three text slots take
            // One to Three, and Four is dropped.
            Assert.StartsWith("Demo.App: <toast><visual><binding template=\"ToastImageAndText04\">", result.Out);
            // The \n is the line end Console.WriteLine gives where Environment.NewLine is \n.
            Assert.EndsWith("<text id=\"1\">One</text><text id=\"2\">Two</text><text id=\"3\">Three</text></binding></visual></toast>\n", result.Out);
        }

        [Fact]
        public void ChoosesTemplateIgnoringCaseAndListsValidNamesForUnknownOne()
        {
            // toasttext02 matches ToastText02 despite the case; that template has two text slots,
            // so C is left out.
            var chosen = Run("--aumi", "Demo.App", "--template", "toasttext02", "--text", "A|B|C");
            Assert.Equal(0, chosen.Code);
            Assert.Contains("<binding template=\"ToastText02\"><text id=\"1\">A</text><text id=\"2\">B</text></binding>", chosen.Out);

            var unknown = Run("--aumi", "Demo.App", "--template", "Nope", "--text", "A");
            Assert.Equal(Failed, unknown.Code);
            Assert.Equal("", unknown.Out);
            Assert.Contains("The template 'Nope' doesn't exist, valid options include:\n\tToastImageAndText01\n", unknown.Err);
            Assert.Contains("\tToastText04\n", unknown.Err);
        }

        [Fact]
        public void PutsAbsoluteImageUriOnToastAndFailsWithoutImageSlot()
        {
            var shown = Run("--aumi", "Demo.App", "--text", "A", "--image", "pic.png");
            Assert.Equal(0, shown.Code);
            // System.Xml writes the empty image element with a space before />.
            Assert.Contains("<image id=\"1\" src=\"file:///" + Path.Combine(AppContext.BaseDirectory, "pic.png") + "\" />", shown.Out);

            var noSlot = Run("--aumi", "Demo.App", "--template", "ToastText01", "--text", "A", "--image", "pic.png");
            Assert.Equal(Failed, noSlot.Code);
            Assert.Equal("", noSlot.Out);
            Assert.Contains("The template doesn't include a spot for an image.", noSlot.Err);
        }

        [Fact]
        public void ParserReportsMissingRequiredOptionAndExitsZero()
        {
            var result = Run("--text", "A");

            Assert.Equal(0, result.Code);
            Assert.Equal("", result.Out);
            Assert.Contains("Required option 'aumi' is missing", result.Err);
        }
    }
}
