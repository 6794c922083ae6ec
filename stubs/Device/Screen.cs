// Stands in for the phone's screen (what Xamarin.Forms' platform renderers draw): not a real
// platform. It writes the shown page as text, one visible element a line, and keeps the list
// item views it makes so a later tap reaches the same instances.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PellaVik.Device
{
    /// <summary>One shown element: what it is, what it shows, and the list item it sits in.</summary>
    sealed class Shown
    {
        public Element Element;
        public string Name;          // x:Name / StyleId
        public string Text;          // what it shows, as matched by text
        public string Line;          // the printed line, null when it prints none
        public int Depth;
        public Element List;         // the list whose item holds it, if any
        public int Item;             // that item's number (from 1)
        public bool IsItem;          // the row itself (its root view)
    }

    sealed class Screen
    {
        // The item views made for each list, by item, so a tap reaches the same instances.
        readonly ConditionalWeakTable<Element, Dictionary<object, Element>> itemViews =
            new ConditionalWeakTable<Element, Dictionary<object, Element>>();

        readonly Action<string> report;

        public Screen(Action<string> report) { this.report = report; }

        public List<Shown> Read(Page page)
        {
            var shown = new List<Shown>();
            if (page == null)
                return shown;
            // Primary and secondary items print alike, one line each, while Android puts secondary
            // toolbar items into the overflow menu.
            foreach (var tool in page.ToolbarItems)
            {
                // An item with no text shows its icon.
                string text = string.IsNullOrEmpty(tool.Text) ? Source(tool.IconImageSource) : tool.Text;
                string line = (string.IsNullOrEmpty(tool.Text) ? "icon " : "") + text + (tool.IsEnabled ? "" : " (disabled)");
                shown.Add(new Shown { Element = tool, Name = Named(tool), Text = text, Line = Line("ToolbarItem", Named(tool), line) });
            }
            if (page is ContentPage cp && cp.Content != null)
                Walk(cp.Content, 0, null, 0, shown);
            return shown;
        }

        public List<Shown> ReadView(View view)
        {
            var shown = new List<Shown>();
            if (view != null)
                Walk(view, 0, null, 0, shown);
            return shown;
        }

        public static string Print(Page page, IEnumerable<Shown> shown, string tabs)
        {
            var sb = new StringBuilder();
            if (page == null)
                return "(no page)\n";
            sb.Append("--- ").Append(page.GetType().Name);
            if (!string.IsNullOrEmpty(page.Title))
                sb.Append(" \"").Append(page.Title).Append('"');
            sb.Append(" ---\n");
            if (tabs != null)
                sb.Append(tabs).Append('\n');
            foreach (var s in shown)
                if (s.Line != null)
                    sb.Append(' ', 2 * s.Depth).Append(s.Line).Append('\n');
            return sb.ToString();
        }

        void Walk(Element element, int depth, Element list, int item, List<Shown> shown)
        {
            if (element is VisualElement ve && !ve.IsVisible)
                return;
            string text = ShownText(element);
            string name = Named(element);
            string line = null;
            if (text != null)
                line = Line(TypeName(element), name, text);
            else if (name != null && element is Label)
                line = Line(TypeName(element), name, "\"\"");
            else if (name != null && element is View v && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
                line = Line(TypeName(element), name, "(tappable)");
            shown.Add(new Shown { Element = element, Name = name, Text = text, Line = line, Depth = depth, List = list, Item = item });

            if (element is ItemsView || element is ListView)
            {
                // Only the items are walked, so a Header or Footer is not printed, though Android
                // shows them around the list's items.
                WalkItems(element, depth, shown);
                return;
            }
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                Walk(child, depth, list, item, shown);
        }

        static bool ZXingLike(Element e) => e.GetType().Name == "ZXingBarcodeImageView";

        void WalkItems(Element listElement, int depth, List<Shown> shown)
        {
            var items = ItemsOf(listElement);
            var line = shown[shown.Count - 1];
            line.Line = Line(TypeName(listElement), line.Name, items.Count == 0 ? "no items" : items.Count == 1 ? "1 item" : items.Count + " items");
            if (items.Count == 0)
            {
                // Only EmptyView is read, and a non-view value prints as its ToString, while
                // Android's CollectionView would draw it through EmptyViewTemplate, which is
                // ignored here.
                object empty = (listElement as ItemsView)?.EmptyView;
                if (empty is View emptyView)
                    Walk(emptyView, depth + 1, null, 0, shown);
                else if (empty != null)
                    shown.Add(new Shown { Element = listElement, Text = empty.ToString(), Line = "(empty: " + empty + ")", Depth = depth + 1 });
                return;
            }
            var views = ViewsFor(listElement, items);
            for (int i = 0; i < items.Count; i++)
            {
                shown.Add(new Shown { Element = views[i] ?? listElement, Line = "#" + (i + 1), Depth = depth + 1, List = listElement, Item = i + 1, IsItem = true });
                if (views[i] == null)
                    shown.Add(new Shown { Element = listElement, Text = items[i]?.ToString(), Line = items[i]?.ToString(), Depth = depth + 2, List = listElement, Item = i + 1 });
                else if (views[i] is TextCell tc)
                    shown.Add(new Shown { Element = tc, Text = tc.Text, Line = Line("TextCell", null, tc.Text + (string.IsNullOrEmpty(tc.Detail) ? "" : " / " + tc.Detail)), Depth = depth + 2, List = listElement, Item = i + 1 });
                else if (views[i] is ViewCell vc)
                {
                    if (vc.View != null) Walk(vc.View, depth + 2, listElement, i + 1, shown);
                }
                else if (views[i] is Element e)
                    Walk(e, depth + 2, listElement, i + 1, shown);
            }
        }

        public static List<object> ItemsOf(Element listElement)
        {
            IEnumerable source = listElement is ItemsView iv ? iv.ItemsSource : ((ListView)listElement).ItemsSource;
            // Groups are not opened: a grouped source counts each group as one item, while Android
            // lists each group's items under its header.
            return source?.Cast<object>().ToList() ?? new List<object>();
        }

        /// <summary>The view (or ListView cell) shown for each item, made once per item and kept.</summary>
        public List<Element> ViewsFor(Element listElement, List<object> items)
        {
            if (listElement is ListView lv)
            {
                var cells = ((ITemplatedItemsView<Cell>)lv).TemplatedItems;
                // Takes a cell for every item from TemplatedItems, while Android's ListView asks
                // only for the rows on screen and, depending on its caching strategy, can reuse
                // cells.
                return items.Select((item, i) => (Element)cells[i]).ToList();
            }
            var itemsView = (ItemsView)listElement;
            var old = itemViews.GetValue(listElement, _ => new Dictionary<object, Element>(ReferenceEqualityComparer.Instance));
            var kept = new Dictionary<object, Element>(ReferenceEqualityComparer.Instance);
            var result = new List<Element>();
            // Every item gets its own view, kept by reference across reads, whereas Android's
            // CollectionView makes views only for the rows on screen and recycles them for other
            // items.
            foreach (var item in items)
            {
                if (item == null || !old.TryGetValue(item, out var view) && !kept.TryGetValue(item, out view))
                {
                    try
                    {
                        var template = itemsView.ItemTemplate;
                        if (template is DataTemplateSelector selector)
                            template = selector.SelectTemplate(item, itemsView);
                        view = template?.CreateContent() as View;
                        if (view != null)
                        {
                            view.BindingContext = item;
                            itemsView.AddLogicalChild(view);
                        }
                    }
                    catch (Exception e)
                    {
                        report($"EXCEPTION: item {result.Count + 1} of {listElement.StyleId ?? listElement.GetType().Name} could not be shown: {MainLoop.Describe(e)}");
                        view = null;
                    }
                }
                if (item != null) kept[item] = view;
                result.Add(view);
            }
            foreach (var pair in old)
                if (!kept.ContainsKey(pair.Key) && pair.Value != null)
                    itemsView.RemoveLogicalChild(pair.Value);
            itemViews.AddOrUpdate(listElement, kept);
            return result;
        }

        static string TypeName(Element e) => e.GetType().Name;

        static string Named(Element e) => string.IsNullOrEmpty(e.StyleId) ? null : e.StyleId;

        static string Line(string type, string name, string text) =>
            type + (name != null ? " " + name : "") + ": " + text;

        /// <summary>What the element shows, or null when it shows nothing worth a line.</summary>
        static string ShownText(Element e)
        {
            switch (e)
            {
                case Label label:
                    string t = label.FormattedText != null ? label.FormattedText.ToString() : label.Text;
                    return string.IsNullOrEmpty(t) ? null : t;
                case InputView input:
                    string value = input is Entry en ? en.Text : input is Editor ed ? ed.Text : input is SearchBar sb ? sb.Text : null;
                    bool password = input is Entry pe && pe.IsPassword;
                    if (!string.IsNullOrEmpty(value))
                        return password ? new string('•', value.Length) : value;
                    string placeholder = input is Entry ep ? ep.Placeholder : input is Editor edp ? edp.Placeholder : (input as SearchBar)?.Placeholder;
                    return "[" + placeholder + "]";
                case Button b:
                    return (b.Text ?? "") + (b.IsEnabled ? "" : " (disabled)");
                case ImageButton ib:
                    return "image " + Source(ib.Source) + (ib.IsEnabled ? "" : " (disabled)");
                case Image img when ZXingLike(img):
                    var value2 = img.GetType().GetProperty("BarcodeValue")?.GetValue(img);
                    return "barcode " + value2;
                case Image img:
                    return img.Source == null ? null : Source(img.Source);
                case Picker picker:
                    var items = string.Join(" | ", picker.Items.Select((x, i) => (i + 1) + " " + x));
                    string selected = picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count
                        ? "selected " + (picker.SelectedIndex + 1) + " " + picker.Items[picker.SelectedIndex] : "[" + picker.Title + "]";
                    return selected + " of: " + (items.Length == 0 ? "(no items)" : items);
                case DatePicker dp:
                    // Always written as yyyy-MM-dd, whereas Android shows the date in the picker's
                    // Format.
                    return dp.Date.ToString("yyyy-MM-dd");
                case TimePicker tp:
                    // Always 24-hour hh:mm, whereas Android shows the time in the picker's Format.
                    return tp.Time.ToString(@"hh\:mm");
                case Switch sw:
                    return sw.IsToggled ? "on" : "off";
                case CheckBox cb:
                    return cb.IsChecked ? "checked" : "unchecked";
                case ActivityIndicator ai:
                    return ai.IsRunning ? "running" : null;
                case WebView web:
                    if (web.Source is UrlWebViewSource url) return url.Url;
                    if (web.Source is HtmlWebViewSource html)
                        return Regex.Replace(Regex.Replace(html.Html ?? "", "<[^>]*>", " "), @"\s+", " ").Trim();
                    return null;
                default:
                    return null;
            }
        }

        static string Source(ImageSource source)
        {
            switch (source)
            {
                case null: return "(none)";
                case FileImageSource f: return f.File;
                case UriImageSource u: return u.Uri?.ToString();
                case FontImageSource font: return "glyph " + font.Glyph;
                default: return "(" + source.GetType().Name + ")";
            }
        }
    }
}
