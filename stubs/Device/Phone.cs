// Stands in for the phone (Xamarin.Forms' platform renderers and the device): not a real
// platform. The driver the device program and the tests share: it starts the app on its own
// main loop, shows the page the app navigates to and works it as a member's fingers would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PellaVik.Device
{
    /// <summary>
    /// The phone. Each verb runs on the main loop, waits until the app is idle (its awaits done,
    /// at most <see cref="IdleLimit"/>), and returns what was reported since the last verb
    /// (alerts with their answers, exceptions) followed by the screen as text.
    /// List items, picker items and <c>select</c>/<c>pick</c> indexes count from 1, as printed.
    /// </summary>
    public sealed class Phone : IDisposable
    {
        readonly MainLoop loop;
        readonly Screen screen;
        readonly List<string> log = new List<string>();
        Application app;
        Page shownPage;
        bool? nextAnswer;

        public TimeSpan IdleLimit { get; set; } = TimeSpan.FromSeconds(15);

        public Phone()
        {
            loop = new MainLoop(Report);
            screen = new Screen(Report);
        }

        /// <summary>The page on the screen now.</summary>
        public Page Page => loop.Invoke(() => shownPage);

        /// <summary>The running app.</summary>
        public Application App => app;

        /// <summary>
        /// Starts the app as a newly installed one: stored preferences and secure storage cleared (unless
        /// <paramref name="keepStorage"/>), the server at <paramref name="apiUrl"/> when given.
        /// </summary>
        public string Start(string apiUrl = null, bool keepStorage = false)
        {
            loop.Invoke(() =>
            {
                Xamarin.Forms.Device.PlatformServices = new PlatformServices(loop, Report);
                Xamarin.Forms.Device.Info = new PhoneInfo();
                Xamarin.Forms.Device.SetIdiom(TargetIdiom.Phone);
                DependencyService.Register<ISystemResourcesProvider, SystemResources>();
                if (!keepStorage)
                {
                    Xamarin.Essentials.Preferences.Clear();
                    Xamarin.Essentials.SecureStorage.RemoveAll();
                }
                if (apiUrl != null)
                    PellaVik.Service.CommonUtility.BaseUrl = apiUrl;
                MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, OnAlert);
                MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, OnActionSheet);
                app = new PellaVik.App();
                app.SendStart();
                loop.AfterWork = UpdateShownPage;
                UpdateShownPage();
            });
            return Do(() => null);
        }

        public string Show() => Do(() => null);

        /// <summary>Taps the element named or showing <paramref name="target"/>; inside list item
        /// <paramref name="item"/> when given (a list's own name with an item taps that item).</summary>
        public string Tap(string target, int? item = null) => Do(() =>
        {
            var shown = Read();
            IEnumerable<Shown> scope = shown;
            if (item != null)
            {
                var list = shown.FirstOrDefault(s => s.Name == target && IsList(s.Element));
                if (list != null)
                {
                    var row = shown.FirstOrDefault(s => s.IsItem && s.List == list.Element && s.Item == item);
                    return row == null ? $"{target} has no item {item}" : TapElement(row.Element, target);
                }
                scope = shown.Where(s => s.List != null && s.Item == item);
            }
            var matches = Match(scope, target);
            if (matches.Count == 0)
                return Nothing(target, item);
            string reason = null;
            foreach (var m in matches)
            {
                reason = TapElement(m.Element, target);
                if (reason == null)
                    return null;
            }
            return reason;
        });

        /// <summary>Types <paramref name="text"/> into the entry or editor named (or showing the placeholder) <paramref name="target"/>.</summary>
        public string Type(string target, string text) => Do(() =>
        {
            var input = Match(Read(), target, s => s.Element is InputView).Select(s => s.Element).FirstOrDefault();
            if (input == null)
                return Nothing(target, null);
            if (!Enabled(input) || ((InputView)input).IsReadOnly)
                return $"{target} does not take text";
            switch (input)
            {
                // The whole text is set in one step, so TextChanged fires once and Completed never
                // does, unlike a keyboard that changes the text key by key and sends Completed on
                // Return.
                case Entry e: e.Text = text; break;
                case Editor e: e.Text = text; break;
                case SearchBar e: e.Text = text; break;
            }
            return null;
        });

        /// <summary>Picks item <paramref name="index"/> (from 1) of the picker named <paramref name="target"/>.</summary>
        public string Pick(string target, int index) => Do(() =>
        {
            var picker = (Picker)Match(Read(), target, s => s.Element is Picker).Select(s => s.Element).FirstOrDefault();
            if (picker == null)
                return Nothing(target, null);
            if (!Enabled(picker))
                return $"{target} is disabled";
            if (index < 1 || index > picker.Items.Count)
                return $"{target} has no item {index}";
            picker.SelectedIndex = index - 1;
            return null;
        });

        /// <summary>Sets the date of the date picker named <paramref name="target"/>.</summary>
        public string Date(string target, DateTime date) => Do(() =>
        {
            var picker = (DatePicker)Match(Read(), target, s => s.Element is DatePicker).Select(s => s.Element).FirstOrDefault();
            if (picker == null)
                return Nothing(target, null);
            if (!Enabled(picker))
                return $"{target} is disabled";
            picker.Date = date.Date;
            return null;
        });

        /// <summary>Selects item <paramref name="index"/> (from 1) of the list named <paramref name="target"/>.</summary>
        public string Select(string target, int index) => Do(() =>
        {
            var list = Read().FirstOrDefault(s => s.Name == target && IsList(s.Element))?.Element;
            if (list == null)
                return Nothing(target, null);
            var items = Screen.ItemsOf(list);
            if (index < 1 || index > items.Count)
                return $"{target} has no item {index}";
            return SelectItem(list, index - 1, items[index - 1]);
        });

        /// <summary>Switches to the Shell tab titled <paramref name="title"/>.</summary>
        public string Tab(string title) => Do(() =>
        {
            var shell = app.MainPage as Shell;
            var item = shell?.CurrentItem;
            if (item == null || Tabs() == null)
                return "no tabs on the screen";
            var section = ((IShellItemController)item).GetItems().FirstOrDefault(s => s.Title == title);
            if (section != null)
            {
                if (section != item.CurrentItem)
                    ((IShellItemController)item).ProposeSection(section, true);
                return null;
            }
            var content = ((IShellSectionController)item.CurrentItem).GetItems().FirstOrDefault(c => c.Title == title);
            if (content == null)
                return $"no tab {title} on the screen";
            item.CurrentItem.CurrentItem = content;
            return null;
        });

        /// <summary>Opens the Shell's flyout and taps the entry (menu item or page) showing <paramref name="text"/>.</summary>
        public string Menu(string text) => Do(() =>
        {
            if (!FlyoutOpen(out var shell))
                return "no flyout menu on this page";
            var entry = FlyoutEntries(shell).FirstOrDefault(e => FlyoutText(e) == text);
            if (entry == null)
                return $"nothing named {text} in the flyout menu";
            ((IShellController)shell).OnFlyoutItemSelected(entry);
            return null;
        });

        /// <summary>The Shell's flyout as it opens: its header, then its entries.</summary>
        public string Flyout() => Do(() =>
        {
            if (!FlyoutOpen(out var shell))
                return "no flyout menu on this page";
            var sb = new StringBuilder("--- flyout ---\n");
            var header = ((IShellController)shell).FlyoutHeader;
            foreach (var s in screen.ReadView(header))
                if (s.Line != null)
                    sb.Append(' ', 2 * s.Depth).Append(s.Line).Append('\n');
            foreach (var e in FlyoutEntries(shell))
                sb.Append(e is MenuItem || e.GetType().Name == "MenuShellItem" ? "MenuItem: " : "FlyoutItem: ").Append(FlyoutText(e)).Append('\n');
            return sb.ToString().TrimEnd('\n');
        });

        /// <summary>The back button: closes the top modal page, else goes back one page.</summary>
        public string Back() => Do(() =>
        {
            // Pops directly without calling SendBackButtonPressed, so a page's OnBackButtonPressed
            // override never gets to cancel it, unlike Android's back button; at the root this
            // only reports, where Android's back button would leave the app.
            var main = app.MainPage;
            if (main.Navigation.ModalStack.Count > 0)
                main.Navigation.PopModalAsync();
            else if (main is Shell shell && shell.CurrentItem?.CurrentItem?.Stack.Count(p => p != null) > 0)
                shell.CurrentItem.CurrentItem.Navigation.PopAsync();
            else if (!(main is Shell) && shownPage != null && shownPage.Navigation.NavigationStack.Count > 1)
                shownPage.Navigation.PopAsync();
            else
                return "nothing to go back to";
            return null;
        });

        /// <summary>The answer for the next alert that asks (yes when never said).</summary>
        public string Answer(bool yes) => Do(() =>
        {
            nextAnswer = yes;
            return "the next alert will be answered " + (yes ? "yes" : "no");
        });

        public void Dispose()
        {
            try
            {
                loop.Invoke(() =>
                {
                    loop.AfterWork = null;
                    MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
                    MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
                });
            }
            finally
            {
                loop.Dispose();
            }
        }

        // ---- the loop's side ----

        void Report(string line)
        {
            lock (log)
                log.Add(line);
        }

        string Do(Func<string> act)
        {
            string message = loop.Invoke(() =>
            {
                try { return act(); }
                catch (Exception e) { Report("EXCEPTION: " + MainLoop.Describe(e)); return null; }
            });
            if (!loop.WaitIdle(IdleLimit))
                Report($"(the app was still busy after {IdleLimit.TotalSeconds:0} s)");
            return loop.Invoke(() =>
            {
                string text;
                try
                {
                    UpdateShownPage();
                    text = Screen.Print(shownPage, Read(), Tabs());
                }
                catch (Exception e)
                {
                    text = "EXCEPTION: the screen could not be shown: " + MainLoop.Describe(e) + "\n";
                }
                var sb = new StringBuilder();
                if (message != null)
                    sb.Append(message).Append('\n');
                lock (log)
                {
                    foreach (var line in log)
                        sb.Append(line).Append('\n');
                    log.Clear();
                }
                return sb.Append(text).ToString();
            });
        }

        List<Shown> Read() => screen.Read(shownPage);

        /// <summary>As a renderer does: the page on top gets Appearing, the one it covers Disappearing.</summary>
        void UpdateShownPage()
        {
            // Gives up after ten page changes in one call, so pages that navigate again in their
            // own Appearing cannot keep it looping; no such cap exists on a real platform.
            for (int i = 0; i < 10; i++)
            {
                var top = TopPage(app?.MainPage);
                if (top == shownPage)
                    return;
                var old = shownPage;
                shownPage = top;
                try
                {
                    old?.SendDisappearing();
                    if (top != null)
                    {
                        // No renderer attaches to pages here, so each page walked is marked
                        // platform-enabled by hand, as a renderer does when it takes the page.
                        top.IsPlatformEnabled = true;
                        top.SendAppearing();
                    }
                }
                catch (Exception e)
                {
                    Report("EXCEPTION: " + MainLoop.Describe(e));
                }
            }
        }

        static Page TopPage(Page main)
        {
            if (main == null)
                return null;
            main.IsPlatformEnabled = true;
            var modal = main.Navigation.ModalStack;
            return Resolve(modal.Count > 0 ? modal[modal.Count - 1] : main);
        }

        static Page Resolve(Page page)
        {
            if (page == null)
                return null;
            page.IsPlatformEnabled = true;
            switch (page)
            {
                case Shell shell:
                    var section = shell.CurrentItem?.CurrentItem;
                    var content = section?.CurrentItem;
                    if (content == null)
                        return null;
                    var root = ((IShellContentController)content).GetOrCreateContent();
                    root.IsPlatformEnabled = true;
                    var pushed = section.Stack.Where(p => p != null).ToList();
                    foreach (var p in pushed)
                        p.IsPlatformEnabled = true;
                    return pushed.Count > 0 ? Resolve(pushed[pushed.Count - 1]) : root;
                case NavigationPage nav:
                    return Resolve(nav.CurrentPage);
                case FlyoutPage flyout:
                    return Resolve(flyout.Detail);
                case MultiPage<Page> multi:
                    return Resolve(multi.CurrentPage);
                default:
                    return page;
            }
        }

        void OnAlert(Page sender, AlertArguments args)
        {
            bool answer = false;
            if (args.Accept != null)
            {
                // No dialog waits for a finger: an alert with an accept button gets the answer set
                // by Answer, else yes, and that answer is used up; an alert with only a cancel
                // button gets false at once.
                answer = nextAnswer ?? true;
                nextAnswer = null;
            }
            Report($"ALERT: {args.Title} | {args.Message} [answered {(answer ? args.Accept : args.Cancel ?? "no")}]");
            args.SetResult(answer);
        }

        void OnActionSheet(Page sender, ActionSheetArguments args)
        {
            var buttons = (args.Destruction != null ? new[] { args.Destruction } : new string[0]).Concat(args.Buttons ?? new string[0]).ToList();
            // Picks the first button (the destructive one when there is one) unless Answer(false)
            // was set, then cancel; a real sheet waits for a choice. With no buttons at all it
            // answers cancel, which may be null.
            string choice = nextAnswer == false || buttons.Count == 0 ? args.Cancel : buttons[0];
            nextAnswer = null;
            Report($"ACTION SHEET: {args.Title} | {string.Join(", ", buttons)} [answered {choice}]");
            args.SetResult(choice);
        }

        // ---- finding and working elements ----

        static bool IsList(Element e) => e is ItemsView || e is ListView;

        static string Nothing(string target, int? item) =>
            item == null ? $"nothing named {target} on the screen" : $"nothing named {target} in item {item} on the screen";

        /// <summary>The shown elements named <paramref name="key"/>, else showing it as text.</summary>
        static List<Shown> Match(IEnumerable<Shown> scope, string key, Func<Shown, bool> filter = null)
        {
            var candidates = scope.Where(s => filter == null || filter(s)).ToList();
            var found = candidates.Where(s => s.Name == key).ToList();
            if (found.Count == 0)
                found = candidates.Where(s => s.Text != null && (s.Text.Trim() == key || s.Text == "[" + key + "]")).ToList();
            if (found.Count == 0)
                found = candidates.Where(s => s.Text != null && string.Equals(s.Text.Trim(), key, StringComparison.OrdinalIgnoreCase)).ToList();
            return found;
        }

        static bool Enabled(Element e)
        {
            for (var x = e; x != null; x = x.Parent)
                if (x is VisualElement v && !v.IsEnabled)
                    return false;
            return true;
        }

        /// <summary>Taps the element; null when something took the tap, else why nothing did.</summary>
        string TapElement(Element element, string target)
        {
            if (element is MenuItem menuItem)
            {
                if (!menuItem.IsEnabled)
                    return $"{target} is disabled";
                ((IMenuItemController)menuItem).Activate();
                return null;
            }
            if (!Enabled(element))
                return $"{target} is disabled";
            switch (element)
            {
                // Only the button's Command and Clicked fire; the Pressed and Released that a
                // finger on a real button raises are not sent.
                case Button button:
                    ((IButtonController)button).SendClicked();
                    return null;
                case ImageButton imageButton:
                    ((IButtonController)imageButton).SendClicked();
                    return null;
                case CheckBox checkBox:
                    checkBox.IsChecked = !checkBox.IsChecked;
                    return null;
                case Switch toggle:
                    toggle.IsToggled = !toggle.IsToggled;
                    return null;
            }
            // The nearest tap gesture on the element or its ancestors; else the list row it sits in.
            for (Element x = element, child = null; x != null && !(x is Page); child = x, x = x.Parent)
            {
                if (x is View view)
                {
                    // Only the first TapGestureRecognizer is fired, and its NumberOfTapsRequired
                    // is not checked, so a double-tap gesture fires on one tap here, unlike on a
                    // device.
                    var tap = view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                    if (tap != null)
                    {
                        tap.SendTapped(view);
                        return null;
                    }
                }
                if (IsList(x) && child != null)
                {
                    var items = Screen.ItemsOf(x);
                    var views = screen.ViewsFor(x, items);
                    int index = views.IndexOf(child);
                    if (index >= 0 && SelectItem(x, index, items[index]) == null)
                        return null;
                }
            }
            return $"{target} can't be tapped";
        }

        static string SelectItem(Element list, int index, object item)
        {
            switch (list)
            {
                case ListView listView:
                    var cell = ((ITemplatedItemsView<Cell>)listView).TemplatedItems[index];
                    listView.NotifyRowTapped(index, cell);
                    return null;
                case CarouselView carousel:
                    carousel.Position = index;
                    return null;
                case SelectableItemsView selectable when selectable.SelectionMode == SelectionMode.Single:
                    selectable.SelectedItem = item;
                    return null;
                case SelectableItemsView selectable when selectable.SelectionMode == SelectionMode.Multiple:
                    if (selectable.SelectedItems.Contains(item))
                        selectable.SelectedItems.Remove(item);
                    else
                        selectable.SelectedItems.Add(item);
                    return null;
                default:
                    return $"{list.StyleId} does not select";
            }
        }

        /// <summary>The Shell's tab bar as shown ("Tabs: [current] | other"), or null when none shows.</summary>
        string Tabs()
        {
            if (!(app?.MainPage is Shell shell) || shell.CurrentItem == null || shownPage == null)
                return null;
            var item = shell.CurrentItem;
            if (app.MainPage.Navigation.ModalStack.Count > 0 || !((IShellItemController)item).ShowTabs)
                return null;
            // As Shell's renderers read it (Shell.GetEffectiveValue, internal).
            var effective = typeof(Shell).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
                .First(m => m.Name == "GetEffectiveValue" && m.GetParameters().Length == 2).MakeGenericMethod(typeof(bool));
            if (!(bool)effective.Invoke(shell, new object[] { Shell.TabBarIsVisibleProperty, true }))
                return null;
            return "Tabs: " + string.Join(" | ", ((IShellItemController)item).GetItems()
                .Select(s => s == item.CurrentItem ? "[" + s.Title + "]" : s.Title));
        }

        bool FlyoutOpen(out Shell shell)
        {
            shell = app.MainPage as Shell;
            if (shell == null || app.MainPage.Navigation.ModalStack.Count > 0)
                return false;
            var effective = typeof(Shell).GetMethod("GetEffectiveFlyoutBehavior", BindingFlags.Instance | BindingFlags.NonPublic);
            var behavior = effective != null ? (FlyoutBehavior)effective.Invoke(shell, null) : shell.FlyoutBehavior;
            return behavior != FlyoutBehavior.Disabled;
        }

        static IEnumerable<Element> FlyoutEntries(Shell shell) =>
            ((IShellController)shell).GenerateFlyoutGrouping().SelectMany(group => group).Where(e => !string.IsNullOrEmpty(FlyoutText(e)));

        static string FlyoutText(Element e) => e is MenuItem m ? m.Text : (e as BaseShellItem)?.Title;
    }
}
