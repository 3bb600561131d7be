/*
 * Drives the profile and team screens of the app as a manager or an employee, and checks what they
 * show, what they save into Store and the change logs mailed for each save. Helpers find the shown
 * list views and their cells, read label texts and wait for a mail with a given route. Tests
 * record Store.Mails.Count before acting, and Mail skips that many mails, so only a test's own
 * mails are inspected. OpenSection opens a section of My Profile by its row and waits for its page
 * before the test goes on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using Gateway;
using Newtonsoft.Json;
using Portal.Gateways.Users.Core.Models;
using Portal.Microservices.Employees.Core.Models;
using SkiaSharp;
using Xamarin.Forms;
using Xunit;
using ZalbeVex.Host;
using ZalbeVex.Shared.Helper.CustomControls;
using ZalbeVex.Shared.ViewModels;
using ZalbeVex.Shared.Views;
using ZalbeVex.Shared.Views.Account;
using ZalbeVex.Shared.Views.Employees;

namespace Portal.Tests
{
    public class ProfileTests : AppTest
    {
        // The pages' icon glyphs: edit, delete, save, add and cancel.
        private const string Edit = "\uf040", Delete = "\uf014", Save = "\uf0c7", Add = "\uf067", Cancel = "\uf05e";


        /// <summary>
        /// Keeps only the descendants of the shown page that Driver.Shown accepts.
        /// </summary>
        private static List<T> Visible<T>(AppHost host) where T : VisualElement
        {
            return Driver.Descendants(host.ShownPage).OfType<T>().Where(Driver.Shown).ToList();
        }

        /// <summary>
        /// Reads a row address in one of three forms. "2" is a plain index and "-1" counts from the
        /// end, so with 5 cells it picks index 4. "1.0" picks item 0 of group 1.
        /// </summary>
        private static Cell Row(AppHost host, string row)
        {
            var cells = ((ITemplatedItemsView<Cell>)Visible<ListView>(host).First()).TemplatedItems;
            var index = row.Split('.').Select(int.Parse).ToArray();
            return index.Length == 2 ? cells.GetGroup(index[0])[index[1]] : cells[index[0] < 0 ? cells.Count + index[0] : index[0]];
        }

        /// <summary>
        /// Every label text inside the cell, in the order Descendants yields them.
        /// </summary>
        private static string[] Texts(Cell cell)
        {
            return Driver.Descendants(cell).OfType<Label>().Select(l => l.Text).ToArray();
        }

        /// <summary>
        /// The change log of the last mail recorded after the first skip ones whose route holds
        /// route.
        /// </summary>
        private static List<ChangeLog> Mail(AppHost host, int skip, string route)
        {
            MailTrigger mail = null;
            // Polls under Store.Lock until a mail after the first skip ones has a matching route.
            // It takes the latest such mail, so a later save's mail wins.
            Assert.True(host.RunUntil(() => { lock (Store.Lock) return (mail = Store.Mails.Skip(skip).LastOrDefault(m => m.Route.Contains(route))) != null; }), "no mail " + route);
            // The mail body is a JSON list of change-log entries.
            return JsonConvert.DeserializeObject<List<ChangeLog>>(mail.Body);
        }

        /// <summary>
        /// Opens a section of My Profile: its page comes once the employee's details have come from
        /// the gateway.
        /// </summary>
        private static void OpenSection(AppHost host, int section)
        {
            Do(host, "menu My Profile", "row " + section);
            // Waits until the shown page is no longer My Profile, which is when the section's page
            // has replaced it.
            Assert.True(host.RunUntil(() => !(host.ShownPage is MyProfile)), "shown: " + host.ShownPage?.GetType().Name);
        }

        [Fact]
        public void AManagerSeesTheReporteesAndOpensAMembersProfile()
        {
            using (var host = SignedIn("manager@example.com", "Manager#1"))
            {
                Do(host, "menu My Team", "click My Reportees");
                Assert.True(host.RunUntil(() => host.ShownPage.Title == "My Reportees"));
                // The reportees are expected in this order.
                Assert.Equal(new[] { "Priya", "Ravi" }, ((MyTeamViewModel)host.ShownPage.BindingContext).MyTeam.Select(e => e.FirstName));

                Do(host, "row 0");

                Shows<MyTeamEmployeePage>(host);
                var person = (PersonViewModel)host.ShownPage.BindingContext;
                // The first reportee is employee 4, and the page shows that employee's manager.
                Assert.Equal((4, "Meera Nair"), (person.BaseEmployee.EmployeeId, person.Manager));
            }
        }

        [Theory]
        [InlineData("manager@example.com", "Manager#1", true)]
        [InlineData("ravi@example.com", "Ravi#1", false)]
        public void OnlyAManagerIsOfferedTheReportees(string email, string password, bool offered)
        {
            using (var host = SignedIn(email, password))
            {
                Do(host, "menu My Team");

                Shows<MyTeam>(host);
                // The reportees button is visible only for the manager.
                Assert.Equal(offered, host.ShownPage.FindByName<Button>("MyReportees").IsVisible);
            }
        }

        [Fact]
        public void TheOrganizationAndProjectSectionsShowTheUsersData()
        {
            using (var host = SignedIn("priya@example.com", "Priya#1"))
            {
                Do(host, "menu My Profile", "row 1");
                Shows<OrganizationPage>(host);
                // The department appears among the visible entries' texts.
                Assert.Contains("Engineering", Visible<Entry>(host).Select(e => e.Text));
                Assert.Equal("Meera Nair", ((PersonViewModel)host.ShownPage.BindingContext).Manager);

                Do(host, "menu My Profile", "row 2");
                Shows<ProjectAssignationPage>(host);
                var projects = (IEnumerable<ProjectAssignationList>)host.ShownPage.FindByName<ListView>("AssignationListView").ItemsSource;
                // The project assignments are expected in this order.
                Assert.Equal(new[] { "Beacon - Mobile App", "Compass - Finance Portal" }, projects.Select(p => p.Project));
            }
        }

        [Theory]
        [InlineData("manager@example.com", "Manager#1", 2)]
        [InlineData("ravi@example.com", "Ravi#1", 3)]
        public void APickedPhotoIsCroppedUploadedAndShown(string email, string password, int employeeId)
        {
            // Writes a blank 40 by 30 PNG to the temp folder and points MEDIA_PICK_PHOTO at it, so
            // the gallery pick returns this file.
            var path = Path.Combine(Path.GetTempPath(), "profile-test-photo.png");
            using (var bitmap = new SKBitmap(40, 30))
            using (var png = bitmap.Encode(SKEncodedImageFormat.Png, 100))
                File.WriteAllBytes(path, png.ToArray());
            Environment.SetEnvironmentVariable("MEDIA_PICK_PHOTO", path);
            using (var host = SignedIn(email, password))
            using (var http = new HttpClient())
            {
                Do(host, "menu My Profile", "click AddButton", "answer Pick From Gallery");
                Shows<ImageCropPage>(host);

                Do(host, "click Crop");

                Shows<MyProfile>(host);
                // The picture shown is the one the gateway serves from the source's URL: the crop.
                var image = host.ShownPage.FindByName<FFImageLoading.Forms.CachedImage>("ProfileImage");
                SKBitmap shown = null;
                // Polls until the image source is a URI whose downloaded bytes decode to a picture
                // 30 wide. Cropping 40 by 30 to a square gives 30 by 30.
                Assert.True(host.RunUntil(() => image.Source is UriImageSource source
                    && (shown = SKBitmap.Decode(http.GetByteArrayAsync(source.Uri).Result))?.Width == 30), "shown: " + image.Source);
                Assert.Equal((30, 30), (shown.Width, shown.Height));
                // The shown URL must be the employee's only stored media URL.
                Assert.Equal(Store.Employee(employeeId).EmployeesMedia.Single().Url, ((UriImageSource)image.Source).Uri.ToString());
            }
        }

        [Fact]
        public void EditedPersonalInformationIsSavedLoggedByTitleMailedAndShownAgain()
        {
            using (var host = SignedIn("priya@example.com", "Priya#1"))
            {
                // Mails sent before this point are skipped when looking for this test's change
                // log.
                var mails = Store.Mails.Count;
                OpenSection(host, 0);
                Do(host, "click " + Edit, "pick MaritalStatusPicker Married", "click " + Save);

                Assert.Equal("Success", Alert(host));
                // Changing only the marital status must log exactly one change, from Single to
                // Married.
                var change = Assert.Single(Mail(host, mails, "EmailUpdates?employeeId=4&view=Profile&isEdited=True"));
                Assert.Equal(("MaritalStatus", "Single", "Married"), (change.PropertyName, change.OldValue, change.NewValue));

                Do(host, "answer Ok");
                // Opening the section again reloads the details, so the picker proves the value
                // was saved.
                OpenSection(host, 0);
                var picker = host.ShownPage.FindByName<Picker>("MaritalStatusPicker");
                Assert.Equal("Married", picker.Items[picker.SelectedIndex]);
            }
        }

        [Theory]
        [InlineData(3, "Address", "EmployeesAddress", "city", "pick TypePicker Present", "enter line1 2 Hill Road", "enter city Mysuru", "pick StatePicker Karnataka", "enter zip 570002")]
        [InlineData(4, "Contact", "EmployeesContact", "locationEntry", "pick TypePicker Alternate", "enter nameEntry Asha Kumar", "pick RelationShipPicker Mother", "enter contactEntry 9845000009", "enter locationEntry Mysuru")]
        [InlineData(5, "Education", "EmployeesEducation", "boardEntry", "pick TypePicker Master's Degree", "enter yopEntry 2016", "enter boardEntry VTU", "enter instituteEntry SJCE", "enter scoreEntry 8", "enter streamEntry Networks")]
        [InlineData(6, "Experience", "EmployeesExperience", "domainEntry", "enter employerEntry Acme", "enter entryDesignationEntry Intern", "enter domainEntry Retail", "pick TypePicker India", "pick FromDatePicker 2014-07-01", "pick ToDatePicker 2016-06-30")]
        [InlineData(7, "Attribute", "EmployeesAttributes", "numberEntry", "pick TypePicker PAN Card", "enter numberEntry ABCRK1234Q")]
        public void ARecordIsAddedEditedAndDeletedWithItsChangesMailed(int section, string view, string property, string edited, params string[] fill)
        {
            using (var host = SignedIn("ravi@example.com", "Ravi#1"))
            {
                // Reads employee 3's records in Store through the property named by the test case.
                // Their count before adding is the baseline for add and delete.
                var rows = (IList)typeof(BaseEmployee).GetProperty(property).GetValue(Store.Employee(3));
                var count = rows.Count;
                var mails = Store.Mails.Count;
                // The attribute section needs its second tab opened first.
                var open = section == 7 ? new[] { "tab 1" } : new string[0];
                OpenSection(host, section);
                Do(host, open);
                // Wraps the field commands between Add and Save, then dismisses the result alert.
                Do(host, fill.Prepend("click AddButton").Append("click " + Save).Append("answer Ok").ToArray());

                Assert.Equal(count + 1, rows.Count);
                var added = Mail(host, mails, "EmailUpdates?employeeId=3&view=" + view + "&isEdited=False");
                // The added record's change log must not carry GUID values or properties ending in
                // "By".
                Assert.DoesNotContain(added, c => Guid.TryParse(c.NewValue, out _) || c.PropertyName.EndsWith("By"));

                // Addresses the last row, which is where the new record is expected.
                var last = " in row " + (Visible<ListView>(host).First().ItemsSource.Cast<object>().Count() - 1);
                // An edit dropped with Cancel must leave no "Unsaved" value in the list's items.
                Do(host, "tap " + Edit + last, "enter " + edited + " Unsaved", "click " + Cancel);
                Assert.DoesNotContain("\"Unsaved\"", JsonConvert.SerializeObject(Visible<ListView>(host).First().ItemsSource));
                Do(host, "tap " + Edit + last, "enter " + edited + " Edited", "click " + Save, "answer Ok");
                // Only the edited field must show up in the edit mail.
                Assert.Equal("Edited", Assert.Single(Mail(host, mails, "view=" + view + "&isEdited=True")).NewValue);

                // Reopening reloads from the gateway, so "Edited" proves the save persisted.
                OpenSection(host, section);
                Do(host, open);
                Assert.Contains("\"Edited\"", JsonConvert.SerializeObject(Visible<ListView>(host).First().ItemsSource));
                Do(host, "tap " + Delete + last, "answer Yes", "answer Ok");

                Assert.Equal(count, rows.Count);
                // The delete mail logs the edited value as old and null as new.
                Assert.Contains(Mail(host, mails, "EmailDelete?employeeId=3&view=" + view), c => c.OldValue == "Edited" && c.NewValue == null);
            }
        }

        [Fact]
        public void APassportAndItsVisaAreAddedShownEditedAndDeleted()
        {
            using (var host = SignedIn("ravi@example.com", "Ravi#1"))
            {
                var mails = Store.Mails.Count;
                OpenSection(host, 7);
                Do(host, "click " + Add, "answer Passport");
                // "#n" addresses the n-th field of the form. The passport is saved before its visa
                // is added.
                Do(host, "enter #0 P7654321", "pick #1 2020-01-01", "pick #2 2030-01-01", "click " + Save, "answer Ok", "click " + Add, "answer Visa");
                Do(host, "pick #0 P7654321", "pick #1 United States", "pick #2 Work Visa", "pick #3 2024-01-01", "pick #4 2026-12-31", "click " + Save, "answer Ok");

                // Row "0" holds the passport, and row "0.0" its first visa.
                Assert.Contains("P7654321", Texts(Row(host, "0")));
                Assert.Contains("Work Visa", Texts(Row(host, "0.0")));

                Do(host, "tap " + Edit + " in row 0.0", "pick #2 Business Visa", "click " + Save, "answer Ok");
                var change = Assert.Single(Mail(host, mails, "EmailUpdates?employeeId=3&view=Visa&isEdited=True"));
                Assert.Equal(("Work Visa", "Business Visa"), (change.OldValue, change.NewValue));

                // With a second visa, the one left after a delete is edited from the fresh data.
                Do(host, "click " + Add, "answer Visa", "pick #0 P7654321", "pick #1 United States", "pick #2 Work Visa", "pick #3 2024-01-01", "pick #4 2026-12-31", "click " + Save, "answer Ok");
                Do(host, "tap " + Delete + " in row 0.0", "answer Yes", "answer Ok", "tap " + Edit + " in row 0.0");
                // The remaining visa's form must open with its three pickers filled from the
                // reloaded data.
                Assert.Equal(3, Visible<Picker>(host).Count(picker => picker.SelectedIndex != -1));
                Do(host, "click " + Save);
                Assert.Equal("Success", Alert(host));
                Do(host, "answer Ok", "tap " + Delete + " in row 0.0", "answer Yes", "answer Ok");
                // Group 0 holds the passport's visas, so it is empty once both are deleted.
                Assert.Empty(((ITemplatedItemsView<Cell>)Visible<ListView>(host).First()).TemplatedItems.GetGroup(0));
                Do(host, "tap " + Delete + " in row 0", "answer Yes", "answer Ok");

                Assert.Empty(Store.Employee(3).EmployeesPassport);
                // Waits for the passport delete mail and fails if it never comes.
                Mail(host, mails, "EmailDelete?employeeId=3&view=Passport");
            }
        }

        /// <summary>
        /// Each case opens a form with a required field left empty, either a cleared first name or
        /// a new record.
        /// </summary>
        [Theory]
        [InlineData(0, "click " + Edit, "enter fNameEntry ")]
        [InlineData(3, "click AddButton")]
        [InlineData(4, "click AddButton")]
        [InlineData(5, "click AddButton")]
        [InlineData(6, "click AddButton")]
        [InlineData(7, "click " + Add, "answer Passport")]
        public void AFormWithoutItsRequiredFieldsIsNotSaved(int section, params string[] open)
        {
            using (var host = SignedIn("ravi@example.com", "Ravi#1"))
            {
                var mails = Store.Mails.Count;
                OpenSection(host, section);
                Do(host, open.Append("click " + Save).ToArray());

                // The first visible entry must show its error border.
                Assert.True(host.RunUntil(() => Visible<CustomEntry>(host)[0].IsBorderErrorVisible));
                // No alert and no new mail prove nothing was saved.
                Assert.Empty(host.Alerts);
                Assert.Equal(mails, Store.Mails.Count);
            }
        }
    }
}
