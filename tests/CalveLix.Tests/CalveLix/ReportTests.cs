/*
 * Builds reports for ProjectData with a fixed unit and counts the pages of the written PDF with
 * PdfSharp. The cases are a single page, page breaks with many pools, optional front and back
 * pages, absent information and description, line breaks in the description, and null project
 * properties.
 */
using System.IO;
using System.Linq;
using CalveLix.Report;
using Evaporators;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.IO;
using Xunit;

namespace CalveLix.Tests
{
    public class ReportTests
    {
        /// <summary>
        /// Every call writes the same temp file. The page count comes from reopening that file in
        /// Import mode.
        /// </summary>
        private static int Generate(ProjectData project, ProjectData.ProjectProperties information, string description, string frontPage, string backPage)
        {
            string output = Path.Combine(Path.GetTempPath(), "calvelix-report.pdf");
            var report = new ProjectReport();
            report.ProjectData = project;
            report.ProjectInformation = information;
            report.Version = new System.Version(1, 0, 0, 0);
            report.Unit = new SelectedUnit("CDP 165", "images/CDP 165.png", description);
            report.Unit.Properties.Add(new SelectedUnitProperties("Capacity", "6.25", "l/h"));
            report.FrontPagePath = frontPage;
            report.BackPagePath = backPage;
            report.Output = output;
            report.Generate();
            return PdfReader.Open(output, PdfDocumentOpenMode.Import).PageCount;
        }

        [Fact]
        public void DefaultProjectIsWrittenAsPdf()
        {
            var project = ProjectTests.DefaultProject();

            Assert.Equal(1, Generate(project, project.Properties, "A unit", null, null));
        }

        [Fact]
        public void ManyPoolsBreakThePage()
        {
            var project = ProjectTests.DefaultProject();
            // Adds Pool 2 to Pool 15, so the report lists 15 pools.
            for (int i = 2; i <= 15; i++)
            {
                project.Pools.Add(new Pool("Pool " + i, project.PoolHall));
            }

            Assert.True(Generate(project, project.Properties, "A unit", null, null) >= 2);
        }

        [Fact]
        public void FrontAndBackPageInsertedWhenGivenAndSkippedWhenMissing()
        {
            var project = ProjectTests.DefaultProject();

            // Front page, body and back page make 3 pages. A front path that does not exist is
            // left out, and no error is raised.
            Assert.Equal(3, Generate(project, project.Properties, "A unit", "pages/FrontPage.pdf", "pages/BackPage.pdf"));
            Assert.Equal(1, Generate(project, project.Properties, "A unit", "pages/Missing.pdf", null));
        }

        [Fact]
        public void WithoutProjectInformationAndDescription()
        {
            // Null ProjectInformation and a null unit description still give one page.
            Assert.Equal(1, Generate(ProjectTests.DefaultProject(), null, null, null, null));
        }

        private static int DrawnTexts(string description)
        {
            Generate(ProjectTests.DefaultProject(), null, description, null, null);
            var page = PdfReader.Open(Path.Combine(Path.GetTempPath(), "calvelix-report.pdf"), PdfDocumentOpenMode.Import).Pages[0];
            // Tj and TJ are the PDF operators that show text, so this counts the text strings
            // drawn on the first page.
            return ContentReader.ReadContent(page).OfType<COperator>().Count(op => op.Name == "Tj" || op.Name == "TJ");
        }

        [Fact]
        public void DescriptionParagraphsAreAllDrawn()
        {
            // Sentences on one line, and the same sentences split by \n and by \r\n, must draw the
            // same number of text strings.
            Assert.Equal(DrawnTexts("First paragraph. Second paragraph. Last paragraph."), DrawnTexts("First paragraph.\nSecond paragraph.\r\nLast paragraph."));
        }

        [Fact]
        public void EmptyProjectPropertiesAreWritten()
        {
            var project = ProjectTests.DefaultProject();
            // Every property set to null, Date included, must still be written without failure.
            project.Properties.Name = null;
            project.Properties.Auther = null;
            project.Properties.Company = null;
            project.Properties.Version = null;
            project.Properties.Date = null;

            Assert.Equal(1, Generate(project, project.Properties, "A unit", null, null));
        }
    }
}
