// Part of the phone-platform stand-in: stands in for the person at the screen. It reads one
// command a line (what a finger or keyboard would do) and acts on the page the host shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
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

        public const string Help = "commands: show | enter <name or placeholder> <text> | pick <name or title> <item or yyyy-MM-dd> | click <name or text> | tap <name, text or number> | tab <title or number> | menu <title> | row [list name] <index> | answer <button or text> | quit";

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
                    Console.WriteLine(string.Join(Environment.NewLine, Texts(page).Select(t => "  " + t)));
                    var taps = Tappable(page);
                    for (var i = 0; i < taps.Count; i++)
                        Console.WriteLine("  tap " + i + ": " + ((taps[i] as Label)?.Text ?? taps[i].GetType().Name));
                    break;
                case "enter":
                    var entry = Find<InputView>(page, key, e => (e as Entry)?.Placeholder ?? (e as Editor)?.Placeholder);
                    entry.Text = value;
                    break;
                case "pick":
                    var choice = Find<View>(page, key, v => (v as Picker)?.Title);
                    if (choice is DatePicker date)
                    {
                        date.Date = DateTime.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    }
                    // A picker has the focus while its list is open, as the platform gives it.
                    var picker = (Picker)choice;
                    picker.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
                    picker.SelectedIndex = picker.Items.IndexOf(value);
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
                    var list = value == "" ? Descendants(page).OfType<ListView>().First(l => l.IsVisible) : Find<ListView>(page, key, l => null);
                    list.NotifyRowTapped(int.Parse(value == "" ? key : value), null);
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

        private static T Find<T>(Page page, string key, Func<T, string> label) where T : Element
        {
            var found = page.FindByName<object>(key) as T
                ?? Descendants(page).OfType<T>().FirstOrDefault(e => Shown(e) && string.Equals(label(e), key, StringComparison.OrdinalIgnoreCase));
            if (found == null)
                throw new ArgumentException("no " + typeof(T).Name + " \"" + key + "\" on " + page.GetType().Name);
            return found;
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
                children = children.Concat(Rows(list));
            foreach (var child in children)
            {
                yield return child;
                foreach (var descendant in Descendants(child))
                    yield return descendant;
            }
        }

        private static IEnumerable<Cell> Rows(ListView list)
        {
            var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            for (var i = 0; i < cells.Count; i++)
            {
                yield return cells[i];
                var group = list.IsGroupingEnabled ? cells.GetGroup(i) : null;
                for (var j = 0; j < (group?.Count ?? 0); j++)
                    yield return group[j];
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
                {
                    var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                    for (var i = 0; i < cells.Count; i++)
                    {
                        yield return "row " + i + ": " + string.Join(" | ", Texts(cells[i]));
                        var group = list.IsGroupingEnabled ? cells.GetGroup(i) : null;
                        for (var j = 0; j < (group?.Count ?? 0); j++)
                            yield return "  row " + i + "." + j + ": " + string.Join(" | ", Texts(group[j]));
                    }
                }
                foreach (var text in Texts(child))
                    yield return text;
            }
        }
    }
}
