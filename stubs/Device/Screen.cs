// Stand-in for the Xamarin.Forms Android renderers' part and the touch screen: pages and modals appear and disappear,
// focus moves, alerts open (and take the queued answer), and the top page is shown, tapped and typed into as text.
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using ActionSheetArguments = Xamarin.Forms.Internals.ActionSheetArguments;
using AlertArguments = Xamarin.Forms.Internals.AlertArguments;
using PromptArguments = Xamarin.Forms.Internals.PromptArguments;

namespace Lordalia.Emulator
{
    sealed class Screen
    {
        readonly MainThread main;
        readonly Queue<string> answers = new Queue<string>();
        readonly ConditionalWeakTable<VisualElement, object> hooked = new ConditionalWeakTable<VisualElement, object>();
        Application app;
        Page lastTop;

        public Screen(MainThread main)
        {
            this.main = main;
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) =>
            {
                Console.WriteLine("ALERT " + args.Title + " | " + args.Message);
                var answer = NextAnswer();
                main.Post(() => args.SetResult(args.Accept != null && answer != "no"));
            });
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, args) =>
            {
                Console.WriteLine("ACTIONS " + args.Title + " | " + string.Join(", ", new[] { args.Destruction }.Concat(args.Buttons).Append(args.Cancel).Where(b => b != null)));
                var answer = NextAnswer();
                main.Post(() => args.SetResult(answer ?? args.Buttons.FirstOrDefault() ?? args.Cancel));
            });
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (page, args) =>
            {
                Console.WriteLine("PROMPT " + args.Title + " | " + args.Message);
                var answer = NextAnswer();
                main.Post(() => args.SetResult(answer ?? args.InitialValue ?? ""));
            });
        }

        public VisualElement Focused { get; private set; }

        // The top popup, else the top modal, else the main page (inside a navigation or tabbed page, its current page).
        public Page Top
        {
            get
            {
                Page page = PopupNavigation.Instance.PopupStack.LastOrDefault() ?? Current;
                while (page is IPageContainer<Page> container && container.CurrentPage != null)
                    page = container.CurrentPage;
                return page;
            }
        }

        Page Current => app?.MainPage?.Navigation.ModalStack.LastOrDefault() ?? app?.MainPage;

        public void Answer(string answer)
        {
            lock (answers)
                answers.Enqueue(answer);
        }

        string NextAnswer()
        {
            lock (answers)
                return answers.Count > 0 ? answers.Dequeue() : null;
        }

        // What the platform does with the loaded application: show its main page, then follow its modals.
        public void Attach(Application application)
        {
            app = application;
            app.PropertyChanging += (s, e) => { if (e.PropertyName == nameof(Application.MainPage)) Current?.SendDisappearing(); };
            app.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(Application.MainPage)) Appear(Current); };
            app.ModalPushing += (s, e) => Current?.SendDisappearing();
            app.ModalPushed += (s, e) => Appear(e.Modal);
            app.ModalPopped += (s, e) =>
            {
                e.Modal.SendDisappearing();
                Appear(Current);
            };
            Appear(Current);
        }

        public void Detach()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            MessagingCenter.Unsubscribe<Page, PromptArguments>(this, Page.PromptSignalName);
        }

        void Appear(Page page)
        {
            if (page == null)
                return;
            foreach (var p in page.Descendants().OfType<Page>().Prepend(page))
                p.IsPlatformEnabled = true;
            Refresh();
            page.SendAppearing();
        }

        // When another page comes on top, focus leaves the one below and the new one's views take focus requests.
        public void Refresh()
        {
            var top = Top;
            if (top == null || top == lastTop)
                return;
            lastTop = top;
            if (Focused != null && !top.Descendants().Contains(Focused))
                SetFocused(Focused, false);
            Hook(top);
            foreach (var element in top.Descendants().OfType<VisualElement>())
                Hook(element);
        }

        void Hook(VisualElement element)
        {
            if (hooked.TryGetValue(element, out _))
                return;
            hooked.Add(element, null);
            element.FocusChangeRequested += OnFocusChangeRequested;
            if (element is Page page)
                page.DescendantAdded += (s, e) => { if (e.Element is VisualElement v) Hook(v); };
        }

        void OnFocusChangeRequested(object sender, VisualElement.FocusRequestArgs args)
        {
            var element = (VisualElement)sender;
            if (args.Focus && !element.IsEnabled)
                return;
            if (args.Focus && Focused != null && Focused != element)
                SetFocused(Focused, false);
            SetFocused(element, args.Focus);
            args.Result = true;
        }

        void SetFocused(VisualElement element, bool focused)
        {
            ((IElementController)element).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, focused);
            Focused = focused ? element : Focused == element ? null : Focused;
        }

        // The top page and, under each list, its rows as the list made them, each with the controls in it.
        public string Show()
        {
            var top = Top;
            if (top == null)
                return "(nothing on screen)";
            var text = new StringBuilder(top.GetType().Name + (string.IsNullOrEmpty(top.Title) ? "" : " \"" + top.Title + "\""));
            Print(text, top, top, "  ");
            return text.ToString();
        }

        void Print(StringBuilder text, Element scope, Page page, string indent)
        {
            foreach (var (name, element) in Named(scope, page))
            {
                text.Append("\n" + indent + name + ": " + element.GetType().Name + Describe(element));
                var items = Items(element);
                for (int i = 0; i < items.Count; i++)
                {
                    var row = Row(element, i);
                    text.Append("\n" + indent + "  [" + i + "] " + (row == null ? items[i]?.ToString() : RowText(row)));
                    if (row != null)
                        Print(text, row, null, indent + "    ");
                }
            }
        }

        public void Tap(string name, int? index)
        {
            var element = Find(name);
            if (element == null)
                return;
            if (index != null)
            {
                TapItem(name, element, index.Value);
                return;
            }
            switch (element)
            {
                case Button button: button.SendClicked(); return;
                case ImageButton button: button.SendClicked(); return;
                case VisualElement input when TakesText(input): input.Focus(); return;
                case Switch toggle: toggle.IsToggled = !toggle.IsToggled; return;
                case CheckBox box: box.IsChecked = !box.IsChecked; return;
            }
            // A tap reaches the nearest view, from the element outwards, that listens for taps.
            for (Element e = element; e != null && !(e is Page); e = e.Parent)
            {
                var tap = (e as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                if (tap != null)
                {
                    tap.SendTapped((View)e);
                    return;
                }
            }
            Console.WriteLine(name + " does not take a tap");
        }

        void TapItem(string name, Element element, int index)
        {
            var items = Items(element);
            if (index < 0 || index >= items.Count)
            {
                Console.WriteLine(name + " has no item " + index);
                return;
            }
            if (element is ListView list)
            {
                list.NotifyRowTapped(index, (Cell)Row(list, index));
                return;
            }
            if (element is Picker picker)
            {
                picker.SelectedIndex = index;
                return;
            }
            // Other item lists: as their platform part would, tell the list which item was tapped, or select it.
            var type = element.GetType();
            var notify = type.GetMethod("NotifyItemTapped", new[] { typeof(object) });
            if (notify != null)
                notify.Invoke(element, new[] { items[index] });
            else if (type.GetProperty("SelectedItem") != null)
                type.GetProperty("SelectedItem").SetValue(element, items[index]);
            else
                type.GetProperty("SelectedIndex")?.SetValue(element, index);
        }

        // Entries: Xamarin.Forms input views, and other controls that end their input with SendCompleted.
        static bool TakesText(Element element) => element is InputView || element.GetType().GetMethod("SendCompleted", System.Type.EmptyTypes) != null;

        public void Type(string name, string text)
        {
            var input = Find(name) as VisualElement;
            if (input == null || !TakesText(input))
            {
                Console.WriteLine(name + " takes no text");
                return;
            }
            input.Focus();
            input.GetType().GetProperty("Text").SetValue(input, text);
        }

        // The Enter key in a focused field ends its input.
        public void Enter()
        {
            if (Focused is SearchBar search)
                search.OnSearchButtonPressed();
            else
                Focused?.GetType().GetMethod("SendCompleted", System.Type.EmptyTypes)?.Invoke(Focused, null);
        }

        public void TypeKey(string text)
        {
            if (Focused != null && TakesText(Focused))
                Focused.GetType().GetProperty("Text").SetValue(Focused, Focused.GetType().GetProperty("Text").GetValue(Focused) + text);
        }

        // A camera scanner on screen takes the code; otherwise the barcode reader types it into the focused field and presses Enter.
        public void Scan(string code)
        {
            var top = Top;
            var scanner = top.Descendants().Prepend(top).FirstOrDefault(e => e.GetType().GetMethod("RaiseScanResult") != null);
            if (scanner != null)
            {
                scanner.GetType().GetMethod("RaiseScanResult").Invoke(scanner, new object[] { new ZXing.Result(code, null, null, ZXing.BarcodeFormat.CODE_128) });
                return;
            }
            if (Focused == null || !TakesText(Focused))
            {
                Console.WriteLine("no field has focus");
                return;
            }
            TypeKey(code);
            Enter();
        }

        // NAME, or LIST[ROW]/NAME for a control in a list's row (rows nest: LIST[ROW]/LIST[ROW]/NAME).
        Element Find(string path)
        {
            Element scope = Top;
            var page = Top;
            var name = path;
            for (Match row; (row = Regex.Match(name, @"^(.+?)\[(\d+)\]/(.+)$")).Success; name = row.Groups[3].Value, page = null)
            {
                var list = Named(scope, page).FirstOrDefault(n => n.name == row.Groups[1].Value).element;
                var index = int.Parse(row.Groups[2].Value);
                if (list == null || index >= Items(list).Count || (scope = Row(list, index)) == null)
                {
                    Console.WriteLine(path + " is not on screen");
                    return null;
                }
            }
            var element = Named(scope, page).FirstOrDefault(n => n.name == name).element;
            if (element == null)
                Console.WriteLine(path + " is not on screen");
            else if (element is VisualElement visual && !visual.IsEnabled)
            {
                Console.WriteLine(path + " is disabled");
                return null;
            }
            return element;
        }

        // What is on screen in a page, or in a list's row, in its order, each with the name it is known by: on a page, its
        // x:Name fields and a popup's unnamed labels and a page's bound ones (its messages and values) as "text"; in a
        // row, only the controls, its labels being the row's text. Elements named in XAML (StyleId) keep their names,
        // a button with no name is known by its text, and an entry by its placeholder, as a person sees them (spaces
        // become '_'), as is a label that takes a tap; any other control or list is known by its position among those: #0, #1, ...
        static IEnumerable<(string name, Element element)> Named(Element scope, Page page)
        {
            var names = new Dictionary<Element, string>();
            for (var type = page?.GetType(); type != null && type != typeof(Page); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (field.GetCustomAttribute<GeneratedCodeAttribute>() != null && field.GetValue(page) is Element named && !names.ContainsKey(named))
                        names[named] = field.Name;
            int position = 0;
            foreach (var e in Visible(scope))
            {
                if (names.TryGetValue(e, out var name) || (name = e.StyleId) != null && (page != null || IsControl(e)))
                    yield return (name, e);
                else if ((e is Button || e is Label && IsControl(e)) && e.GetType().GetProperty("Text").GetValue(e) is string text && text.Any(char.IsLetterOrDigit))
                    yield return (text.Trim().Replace(' ', '_'), e);
                else if (e is InputView input && !string.IsNullOrEmpty(input.Placeholder))
                    yield return (input.Placeholder.Trim().Replace(' ', '_'), e);
                else if (IsControl(e))
                    yield return ("#" + position++, e);
                else if (page != null && e is Label l && !string.IsNullOrEmpty(l.Text) && (page is PopupPage || Bound(l)))
                    yield return ("text", e);
            }
        }

        // What a finger can use: entries, buttons, switches, check boxes, lists and pickers, and views that take a tap.
        static bool IsControl(Element e) => TakesText(e) || e is Button || e is ImageButton || e is Switch || e is CheckBox || IsList(e)
            || e is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

        static bool IsList(Element e) => e is Picker || e is Layout && BindableLayout.GetItemsSource(e) != null || e.GetType().GetProperty("ItemsSource") != null;

        static readonly MethodInfo context = typeof(BindableObject).GetMethod("GetContext", BindingFlags.Instance | BindingFlags.NonPublic);

        static bool Bound(Label label)
        {
            var c = context.Invoke(label, new object[] { Label.TextProperty });
            return c?.GetType().GetField("Binding", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.GetValue(c) != null;
        }

        static IEnumerable<Element> Visible(Element parent)
        {
            foreach (var child in ((IElementController)parent).LogicalChildren)
            {
                if (child is VisualElement visual && !visual.IsVisible)
                    continue;
                yield return child;
                if (Items(child).Count == 0)
                    foreach (var e in Visible(child))
                        yield return e;
            }
        }

        static string Describe(Element element)
        {
            var text = element is Label label ? label.FormattedText?.ToString() ?? label.Text
                : element is Switch toggle ? (toggle.IsToggled ? "on" : "off")
                : element is CheckBox box ? (box.IsChecked ? "checked" : "unchecked")
                : element is Picker picker ? (picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "")
                : element is ActivityIndicator busy ? (busy.IsRunning ? "running" : "")
                : element.GetType().GetProperty("Text")?.GetValue(element) as string;
            var flags = (element is VisualElement visual && !visual.IsEnabled ? " (disabled)" : "") + (element is VisualElement v && v.IsFocused ? " (focused)" : "");
            return (text == null ? "" : " \"" + text + "\"") + flags;
        }

        static IList Items(Element element)
        {
            if (element is Picker picker)
                return picker.Items.ToList();
            if (element is Layout && BindableLayout.GetItemsSource(element) != null)
                return ((Layout)element).Children.ToList();
            var source = element.GetType().GetProperty("ItemsSource")?.GetValue(element) as IEnumerable;
            return source?.Cast<object>().ToList() ?? new List<object>();
        }

        readonly ConditionalWeakTable<Element, Dictionary<int, Element>> rows = new ConditionalWeakTable<Element, Dictionary<int, Element>>();

        // Row index of a list as its platform part made it, kept while its item stays: a ListView's cell, a bindable
        // layout's child, and for other lists (their renderers' part) a cell or view made from the item's template.
        Element Row(Element list, int index)
        {
            var item = Items(list)[index];
            Element row = item as Element;
            if (list is ListView listView)
                row = listView.TemplatedItems[index];
            else if (row == null && rows.GetOrCreateValue(list).TryGetValue(index, out var made) && Equals(made.BindingContext, item))
                row = made;
            else if (row == null)
            {
                var template = (list.GetType().GetProperty("ItemTemplate")?.GetValue(list) ?? list.GetType().GetProperty("ItemTemplateSelector")?.GetValue(list)) as DataTemplate;
                if (template is DataTemplateSelector selector)
                    template = selector.SelectTemplate(item, list);
                if (!(template?.CreateContent() is Element content))
                    return null;
                content.BindingContext = item;
                content.Parent = list;
                rows.GetOrCreateValue(list)[index] = row = content;
            }
            foreach (var element in row.Descendants().Prepend(row).OfType<VisualElement>())
                Hook(element);
            return row;
        }

        // A row shows the texts of its cell or view.
        static string RowText(Element row)
        {
            if (row is TextCell cell)
                return cell.Text + (string.IsNullOrEmpty(cell.Detail) ? "" : " | " + cell.Detail);
            var view = (row as ViewCell)?.View ?? row as View;
            if (view == null)
                return row.BindingContext?.ToString();
            var texts = Visible(view).Prepend(view).Where(e => e is Label || e is Button || e is InputView)
                .Select(e => (e as Label)?.FormattedText?.ToString() ?? e.GetType().GetProperty("Text").GetValue(e) as string)
                .Where(t => !string.IsNullOrEmpty(t));
            return string.Join(" | ", texts);
        }
    }
}
