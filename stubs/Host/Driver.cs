// Part of the phone-platform stand-in: stands in for the person at the screen. It reads one
// command a line (what a finger or keyboard would do) and acts on the page the host shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace ZalbeVex.Host
{
    public class Driver
    {
        private readonly AppHost _host;

        public Driver(AppHost host)
        {
            _host = host;
        }

        /// <summary>
        /// After a command, the app counts as settled once nothing has run for this long.
        /// </summary>
        public int QuietMs { get; set; } = 600;

        public const string Help = "commands: show | enter <name, placeholder or #n> <text> | pick <name, title or #n> <item or yyyy-MM-dd> | click <name or text> [in row <n>] | tap <name, text or number> [in row <n>] | tab <title or number> | menu <title> | row [list name] <index> | scroll [list name] | back | answer <button or text> | quit";

        private static readonly Type[] Kinds = { typeof(Entry), typeof(Editor), typeof(Picker), typeof(DatePicker) };

        /// <summary>
        /// Runs one command, then lets the app settle. False for quit.
        /// </summary>
        public bool Run(string line)
        {
            var parts = line.Trim().Split(new[] { ' ' }, 3);
            var command = parts[0].ToLowerInvariant();
            var key = parts.Length > 1 ? parts[1] : "";
            var value = parts.Length > 2 ? parts[2] : "";
            var rest = (key + " " + value).Trim();
            var page = _host.ShownPage;
            switch (command)
            {
                case "":
                    break;
                case "quit":
                    return false;
                case "show":
                    var lines = Texts(page)
                        .Concat(Tappable(page).Select((v, i) => "tap " + i + ": " + ((v as Label)?.Text ?? v.GetType().Name)))
                        .Concat(Inputs(page).Select((v, i) => "input " + i + ": " + Input(v)))
                        .Concat(Descendants(page).Where(Shown).Select(e => (e as Image)?.Source ?? (e as CachedImage)?.Source).Where(s => s != null).Select(s => "image: " + s));
                    Console.WriteLine(string.Join(Environment.NewLine, lines.Select(t => "  " + t)));
                    break;
                case "enter":
                    var entry = Find<InputView>(page, key, e => (e as Entry)?.Placeholder ?? (e as Editor)?.Placeholder);
                    entry.Text = value;
                    break;
                case "pick":
                    // A title of several words: the longest leading words that are a shown picker's title, then the item.
                    var words = rest.Split(' ');
                    var title = Enumerable.Range(1, words.Length - 1).LastOrDefault(n => Inputs(page).OfType<Picker>().Any(p => string.Equals(p.Title, string.Join(" ", words.Take(n)), StringComparison.OrdinalIgnoreCase)));
                    if (title > 0)
                        (key, value) = (string.Join(" ", words.Take(title)), string.Join(" ", words.Skip(title)));
                    var choice = Find<View>(page, key, v => (v as Picker)?.Title);
                    if (choice is DatePicker date)
                    {
                        date.Date = DateTime.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    }
                    // A picker has the focus while its list is open, as the platform gives it.
                    var picker = (Picker)choice;
                    var item = picker.Items.IndexOf(value);
                    if (item < 0)
                        throw new ArgumentException("no item \"" + value + "\" in " + key);
                    picker.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
                    picker.SelectedIndex = item;
                    picker.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
                    break;
                case "click":
                    Find<Button>(page, rest, b => b.Text).SendClicked();
                    break;
                case "tap":
                    var tapped = int.TryParse(rest, out var number) ? Tappable(page)[number]
                        : Ancestors(Find<View>(page, rest, v => (v as Label)?.Text)).OfType<View>().First(v => v.GestureRecognizers.OfType<TapGestureRecognizer>().Any());
                    tapped.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(tapped);
                    break;
                case "tab":
                    var tabbed = Ancestors(page).OfType<TabbedPage>().FirstOrDefault() ?? throw new ArgumentException("no tabs on " + page.GetType().Name);
                    tabbed.CurrentPage = tabbed.Children.First(c => c.Title == rest || tabbed.Children.IndexOf(c).ToString() == rest);
                    break;
                case "menu":
                    var main = _host.App.MainPage as MasterDetailPage ?? throw new ArgumentException("no menu on " + page.GetType().Name);
                    var menu = Descendants(main.Master).OfType<ListView>().First();
                    var items = menu.ItemsSource.Cast<object>().ToList();
                    var index = items.FindIndex(i => (string)i.GetType().GetProperty("Title").GetValue(i) == rest);
                    if (index < 0)
                        throw new ArgumentException("no menu item \"" + rest + "\"");
                    menu.NotifyRowTapped(index, null);
                    break;
                case "row":
                    List(page, value == "" ? "" : key).NotifyRowTapped(int.Parse(value == "" ? key : value), null);
                    break;
                case "scroll":
                    // Its last row appears, as scrolling to the end does.
                    var list = List(page, rest);
                    ((IListViewController)list).SendCellAppearing(Rows(list).LastOrDefault().Cell ?? throw new ArgumentException("no rows in the list"));
                    break;
                case "back":
                    // The platform's back button, sent to the page on top (a modal one first).
                    (_host.App.MainPage.Navigation.ModalStack.LastOrDefault() ?? _host.App.MainPage).SendBackButtonPressed();
                    break;
                case "answer":
                    Answer(rest);
                    break;
                default:
                    Console.WriteLine(Help);
                    break;
            }
            _host.RunUntilIdle(QuietMs);
            return true;
        }

        private void Answer(string text)
        {
            // The person waits for the alert or choice to open, as the app may still be working.
            if (!_host.RunUntil(() => _host.Alerts.Count + _host.ActionSheets.Count + _host.Prompts.Count > 0))
                throw new ArgumentException("no alert or choice to answer");
            if (_host.Alerts.Count > 0)
            {
                var alert = _host.Alerts[0];
                _host.Alerts.RemoveAt(0);
                alert.SetResult(text == alert.Accept);
            }
            else if (_host.ActionSheets.Count > 0)
            {
                var sheet = _host.ActionSheets[0];
                _host.ActionSheets.RemoveAt(0);
                sheet.SetResult(text);
            }
            else if (_host.Prompts.Count > 0)
            {
                var prompt = _host.Prompts[0];
                _host.Prompts.RemoveAt(0);
                prompt.SetResult(text);
            }
        }

        /// <summary>
        /// The shown element of that name, that label, "#n" (the input numbered n) or "&lt;either&gt; in
        /// row &lt;n&gt;" (in that row of a shown list, rows numbered as show prints them).
        /// </summary>
        private static T Find<T>(Page page, string key, Func<T, string> label) where T : Element
        {
            var row = Regex.Match(key, @"^(.+) in row (\d+(?:\.\d+)?)$");
            var name = row.Success ? row.Groups[1].Value : key;
            var within = !row.Success ? new Element[] { page }
                : Descendants(page).OfType<ListView>().Where(Shown).SelectMany(Rows).Where(r => r.Number == row.Groups[2].Value).Select(r => (Element)r.Cell);
            var found = (name.StartsWith("#") && int.TryParse(name.Substring(1), out var n) ? Inputs(page).ElementAtOrDefault(n) : row.Success ? null : page.FindByName<object>(name)) as T
                ?? within.SelectMany(Descendants).OfType<T>().FirstOrDefault(e => Shown(e) && (e.StyleId == name || string.Equals(label(e), name, StringComparison.OrdinalIgnoreCase)));
            if (found == null)
                throw new ArgumentException("no " + typeof(T).Name + " \"" + key + "\" on " + page.GetType().Name);
            return found;
        }

        private static ListView List(Page page, string name)
        {
            return name == "" ? Descendants(page).OfType<ListView>().First(Shown) : Find<ListView>(page, name, l => null);
        }

        /// <summary>
        /// What a person can type into or pick, as show numbers them.
        /// </summary>
        private static List<View> Inputs(Page page)
        {
            return Descendants(page).OfType<View>().Where(v => Shown(v) && Kinds.Any(k => k.IsInstanceOfType(v))).ToList();
        }

        /// <summary>
        /// An input's kind, name (or placeholder or title) and what it holds: its text, the chosen
        /// item or the date.
        /// </summary>
        private static string Input(View input)
        {
            var name = input.StyleId ?? (input as Entry)?.Placeholder ?? (input as Editor)?.Placeholder ?? (input as Picker)?.Title;
            return (Kinds.First(k => k.IsInstanceOfType(input)).Name + " " + name).Trim() + ": " + (input is Picker picker ? (picker.SelectedIndex < 0 ? "" : picker.Items[picker.SelectedIndex])
                : input is DatePicker date ? date.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
                : input is Entry entry && entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : ((InputView)input).Text);
        }

        private static List<View> Tappable(Page page)
        {
            return Descendants(page).OfType<View>().Where(v => Shown(v) && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any()).ToList();
        }

        /// <summary>
        /// Whether a person can see it: it and everything it sits in are visible.
        /// </summary>
        public static bool Shown(Element element)
        {
            return Ancestors(element).OfType<VisualElement>().All(v => v.IsVisible);
        }

        private static IEnumerable<Element> Ancestors(Element element)
        {
            for (; element != null; element = element.Parent)
                yield return element;
        }

        /// <summary>
        /// The elements under this one, the rows of its lists included.
        /// </summary>
        public static IEnumerable<Element> Descendants(Element element)
        {
            var children = ((IElementController)element).LogicalChildren.AsEnumerable();
            if (element is ListView list)
                children = children.Concat(Rows(list).Select(r => r.Cell));
            foreach (var child in children)
            {
                yield return child;
                foreach (var descendant in Descendants(child))
                    yield return descendant;
            }
        }

        /// <summary>
        /// A list's rows, numbered "i" (and "i.j" for the items of group i).
        /// </summary>
        private static IEnumerable<(string Number, Cell Cell)> Rows(ListView list)
        {
            var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            for (var i = 0; i < cells.Count; i++)
            {
                yield return (i.ToString(), cells[i]);
                var group = list.IsGroupingEnabled ? cells.GetGroup(i) : null;
                for (var j = 0; j < (group?.Count ?? 0); j++)
                    yield return (i + "." + j, group[j]);
            }
        }

        /// <summary>
        /// The texts a person would read on the page: visible labels, buttons and entries, and
        /// the rows of its lists.
        /// </summary>
        private static IEnumerable<string> Texts(Element element)
        {
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                if (child is VisualElement visual && !visual.IsVisible)
                    continue;
                if (child is Label label && !string.IsNullOrWhiteSpace(label.Text))
                    yield return label.Text.Trim();
                else if (child is Button button && !string.IsNullOrWhiteSpace(button.Text))
                    yield return "[" + button.Text + "]";
                else if (child is Entry entry)
                    yield return "<" + (entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text ?? entry.Placeholder) + ">";
                if (child is ListView list)
                    foreach (var (number, cell) in Rows(list))
                        yield return (number.Contains(".") ? "  row " : "row ") + number + ": " + string.Join(" | ", Texts(cell));
                foreach (var text in Texts(child))
                    yield return text;
            }
        }
    }
}
