// Stand-in for the Windows Runtime's Windows.UI.Notifications (Windows only): the toast templates, and a
// notifier that writes each toast to standard output in place of the notification area.
using System;
using Windows.Data.Xml.Dom;

namespace Windows.UI.Notifications
{
    public enum ToastTemplateType
    {
        ToastImageAndText01,
        ToastImageAndText02,
        ToastImageAndText03,
        ToastImageAndText04,
        ToastText01,
        ToastText02,
        ToastText03,
        ToastText04
    }

    /// <summary>
    /// The Windows Runtime class also raises Activated, Dismissed and Failed events and has an
    /// expiration time; this stub only keeps the content it was given.
    /// </summary>
    public class ToastNotification(XmlDocument content)
    {
        public XmlDocument Content => content;
    }

    public class ToastNotifier(string applicationId)
    {
        public void Show(ToastNotification notification)
        {
            Console.WriteLine(applicationId + ": " + notification.Content.GetXml());
        }
    }

    public static class ToastNotificationManager
    {
        public static ToastNotifier CreateToastNotifier(string applicationId)
        {
            return new ToastNotifier(applicationId);
        }

        public static XmlDocument GetTemplateContent(ToastTemplateType type)
        {
            var name = type.ToString();
            var textSlots = name.EndsWith("01") ? 1 : name.EndsWith("04") ? 3 : 2;
            var xml = "<toast><visual><binding template=\"" + name + "\">";
            if (name.StartsWith("ToastImageAndText"))
            {
                xml += "<image id=\"1\" src=\"\"/>";
            }
            for (var i = 1; i <= textSlots; i++)
            {
                xml += "<text id=\"" + i + "\"></text>";
            }
            return new XmlDocument(xml + "</binding></visual></toast>");
        }
    }
}
