using System.IO;
using CalveLix.Report;
using PdfSharp.Pdf.IO;
using Xunit;

namespace CalveLix.Tests
{
    public class ReportTests
    {
        [Fact]
        public void DefaultProjectIsWrittenAsPdf()
        {
            var project = new ProjectData();
            project.PupulateWithDefaultData();
            string output = Path.Combine(Path.GetTempPath(), "calvelix-report-default.pdf");

            var report = new ProjectReport();
            report.ProjectData = project;
            report.ProjectInformation = project.Properties;
            report.Version = new System.Version(1, 0, 0, 0);
            report.Unit = new SelectedUnit("CDP 40", "images/CDP 40.png", "A unit");
            report.Output = output;
            report.Generate();

            Assert.True(PdfReader.Open(output, PdfDocumentOpenMode.Import).PageCount >= 1);
        }
    }
}
