/*
 * Shows a Windows toast notification built from command-line arguments. Main parses the options
 * and, only on success, Run loads a built-in toast template by name. Run then appends each text
 * argument to the template's text elements in order, points every image element at the given file,
 * and shows the toast under the given application ID. Any exception thrown along the way is
 * printed to standard error and makes the exit code -1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CommandLine;
using Windows.Data.Xml.Dom;
using Windows.UI.Notifications;

namespace WindowsToasterHelper
{
    class WindowsToasterHelper
    {
        class Options
        {
            [Option("aumi", Required = true, HelpText = "Application User Model ID to associate the notification with.")]
            public string AppUserModelID { get; set; }

            [Option("template", Default = "ToastImageAndText04", HelpText = "The XML template to use for the toast message.")]
            public string Template { get; set; }

            [Option("text", Required = true, HelpText = "One or more text strings to be mapped to the template, separate with |.", Separator = '|')]
            public IEnumerable<string> Text { get; set; }

            [Option("image", HelpText = "Path to an image to show as part of the dialog.")]
            public string Image { get; set; }
        }

        static int Main(string[] args)
        {
            try {
                // Run is called only when parsing succeeds; on a parse failure nothing is shown
                // and Main still returns 0.
                Parser.Default.ParseArguments<Options>(args)
                    .WithParsed(opts => Run(opts));
                return 0;
            } catch (Exception e) {
                Console.Error.WriteLine("There was a problem showing the toaster message:");
                Console.Error.WriteLine(e);
                return -1;
            }
        }

        static void Run(Options opts)
        {
            var xml = LoadTemplate(opts.Template);
            InjectText(xml, opts.Text);
            InjectImage(xml, opts.Image);

            var toast = new ToastNotification(xml);
            ToastNotificationManager.CreateToastNotifier(opts.AppUserModelID).Show(toast);
        }

        static void InjectText(XmlDocument xml, IEnumerable<string> text)
        {
            var toastTextElements = xml.GetElementsByTagName("text");

            // The index is uint because the node list's Count and Item use uint.
            uint index = 0;
            foreach (var t in text)
            {
                // Strings beyond the template's text slots are ignored; for example, three strings
                // into a template with two text elements fill the first two and drop the third.
                if (index < toastTextElements.Count)
                {
                    toastTextElements.Item(index).AppendChild(xml.CreateTextNode(t));
                }
                index++;
            }
        }

        static void InjectImage(XmlDocument xml, string image)
        {
            if (string.IsNullOrEmpty(image))
            {
                return;
            }

            // Relative paths are resolved against the current directory so the file URI built
            // below is absolute.
            string imagePath = Path.GetFullPath(image);

            var toastImageElements = xml.GetElementsByTagName("image");

            if (toastImageElements.Count == 0)
            {
                throw new ArgumentException("The template doesn't include a spot for an image.");
            }

            for (uint i = 0; i < toastImageElements.Count; i++)
            {
                var attrSrc = xml.CreateAttribute("src");
                attrSrc.NodeValue = "file:///" + imagePath;
                // SetNamedItem replaces any src already on the element, so every image slot ends
                // up with the same file.
                toastImageElements.Item(i).Attributes.SetNamedItem(attrSrc);

            }
        }

        static XmlDocument LoadTemplate(string template)
        {
            ToastTemplateType templateType;
            try
            {
                // The match ignores case, so "toastimageandtext04" selects ToastImageAndText04.
                templateType = (ToastTemplateType)Enum.Parse(typeof(ToastTemplateType), template, true);
            }
            catch (ArgumentException)
            {
                // For an unknown name, the error message lists every template name, each on its
                // own tab-indented line; the exception reaches Main's catch.
                var logString = "";
                foreach (ToastTemplateType t in Enum.GetValues(typeof(ToastTemplateType)))
                {
                    logString = logString + "\t" + t + "\n";
                }
                throw new ArgumentException($"The template '{template}' doesn't exist, valid options include:\n" + logString);
            }

            return ToastNotificationManager.GetTemplateContent(templateType);

        }

    }
}
