/*
 * Renders the CvForm component with bUnit and checks its behaviour through the markup it produces:
 * step navigation and the progress bar, how entered data reaches the summary, the template option
 * buttons and the PDF download call. Each test starts either at the first step or at one step
 * chosen through CurrentState. It then drives the form by clicking buttons picked by their leading
 * text and by changing inputs picked by position. Summary checks read the summary's text as one
 * run-together string, which is why the expected strings join fields without spaces.
 */
using System;
using System.Linq;
using Bunit;
using CvMaker.Pages;
using Xunit;

namespace CvMaker.Tests
{
    public class CvFormTests : BunitContext
    {
        /// <summary>
        /// Presets CurrentState so a test can begin at any step without clicking through the
        /// earlier ones.
        /// </summary>
        private IRenderedComponent<CvForm> RenderAt(CvForm.State state)
        {
            return Render<CvForm>(parameters => parameters.Add(form => form.CurrentState, state));
        }

        /// <summary>
        /// Clicks the index-th (zero-based) button whose text starts with the prefix; ElementAt
        /// throws if there are fewer matches, which fails the test.
        /// </summary>
        private static void Click(IRenderedComponent<CvForm> cut, string text, int index = 0)
        {
            cut.FindAll("button").Where(button => button.TextContent.StartsWith(text)).ElementAt(index).Click();
        }

        /// <summary>
        /// Clicks the last button up to five times, stopping once #CvSummary exists, and returns
        /// its text; five clicks cover the way from the first step, and Find throws if the summary
        /// never appears.
        /// </summary>
        private static string GoToSummary(IRenderedComponent<CvForm> cut)
        {
            for (var step = 0; step < 5 && cut.FindAll("#CvSummary").Count == 0; step++)
            {
                cut.FindAll("button").Last().Click();
            }
            return cut.Find("#CvSummary").TextContent;
        }

        /// <summary>
        /// Formats Jan 2 of fromYear to Mar 4 of toYear with the current culture's short date, so
        /// the tests do not depend on locale; Period(2019, 2021) matches dates entered as
        /// 2019-01-02 and 2021-03-04.
        /// </summary>
        private static string Period(int fromYear, int toYear)
        {
            return new DateTime(fromYear, 1, 2).ToShortDateString() + " to " + new DateTime(toYear, 3, 4).ToShortDateString();
        }

        [Fact]
        public void NextAndPreviousMoveThroughTheSixStepsAndTheBarGrows()
        {
            var cut = Render<CvForm>();
            Assert.Equal("Make Your Great CV!", cut.Find("h3").TextContent);
            var steps = new[] { "Your personal info", "Your Experience", "Your Education", "Languages", "Additional Skills", "Summary" };
            // Steps one to three advance with Next, steps four and five with Finish; the sixth
            // step, the summary, has no move.
            var moves = new[] { "Next", "Next", "Next", "Finish", "Finish" };
            // Starts below any aria-valuenow, so the first check passes and every later step must
            // raise the value strictly.
            var width = -1;
            for (var step = 0; step < steps.Length; step++)
            {
                Assert.Equal(steps[step], cut.Find("p.lead").TextContent);
                var next = int.Parse(cut.Find(".progress-bar").GetAttribute("aria-valuenow"));
                Assert.True(next > width);
                width = next;
                if (step < moves.Length)
                {
                    Click(cut, moves[step]);
                }
            }
            // From the summary, Previous goes back one step to the skills step.
            Click(cut, "Previous");
            Assert.Equal("Additional Skills", cut.Find("p.lead").TextContent);
        }

        [Fact]
        public void PersonalDataShowsAtTheTopOfTheSummary()
        {
            var cut = Render<CvForm>();
            // Fed to the first four inputs by position; the summary checks show they become first
            // name, last name, e-mail and phone number.
            var values = new[] { "Anna", "Nowak", "anna@example.com", "123456789" };
            for (var input = 0; input < values.Length; input++)
            {
                cut.FindAll("input")[input].Change(values[input]);
            }
            GoToSummary(cut);
            Assert.Equal("Anna Nowak", cut.Find("#CvSummary h4").TextContent);
            Assert.Equal("E-mail: anna@example.com Phone number: 123456789", cut.Find("#CvSummary small").TextContent);
        }

        [Fact]
        public void ExperienceListsEachWorkplaceWithItsPeriodAndAbout()
        {
            var cut = RenderAt(CvForm.State.experience);
            Click(cut, "Add work Place");
            Click(cut, "Add work Place");
            Click(cut, "Add work Place");
            // Each workplace brings two date inputs, so three workplaces give six.
            Assert.Equal(6, cut.FindAll("input[type=date]").Count);
            cut.FindAll("input[type=text]")[0].Change("Acme");
            cut.FindAll("input[type=text]")[1].Change("Initech");
            cut.FindAll("input[type=text]")[2].Change("Globex");
            cut.FindAll("input[type=date]")[0].Change("2019-01-02");
            cut.FindAll("input[type=date]")[1].Change("2021-03-04");
            cut.FindAll("textarea")[0].Change("Built things");
            cut.FindAll("input[type=date]")[4].Change("2022-01-02");
            // Ticking the third workplace's checkbox removes its second date input, leaving five,
            // and the summary then shows that entry as running to now.
            cut.FindAll("input[type=checkbox]")[2].Change(true);
            Assert.Equal(5, cut.FindAll("input[type=date]").Count);
            // Index 1 picks the second delete button, removing Initech; the button says school
            // even on the experience step.
            Click(cut, "Delete this school", 1);

            var summary = GoToSummary(cut);
            Assert.Contains("Acme" + Period(2019, 2021) + " About: Built things", summary);
            Assert.Contains("Globex" + new DateTime(2022, 1, 2).ToShortDateString() + " to now", summary);
            Assert.DoesNotContain("Initech", summary);
            // Only Acme got a description, so exactly one light line carries an About label.
            Assert.Single(cut.FindAll("#CvSummary div.font-weight-light"), line => line.TextContent.Contains("About:"));
        }

        [Fact]
        public void EducationListsEachSchoolWithItsDegreePeriodAndAbout()
        {
            var cut = RenderAt(CvForm.State.education);
            Click(cut, "Add school");
            Click(cut, "Add school");
            cut.FindAll("input[type=text]")[0].Change("Old School");
            cut.FindAll("input[type=text]")[1].Change("Warsaw University");
            // Indices 2 and 3 are the second school's dates, because each school has two date
            // inputs.
            cut.FindAll("input[type=date]")[2].Change("2019-01-02");
            cut.FindAll("input[type=date]")[3].Change("2021-03-04");
            cut.FindAll("select")[1].Change("Master's degree");
            cut.FindAll("textarea")[1].Change("Computer science");
            Click(cut, "Delete this school");

            var summary = GoToSummary(cut);
            // The education period is expected with two spaces after "to", unlike the experience
            // period.
            Assert.Contains("Warsaw UniversityMaster's degree" + Period(2019, 2021).Replace(" to ", " to  ") + " About: Computer science", summary);
            Assert.DoesNotContain("Old School", summary);
        }

        [Theory]
        [InlineData(CvForm.State.languages, "Add Language", "Delete this Language")]
        [InlineData(CvForm.State.skills, "Add skill", "Delete this skill")]
        public void NamedEntriesAreAddedDeletedAndListed(CvForm.State state, string add, string delete)
        {
            // Languages and skills share one layout of a name input and a description input per
            // entry, so input 0 is the first name and inputs 2 and 3 belong to the second entry.
            var cut = RenderAt(state);
            Click(cut, add);
            Click(cut, add);
            cut.FindAll("input")[0].Change("Gone");
            cut.FindAll("input")[2].Change("English");
            cut.FindAll("input")[3].Change("C1");
            // Deletes the first entry, named Gone, so only English should reach the summary.
            Click(cut, delete);

            var summary = GoToSummary(cut);
            Assert.Contains("English Description:C1", summary);
            Assert.DoesNotContain("Gone", summary);
        }

        [Fact]
        public void TemplateOptionsStepAndWrapAround()
        {
            var cut = RenderAt(CvForm.State.summary);
            Assert.Equal("font-family:\"Helvetica Neue\", Arial, sans-serif ", cut.Find("#CvSummary").GetAttribute("style"));
            // Eight clicks bring the colour counter to 9, so it starts at 1; one more click wraps
            // it back to 1.
            for (var click = 0; click < 8; click++)
            {
                Click(cut, "Change motive color");
            }
            Assert.Equal("Change motive color | 9", cut.FindAll("#collapseExample button")[0].TextContent);
            Assert.Contains("bg-white text-dark", cut.Find("#CvSummary > div").ClassName);
            Click(cut, "Change motive color");
            Assert.Equal("Change motive color | 1", cut.FindAll("#collapseExample button")[0].TextContent);
            Assert.Contains("bg-primary text-white", cut.Find("#CvSummary > div").ClassName);

            // Three clicks reach p-5 and the fourth wraps to p-0, so padding starts at 2 and runs
            // from 0 to 5.
            Click(cut, "Change padding");
            Click(cut, "Change padding");
            Click(cut, "Change padding");
            Assert.Equal("m-2 p-5", cut.Find("#CvSummary > div > div").ClassName);
            Click(cut, "Change padding");
            Assert.Equal("Change padding | 0", cut.FindAll("#collapseExample button")[1].TextContent);
            Assert.Equal("m-2 p-0", cut.Find("#CvSummary > div > div").ClassName);

            // Seven clicks reach font 10, so it starts at 3; the next click wraps to font 1, whose
            // style names Segoe UI.
            for (var click = 0; click < 7; click++)
            {
                Click(cut, "Change font");
            }
            Assert.Equal("Change font | 10", cut.FindAll("#collapseExample button")[2].TextContent);
            Click(cut, "Change font");
            Assert.Equal("Change font | 1", cut.FindAll("#collapseExample button")[2].TextContent);
            Assert.Equal("font-family:Segoe UI ", cut.Find("#CvSummary").GetAttribute("style"));
        }

        [Fact]
        public void SaveAndDownloadAsksTheBrowserForThePdf()
        {
            // Registers the void JS call so bUnit's JS interop accepts it, then checks the
            // download button invoked it.
            JSInterop.SetupVoid("getCvAsPdf");
            var cut = RenderAt(CvForm.State.summary);
            Click(cut, "Save & Download");
            JSInterop.VerifyInvoke("getCvAsPdf");
        }
    }
}
