/*
 * Implements a routed Blazor component that takes a CV through five form steps (personal data,
 * experience, education, languages, skills) and then a styled summary. BuildRenderTree reads
 * CurrentState and calls exactly one page builder, which builds its markup from small helper
 * methods that each open their own render region. Inputs bind through change-event binders
 * straight into the private fields and into the items of the four lists, and the summary page
 * reads those same objects back. NextPage and PreviousPage move CurrentState one step and
 * recompute the progress bar. The summary's styling choices are held in index fields that cycle
 * through fixed arrays, and its download button hands off to a browser-side script.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using CvDataItem;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Collections.Generic;

namespace CvMaker.Pages
{
    /// <summary>
    /// The component builds its markup in code rather than from a template, so every element,
    /// attribute and handler below is written out by hand with explicit sequence numbers.
    /// </summary>
    [Route("/cvform")]
    public class CvForm : ComponentBase
    {
        #region enums        
        /// <summary>
        /// A parent can set the starting step; without one it is personalData, the first enum
        /// value. The progress bar is recomputed only on navigation, so it reads 0% until the first
        /// Next or Previous.
        /// </summary>
        [Parameter]
        public State CurrentState { get; set; }

        /// <summary>
        /// The declaration order is the page order: NextPage and PreviousPage step through it by
        /// integer arithmetic, PageAnimation is indexed by it, and barIncrement divides by the
        /// number of names. A new step therefore needs a case in BuildRenderTree, a PageAnimation
        /// slot and a place in this order.
        /// </summary>
        public enum State
        {
            personalData,
            experience,
            education,
            languages,
            skills,
            summary
        }
        #endregion

        /// <summary>
        /// These hold the personal-data inputs between renders; the summary page prints them
        /// directly, so they stay null until the user edits them.
        /// </summary>
        private string name { get; set; }
        private string surname { get; set; }
        private string email { get; set; }
        private string phoneNumber { get; set; }


        /// <summary>
        /// Writes the animation class into the slot of the page being left, then advances one step.
        /// The bar is the step index times barIncrement: moving from experience (1) to education
        /// (2) gives 2 × 16 = 32%. It indexes PageAnimation before moving, so CurrentState must be
        /// one of the six defined values.
        /// </summary>
        private void NextPage(MouseEventArgs e)
        {
            PageAnimation[(int)CurrentState] = "fade-in";
            CurrentState++;
            progressBarPercentage = (int)CurrentState * barIncrement;
        }

        /// <summary>
        /// Mirrors NextPage in the other direction. The first page has no Previous button, so the
        /// step index does not go below zero through the shown buttons.
        /// </summary>
        private void PreviousPage(MouseEventArgs e)
        {
            PageAnimation[(int)CurrentState] = "fade-in";
            CurrentState--;
            progressBarPercentage = (int)CurrentState * barIncrement;
        }


        /// <summary>
        /// Calls the browser-side function getCvAsPdf with no arguments and awaits it. No CV data
        /// is passed, so the script works only from what is already rendered on the page.
        /// </summary>
        public async Task DownloadCv(MouseEventArgs e)
        {
            await JSRuntime.InvokeVoidAsync("getCvAsPdf");
        }

        /// <summary>
        /// Renders the heading and progress bar on every step, then one page chosen by
        /// CurrentState. Each page sits in its own region (12–17), so its internal sequence numbers
        /// can restart at 0 without clashing with the ones here.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<h3>Make Your Great CV!</h3>");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "progress");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "progress-bar");
            builder.AddAttribute(5, "role", "progressbar");
            // The width is built from the integer percentage, e.g. 48 becomes "width: 48%;".
            // Because it is derived from barIncrement (16), the last step shows 80% rather than
            // 100%.
            builder.AddAttribute(6, "style", "width: " + progressBarPercentage.ToString() + "%;");
            builder.AddAttribute(7, "aria-valuenow", progressBarPercentage);
            builder.AddAttribute(8, "aria-valuemin", "0");
            builder.AddAttribute(9, "aria-valuemax", "100");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "mx-auto");
            switch (CurrentState)
            {
                case State.personalData:
                    builder.OpenRegion(12);
                    BuildPersonalDataPage(builder);
                    builder.CloseRegion();
                    break;
                case State.experience:
                    builder.OpenRegion(13);
                    BuildExperiencePage(builder);
                    builder.CloseRegion();
                    break;
                case State.education:
                    builder.OpenRegion(14);
                    BuildEducationPage(builder);
                    builder.CloseRegion();
                    break;
                case State.languages:
                    builder.OpenRegion(15);
                    BuildLanguagesPage(builder);
                    builder.CloseRegion();
                    break;
                case State.skills:
                    builder.OpenRegion(16);
                    BuildSkillsPage(builder);
                    builder.CloseRegion();
                    break;
                case State.summary:
                    builder.OpenRegion(17);
                    BuildSummaryPage(builder);
                    builder.CloseRegion();
                    break;
                // Reached only if CurrentState holds a value outside the six named steps.
                default:
                    builder.AddMarkupContent(18, "<p class=\"lead\">Thank you for using my application</p>");
                    break;
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Builds the first step: three input groups sharing one helper, then a phone field written
        /// inline because it also carries aria-describedby pointing at the help text below it.
        /// </summary>
        private void BuildPersonalDataPage(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", PageAnimation[(int)State.personalData] + " col-sm-12 col-md-9 col-lg-6 col-xl-4 mx-auto my-5");
            builder.AddMarkupContent(2, "<p class=\"font-weight-light lead\">Your personal info</p>");
            // Each lambda writes back into its own field, and the current field value is passed in
            // so the input shows what was typed before the user left and came back.
            AddInputGroup(builder, 3, "<label asp-for=\"CvDataItem.Name\">Name</label>", "text", "", name, value => name = value);
            AddInputGroup(builder, 4, "<label asp-for=\"CvDataItem.Surname\">Surname</label>", "text", "", surname, value => surname = value);
            AddInputGroup(builder, 5, "<label asp-for=\"CvDataItem.Email\">Email address</label>", "email", "Enter email", email, value => email = value);

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "form-group");
            builder.AddMarkupContent(8, "<label asp-for=\"CvDataItem.PhoneNumber\">Phone Number</label>");
            builder.OpenElement(9, "input");
            builder.AddAttribute(10, "type", "tel");
            builder.AddAttribute(11, "class", "form-control");
            builder.AddAttribute(12, "aria-describedby", "phoneEmailHelp");
            builder.AddAttribute(13, "placeholder", "Enter 9 digits number");
            // The value is formatted for display, and the change binder parses the new text and
            // passes it to the lambda. SetUpdatesAttributeName tells the renderer that this
            // handler updates "value", so the DOM and the render tree stay in agreement.
            builder.AddAttribute(14, "value", BindConverter.FormatValue(phoneNumber));
            builder.AddAttribute(15, "onchange", EventCallback.Factory.CreateBinder(this, value => phoneNumber = value, phoneNumber));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.AddMarkupContent(16, "<small id=\"phoneEmailHelp\" class=\"form-text text-muted\">We'll never share your data with anyone else. It's used for your future employer!</small>");
            builder.CloseElement();

            // Only a Next button here, since personalData is the first step.
            AddButton(builder, 17, "btn btn-primary", "Next", NextPage);
            builder.CloseElement();
        }

        /// <summary>
        /// Renders one editable block per Experience in the list, then buttons to add a block and
        /// to move between steps.
        /// </summary>
        private void BuildExperiencePage(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", PageAnimation[(int)State.experience] + " col-sm-12 col-md-9 col-lg-6 col-xl-4 mx-auto my-5 mx-auto my-5");
            builder.AddMarkupContent(2, "<p class=\"font-weight-light lead\">Your Experience</p>");
            // Every block reuses the same sequence numbers and no key is set, so after a deletion
            // the blocks are matched by position when the page is compared with the previous
            // render.
            foreach (var experience in experiences)
            {
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "fade-in");
                AddInputGroup(builder, 5, "<label asp-for=\"CvDataItem.Experience.Name\">Workplace / Company name</label>", "text", "", experience.Name, value => experience.Name = value);
                AddDateGroup(builder, 6, "<label asp-for=\"CvDataItem.Experience.From\">Started</label>", "Enter school starting date", experience.From, value => experience.From = value);
                // When the still-working box is ticked the end-date group is left out entirely.
                // Ticking or unticking triggers a re-render through the checkbox binder, which
                // shows or hides it immediately.
                if (!experience.StillWorkingStudying)
                {
                    AddDateGroup(builder, 7, "<label asp-for=\"CvDataItem.Experience.To\">Finished</label>", "Enter graduation/ date", experience.To, value => experience.To = value);
                }
                AddCheckBox(builder, 8, "<label asp-for=\"CvDataItem.Experience.StillWorkingStudying\">Still working there?</label>", experience.StillWorkingStudying, value => experience.StillWorkingStudying = value);

                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "form-group");
                builder.AddMarkupContent(11, "<label asp-for=\"CvDataItem.Experience.Description\">Additional info (optional)</label>");
                AddTextArea(builder, 12, experience.Description, value => experience.Description = value);
                builder.CloseElement();

                // The lambda captures this iteration's item, so each delete button removes its own
                // entry. The removal happens in the click handler, after enumeration has finished.
                AddButton(builder, 13, "btn btn-danger my-3", "Delete this school", e => experiences.Remove(experience));
                builder.CloseElement();
            }
            // A new Experience is appended; the re-render that follows the click adds its empty
            // block at the end.
            AddButton(builder, 14, "btn btn-success", "Add work Place", e => experiences.Add(new Experience()));
            AddButton(builder, 15, "btn btn-primary", "Previous", PreviousPage);
            AddButton(builder, 16, "btn btn-primary", "Next", NextPage);
            builder.CloseElement();
        }

        /// <summary>
        /// Same structure as the experience page, plus a degree drop-down. The class prefix comes
        /// from CurrentState, which equals education whenever this builder runs.
        /// </summary>
        private void BuildEducationPage(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", PageAnimation[(int)CurrentState] + " col-sm-12 col-md-9 col-lg-6 col-xl-4 mx-auto my-5");
            builder.AddMarkupContent(2, "<p class=\"font-weight-light lead\">Your Education</p>");
            foreach (var education in educations)
            {
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "fade-in");
                AddInputGroup(builder, 5, "<label asp-for=\"CvDataItem.Education.Name\">School Name</label>", "text", "", education.Name, value => education.Name = value);
                AddDateGroup(builder, 6, "<label asp-for=\"CvDataItem.Education.From\">Started</label>", "Enter school starting date", education.From, value => education.From = value);
                if (!education.StillWorkingStudying)
                {
                    AddDateGroup(builder, 7, "<label asp-for=\"CvDataItem.Education.To\">Finished</label>", "Enter graduation/ date", education.To, value => education.To = value);
                }
                AddCheckBox(builder, 8, "<label asp-for=\"CvDataItem.Experience.StillWorkingStudying\">Still studying there?</label>", education.StillWorkingStudying, value => education.StillWorkingStudying = value);

                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "form-group");
                builder.AddMarkupContent(11, "<label asp-for=\"CvDataItem.Education.Degree\">Degree/School level</label>");
                // The select is bound like a text input: its value is shown from education.Degree
                // and written back on change.
                builder.OpenElement(12, "select");
                builder.AddAttribute(13, "class", "form-control input-group");
                builder.AddAttribute(14, "id", "exampleFormControlSelect1");
                builder.AddAttribute(15, "value", BindConverter.FormatValue(education.Degree));
                builder.AddAttribute(16, "onchange", EventCallback.Factory.CreateBinder(this, value => education.Degree = value, education.Degree));
                builder.SetUpdatesAttributeName("value");
                // The options have no value attribute, so the browser submits each option's
                // visible text, which becomes the stored Degree string.
                foreach (var degree in degrees)
                {
                    builder.OpenElement(17, "option");
                    builder.AddContent(18, degree);
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(19, "div");
                builder.AddAttribute(20, "class", "form-group");
                builder.AddMarkupContent(21, "<label asp-for=\"CvDataItem.Education.To\">Additional info (optional)</label>");
                AddTextArea(builder, 22, education.Description, value => education.Description = value);
                // Here the delete button sits inside the description form-group, unlike on the
                // experience page.
                AddButton(builder, 23, "btn btn-danger my-3", "Delete this school", e => educations.Remove(education));
                builder.CloseElement();

                builder.CloseElement();
            }
            AddButton(builder, 24, "btn btn-success", "Add school", e => educations.Add(new Education()));
            AddButton(builder, 25, "btn btn-primary", "Previous", PreviousPage);
            AddButton(builder, 26, "btn btn-primary", "Next", NextPage);
            builder.CloseElement();
        }

        /// <summary>
        /// Languages and skills use the bare AddInput helper with labels written next to it, rather
        /// than AddInputGroup, so there is no form-group wrapper around each field.
        /// </summary>
        private void BuildLanguagesPage(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", PageAnimation[(int)CurrentState] + " col-sm-12 col-md-9 col-lg-6 col-xl-4 mx-auto my-5");
            builder.AddMarkupContent(2, "<p class=\"font-weight-light lead\">Languages</p>");
            foreach (var language in languages)
            {
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "fade-in");
                builder.AddMarkupContent(5, "<label asp-for=\"CvDataItem.Language.Name\">School Name</label>");
                AddInput(builder, 6, "text", "form-control input-group", "", language.Name, value => language.Name = value);
                builder.AddMarkupContent(7, "<label asp-for=\"CvDataItem.Language.Description\">Description/level (optional)</label>");
                AddInput(builder, 8, "text", "form-control input-group", "...", language.Description, value => language.Description = value);
                AddButton(builder, 9, "btn btn-danger my-3", "Delete this Language", e => languages.Remove(language));
                builder.CloseElement();
            }
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "my-3");
            AddButton(builder, 12, "btn btn-success", "Add Language", e => languages.Add(new Language()));
            AddButton(builder, 13, "btn btn-primary", "Previous", PreviousPage);
            // This button calls NextPage, so it moves on to the skills step.
            AddButton(builder, 14, "btn btn-primary", "Finish", NextPage);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The animation class is taken from slot 3 rather than from CurrentState. Since every slot
        /// only ever holds "fade-in", it renders the same class either way.
        /// </summary>
        private void BuildSkillsPage(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", PageAnimation[3] + " col-sm-12 col-md-9 col-lg-6 col-xl-4  mx-auto my-5");
            builder.AddMarkupContent(2, "<p class=\"font-weight-light lead\">Additional Skills</p>");
            foreach (var skill in skills)
            {
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "fade-in");
                builder.AddMarkupContent(5, "<label asp-for=\"CvDataItem.Education.Name\">School Name</label>");
                AddInput(builder, 6, "text", "form-control input-group", "", skill.Name, value => skill.Name = value);
                builder.AddMarkupContent(7, "<label asp-for=\"CvDataItem.Education.To\">Description/level (optional)</label>");
                AddInput(builder, 8, "text", "form-control input-group", "...", skill.Description, value => skill.Description = value);
                AddButton(builder, 9, "btn btn-danger my-3", "Delete this skill", e => skills.Remove(skill));
                builder.CloseElement();
            }
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "my-3");
            AddButton(builder, 12, "btn btn-success", "Add skill", e => skills.Add(new Skill()));
            AddButton(builder, 13, "btn btn-primary", "Previous", PreviousPage);
            AddButton(builder, 14, "btn btn-primary", "Finish", NextPage);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds the preview: a collapsible panel of style controls, then the CV itself inside the
        /// CvSummary div, with one bordered section per list. Every section reads the same margin,
        /// padding and colour indexes, so one click restyles all of them together.
        /// </summary>
        private void BuildSummaryPage(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", PageAnimation[3] + " mx-auto my-5");
            builder.AddMarkupContent(2, "<p class=\"font-weight-light lead text-center\">Summary</p>");
            // Bootstrap's collapse behaviour, wired through data-toggle and the href, opens and
            // closes the options panel in the browser without a server round trip.
            builder.AddMarkupContent(3, "<a class=\"btn btn-primary\" data-toggle=\"collapse\" href=\"#collapseExample\" role=\"button\" aria-expanded=\"false\" aria-controls=\"collapseExample\"><h6>Template options</h6></a>");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "collapse");
            builder.AddAttribute(6, "id", "collapseExample");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "btn-group rounded border");

            builder.OpenElement(9, "button");
            // Steps through colorMotives and wraps to 0 after the last index: with nine entries,
            // index 8 goes back to 0. The label adds 1, so it shows 1 to 9.
            builder.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, e => currentColor = currentColor >= colorMotives.Length - 1 ? 0 : currentColor + 1));
            builder.AddAttribute(11, "class", "btn btn-primary");
            builder.AddContent(12, "Change motive color | ");
            builder.AddContent(13, currentColor + 1);
            builder.CloseElement();

            builder.OpenElement(14, "button");
            // Cycles the padding through 0 to 5 and then back to 0, matching the range of the p-0
            // to p-5 utility classes. The raw value is shown on the button.
            builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, e => paddingSize = paddingSize >= 5 ? 0 : paddingSize + 1));
            builder.AddAttribute(16, "class", "btn btn-primary");
            builder.AddContent(17, "Change padding | ");
            builder.AddContent(18, paddingSize);
            builder.CloseElement();

            builder.OpenElement(19, "button");
            // Cycles through the ten fonts, wrapping after index 9; it starts at 2, so the button
            // first shows 3.
            builder.AddAttribute(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, e => currentFont = currentFont >= fonts.Length - 1 ? 0 : currentFont + 1));
            builder.AddAttribute(21, "class", "btn btn-primary");
            builder.AddContent(22, "Change font | ");
            builder.AddContent(23, currentFont + 1);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "id", "CvSummary");
            builder.AddAttribute(26, "class", "p-5");
            // The chosen font entry goes into an inline font-family, so a whole stack of families,
            // some quoted, is applied to everything inside this div.
            builder.AddAttribute(27, "style", "font-family:" + fonts[currentFont] + " ");

            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "border rounded " + colorMotives[currentColor]);
            builder.OpenElement(30, "div");
            // Builds spacing utility classes from the two counters, e.g. margin 2 and padding 3
            // give "m-2 p-3".
            builder.AddAttribute(31, "class", "m-" + marginsize.ToString() + " p-" + paddingSize.ToString());
            builder.OpenElement(32, "h4");
            builder.AddAttribute(33, "class", true);
            builder.AddContent(34, name + " " + surname);
            builder.CloseElement();
            builder.OpenElement(35, "small");
            builder.AddAttribute(36, "class", "font-weight-light");
            builder.AddContent(37, "E-mail: ");
            builder.AddContent(38, email);
            builder.AddContent(39, " Phone number: ");
            builder.AddContent(40, phoneNumber);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(41, "<hr class=\"m-3\">");

            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "class", "border rounded");
            builder.OpenElement(44, "div");
            builder.AddAttribute(45, "class", "m-" + marginsize.ToString() + " p-" + paddingSize.ToString());
            builder.OpenElement(46, "h6");
            builder.AddAttribute(47, "class", "px-1 lead rounded " + colorMotives[currentColor] + " ");
            builder.AddContent(48, "Experience");
            builder.CloseElement();
            // Lists every experience in order. AddPeriod shows "now" for ongoing entries, and
            // AddAbout leaves nothing behind when the description is empty.
            foreach (var experience in experiences)
            {
                builder.OpenElement(49, "span");
                builder.AddAttribute(50, "class", "lead");
                builder.AddContent(51, experience.Name);
                builder.CloseElement();
                // Every experience passes 52 and every education passes 68, so repeated entries
                // reuse one region number per list.
                AddPeriod(builder, 52, " to ", experience.From, experience.To, experience.StillWorkingStudying);
                AddAbout(builder, 53, experience.Description);
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(54, "<hr class=\"m-3\">");

            builder.OpenElement(55, "div");
            builder.AddAttribute(56, "class", "border rounded");
            builder.OpenElement(57, "div");
            builder.AddAttribute(58, "class", "m-" + marginsize.ToString() + " p-" + paddingSize.ToString());
            builder.OpenElement(59, "h6");
            builder.AddAttribute(60, "class", "px-1 lead rounded " + colorMotives[currentColor]);
            builder.AddContent(61, "Education");
            builder.CloseElement();
            foreach (var education in educations)
            {
                builder.OpenElement(62, "span");
                builder.AddAttribute(63, "class", "lead");
                builder.AddContent(64, education.Name);
                builder.CloseElement();
                builder.OpenElement(65, "span");
                builder.AddAttribute(66, "class", "lead");
                builder.AddContent(67, education.Degree);
                builder.CloseElement();
                AddPeriod(builder, 68, " to  ", education.From, education.To, education.StillWorkingStudying);
                AddAbout(builder, 69, education.Description);
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(70, "<hr class=\"m-3\">");

            builder.OpenElement(71, "div");
            builder.AddAttribute(72, "class", "border rounded");
            builder.OpenElement(73, "div");
            builder.AddAttribute(74, "class", "m-" + marginsize.ToString() + " p-" + paddingSize.ToString());
            builder.OpenElement(75, "h6");
            builder.AddAttribute(76, "class", "px-1 lead rounded " + colorMotives[currentColor]);
            builder.AddContent(77, "Languages");
            builder.CloseElement();
            // Languages and skills are printed as single paragraphs. A null description simply
            // renders no text after the "Description:" label.
            foreach (var language in languages)
            {
                builder.OpenElement(78, "p");
                builder.AddContent(79, language.Name);
                builder.AddContent(80, " Description:");
                builder.AddContent(81, language.Description);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(82, "<hr class=\"m-3\">");

            builder.OpenElement(83, "div");
            builder.AddAttribute(84, "class", "border rounded");
            builder.OpenElement(85, "div");
            builder.AddAttribute(86, "class", "m-" + marginsize.ToString() + " p-" + paddingSize.ToString());
            builder.OpenElement(87, "h6");
            builder.AddAttribute(88, "class", "px-1 lead rounded " + colorMotives[currentColor]);
            builder.AddContent(89, "Additional skills");
            builder.CloseElement();
            foreach (var skill in skills)
            {
                builder.OpenElement(90, "p");
                builder.AddContent(91, skill.Name);
                builder.AddContent(92, " Description:");
                builder.AddContent(93, skill.Description);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();

            // Download is offered only on this step, after the CV has been rendered into the
            // CvSummary div.
            AddButton(builder, 94, "btn btn-primary", "Previous", PreviousPage);
            builder.OpenElement(95, "button");
            // Passing the async method makes the event callback await it before the component
            // re-renders.
            builder.AddAttribute(96, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DownloadCv));
            builder.AddAttribute(97, "class", "btn btn-primary");
            builder.AddMarkupContent(98, "Save & Download");
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Every helper opens a region at the caller's sequence number, so the numbers inside it
        /// start from 0 and callers only need one free number per helper call.
        /// </summary>
        private void AddInput(RenderTreeBuilder builder, int sequence, string type, string cssClass, string placeholder, string value, Action<string> setValue)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "input");
            builder.AddAttribute(1, "type", type);
            builder.AddAttribute(2, "class", cssClass);
            builder.AddAttribute(3, "placeholder", placeholder);
            builder.AddAttribute(4, "value", BindConverter.FormatValue(value));
            // The binder turns the changed text into a string and calls setValue. Because it is
            // created with this component as receiver, the component re-renders after the change.
            builder.AddAttribute(5, "onchange", EventCallback.Factory.CreateBinder(this, setValue, value));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Wraps AddInput in a Bootstrap form-group with label markup above it. The label is
        /// inserted as raw markup, so callers pass complete label HTML.
        /// </summary>
        private void AddInputGroup(RenderTreeBuilder builder, int sequence, string label, string type, string placeholder, string value, Action<string> setValue)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-group");
            builder.AddMarkupContent(2, label);
            AddInput(builder, 3, type, "form-control", placeholder, value, setValue);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Date inputs carry their value as year-month-day, so the DateTime is formatted and parsed
        /// with a fixed "yyyy-MM-dd" pattern and the invariant culture, independent of the server's
        /// locale. Text that does not parse under that pattern does not reach setValue.
        /// </summary>
        private void AddDateGroup(RenderTreeBuilder builder, int sequence, string label, string placeholder, DateTime value, Action<DateTime> setValue)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-group");
            builder.AddMarkupContent(2, label);
            builder.OpenElement(3, "input");
            builder.AddAttribute(4, "type", "date");
            builder.AddAttribute(5, "class", "form-control");
            builder.AddAttribute(6, "placeholder", placeholder);
            builder.AddAttribute(7, "value", BindConverter.FormatValue(value, "yyyy-MM-dd", CultureInfo.InvariantCulture));
            builder.AddAttribute(8, "onchange", EventCallback.Factory.CreateBinder(this, setValue, value, "yyyy-MM-dd", CultureInfo.InvariantCulture));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders a checkbox followed by its label inside a form-check wrapper and binds a bool
        /// through the change event.
        /// </summary>
        private void AddCheckBox(RenderTreeBuilder builder, int sequence, string label, bool value, Action<bool> setValue)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-check");
            builder.OpenElement(2, "input");
            builder.AddAttribute(3, "type", "checkbox");
            builder.AddAttribute(4, "class", "form-check-input");
            // A bool is given for "checked", so the attribute is present only when true, which is
            // how the box appears ticked or not.
            builder.AddAttribute(5, "checked", BindConverter.FormatValue(value));
            builder.AddAttribute(6, "onchange", EventCallback.Factory.CreateBinder(this, setValue, value));
            // Here the handler updates "checked" rather than "value", since that is the property a
            // checkbox change alters.
            builder.SetUpdatesAttributeName("checked");
            builder.CloseElement();
            builder.AddMarkupContent(7, label);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// A three-row text area bound like a text input, with "..." as placeholder for every use.
        /// </summary>
        private void AddTextArea(RenderTreeBuilder builder, int sequence, string value, Action<string> setValue)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "textarea");
            builder.AddAttribute(1, "type", "text");
            builder.AddAttribute(2, "class", "form-control input-group");
            builder.AddAttribute(3, "placeholder", "...");
            builder.AddAttribute(4, "rows", "3");
            builder.AddAttribute(5, "value", BindConverter.FormatValue(value));
            builder.AddAttribute(6, "onchange", EventCallback.Factory.CreateBinder(this, setValue, value));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Every button in the form goes through this helper. Wrapping the action in an
        /// EventCallback with this component as receiver re-renders the component after each click,
        /// which is why add, delete and navigation lambdas need no explicit refresh call.
        /// </summary>
        private void AddButton(RenderTreeBuilder builder, int sequence, string cssClass, string text, Action<MouseEventArgs> onClick)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddAttribute(2, "class", cssClass);
            builder.AddContent(3, text);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Shows the start date, the separator, then either "now" or the end date. The two branches
        /// use different sequence numbers, so switching between them replaces the element instead
        /// of patching it.
        /// </summary>
        private void AddPeriod(RenderTreeBuilder builder, int sequence, string separator, DateTime from, DateTime to, bool stillThere)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "font-weight-light");
            // ToShortDateString follows the current culture, so the summary's date format depends
            // on where it runs, unlike the fixed format used by the date inputs.
            builder.AddContent(2, from.ToShortDateString());
            builder.AddContent(3, separator);
            if (stillThere)
            {
                builder.AddMarkupContent(4, "<span>now</span>");
            }
            else
            {
                builder.OpenElement(5, "span");
                builder.AddContent(6, to.ToShortDateString());
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Writes an "About:" line under an entry only when there is text.
        /// </summary>
        private void AddAbout(RenderTreeBuilder builder, int sequence, string description)
        {
            // Returning before the region opens means nothing is emitted for null or empty
            // descriptions.
            if (string.IsNullOrEmpty(description))
            {
                return;
            }
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "font-weight-light");
            builder.AddContent(2, " About: ");
            builder.AddContent(3, description);
            builder.CloseElement();
            builder.CloseRegion();
        }

        #region Properties
        /// <summary>
        /// Recomputed only by NextPage and PreviousPage; read by the progress bar.
        /// </summary>
        private int progressBarPercentage;
        private int currentColor;
        /// <summary>
        /// One class prefix per step, indexed by the State value. Every slot starts as "fade-in",
        /// and the shown code only ever writes "fade-in" back.
        /// </summary>
        private string[] PageAnimation = new[] { "fade-in", "fade-in", "fade-in", "fade-in", "fade-in", "fade-in" };
        /// <summary>
        /// Supplied by the framework through injection and used only by DownloadCv.
        /// </summary>
        [Inject]
        private IJSRuntime JSRuntime { get; set; }
        /// <summary>
        /// Unlike the other lists this one is a parameter, so a parent can pass in existing
        /// education entries; otherwise it starts empty.
        /// </summary>
        [Parameter]
        public IList<Education> educations { get; set; } = new List<Education>();
        /// <summary>
        /// These lists start empty and are edited in place by the page builders; the summary reads
        /// the same objects.
        /// </summary>
        private IList<Experience> experiences { get; set; } = new List<Experience>();
        private IList<Skill> skills { get; set; } = new List<Skill>();
        private IList<Language> languages { get; set; } = new List<Language>();
        /// <summary>
        /// Integer division: six states give 100 / 6 = 16, so the bar moves in 16% steps and never
        /// reaches 100.
        /// </summary>
        private int barIncrement = 100 / Enum.GetNames(typeof(State)).Length;
        /// <summary>
        /// paddingSize starts at 2 and is cycled by a summary button; marginsize is read but never
        /// changed in the shown code.
        /// </summary>
        private int paddingSize = 2, marginsize = 2;

        /// <summary>
        /// Each entry pairs a background class with a text colour; currentColor indexes it and
        /// wraps at its length.
        /// </summary>
        private string[] colorMotives = new[] { "bg-primary text-white", "bg-secondary text-white", "bg-success text-white", "bg-danger text-white", "bg-warning text-dark", "bg-info text-white", "bg-light text-dark", "bg-dark text-white", "bg-white text-dark" };
        private string[] fonts = new[] {"Segoe UI", "Roboto", @"""Helvetica Neue"", Arial, sans-serif",
    @"""Times New Roman"", Times, serif", "Arial, Helvetica, sans-serif",
    @"Impact, Charcoal, sans-serif", @"""Lucida Console"", Courier, monospace",
    "Tahoma, Geneva, sans-serif", "Verdana, Geneva, sans-serif", "Georgia, serif"
};
        /// <summary>
        /// Starting index into fonts; the font button wraps it at the array's length.
        /// </summary>
        private int currentFont = 2;
        /// <summary>
        /// Option texts for the education degree drop-down, rendered in this order.
        /// </summary>
        private string[] degrees = new[] { "Middle school", "High school", "Bachelor of Arts (BA)", "Bachelor of Science (BSc)", "Master's degree", "Master of Business Administration (MBA)" };
        #endregion
    }
}
