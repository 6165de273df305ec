// Stand-in for the report engine's options and designer events (part of the Stimulsoft stand-in).
using System.ComponentModel;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report
{
    public enum StiSaveEventSource { Close, Save, SaveAs }

    public class StiSavingObjectEventArgs : System.EventArgs
    {
        public StiSavingObjectEventArgs(StiSaveEventSource source) { EventSource = source; }
        public StiSaveEventSource EventSource { get; }
        public bool Processed { get; set; }
    }

    public delegate void StiSavingObjectEventHandler(object sender, StiSavingObjectEventArgs e);

    public static class StiOptions
    {
        public static class Engine
        {
            public static class GlobalEvents
            {
                public static event StiSavingObjectEventHandler SavingReportInDesigner;
                public static event CancelEventHandler ClosingDesigner;
                internal static void RaiseClosingDesigner(object sender, CancelEventArgs e) => ClosingDesigner?.Invoke(sender, e);
                internal static void RaiseSavingReportInDesigner(StiDesignerControl sender, StiSavingObjectEventArgs e) => SavingReportInDesigner?.Invoke(sender, e);
            }
        }

        public static class Configuration
        {
            public static string Localization { get; set; }
        }

        public static class Designer
        {
            public static bool CodeTabVisible { get; set; }
            public static bool HtmlPreviewReportVisible { get; set; }
            public static bool PreviewReportVisible { get; set; }
        }

        public static class Viewer
        {
            public static class Windows
            {
                public static bool ShowEditorTool { get; set; }
            }
        }

        public static class Print
        {
            public static bool StorePrinterSettingsInReportAfterPrintDialog { get; set; }
        }
    }
}

namespace Stimulsoft.Report.Design
{
    public class StiDesignerControl
    {
        public StiReport Report { get; set; }
    }
}
