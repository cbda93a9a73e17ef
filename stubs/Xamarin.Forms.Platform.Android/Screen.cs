// Stand-in for what Xamarin.Forms.Platform.Android draws: a text screen of the current page that takes taps and typing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using Android.Runtime;

namespace Xamarin.Forms.Platform.Android
{
    public sealed class Screen
    {
        private static readonly TimeSpan MainThreadTimeout = TimeSpan.FromSeconds(60);

        private readonly AppPlatform platform;
        private readonly SynchronizationContext mainContext;
        private readonly int mainThreadId;
        private readonly int firstLine;
        private readonly ConditionalWeakTable<CarouselView, CarouselItem> carouselItems = new ConditionalWeakTable<CarouselView, CarouselItem>();
        private int commandLine;

        internal Screen(AppPlatform platform)
        {
            this.platform = platform;
            mainContext = Forms.MainContext;
            mainThreadId = Forms.MainThreadId;
            firstLine = ScreenOutput.LaunchStart;
            commandLine = firstLine;
            Current = this;
        }

        // The screen of the latest launch.
        public static Screen Current { get; private set; }

        // The toast, share and crash lines printed since this launch.
        public IReadOnlyList<string> Printed => ScreenOutput.Since(firstLine);

        public bool IsClosed => platform.IsClosed;

        public string Show()
        {
            return OnMain(Render);
        }

        // Taps the first element on the current page named or showing nameOrText (an open alert's buttons first).
        public void Tap(string nameOrText)
        {
            Command(() =>
            {
                var alert = platform.OpenAlert;
                if (alert != null && (nameOrText == alert.Accept || nameOrText == alert.Cancel))
                {
                    Fire(() => alert.SetResult(nameOrText == alert.Accept));
                    return;
                }

                var element = Read().FirstOrDefault(item => item.Name == nameOrText || item.Text == nameOrText)?.Element
                    ?? throw NotFound($"Nothing named or showing \"{nameOrText}\"");
                Fire(() => Activate(element));
            });
        }

        public void Type(string name, string text)
        {
            Command(() =>
            {
                var input = Named<InputView>(name);
                // The whole text is set at once, so TextChanged is raised once. On Android, the
                // keyboard changes the text one key at a time, raising TextChanged for each key.
                Fire(() => input.Text = text);
            });
        }

        public void Row(string listName, int n)
        {
            Command(() =>
            {
                var list = Named<ListView>(listName);
                if (n < 0 || n >= list.TemplatedItems.Count)
                {
                    throw NotFound($"The list \"{listName}\" has no row {n}");
                }
                Fire(() => list.NotifyRowTapped(n, list.TemplatedItems[n]));
            });
        }

        public void Refresh(string listName)
        {
            Command(() =>
            {
                var list = Named<ListView>(listName);
                Fire(list.BeginRefresh);
            });
        }

        public void Back()
        {
            Command(() => Fire(platform.Back));
        }

        public void Answer(bool yes)
        {
            Command(() =>
            {
                var alert = platform.OpenAlert ?? throw new InvalidOperationException("No alert is open.");
                Fire(() => alert.SetResult(yes));
            });
        }

        // Moves a carousel (any view with an int Position) to the given position.
        public void Swipe(string name, int position)
        {
            Command(() =>
            {
                var view = Named<View>(name);
                var property = view.GetType().GetProperty("Position");
                if (property == null || property.PropertyType != typeof(int) || !property.CanWrite)
                {
                    throw NotFound($"\"{name}\" is not a carousel");
                }
                Fire(() => property.SetValue(view, position));
            });
        }

        // Waits until the text is on the screen or in a line printed since the last command.
        public bool Wait(string text, int seconds = 30)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (true)
            {
                if (ScreenOutput.Since(commandLine).Any(line => line.Contains(text)) || Show().Contains(text))
                {
                    return true;
                }
                if (DateTime.UtcNow >= end)
                {
                    return false;
                }
                Thread.Sleep(100);
            }
        }

        // The app goes to sleep, its properties are saved, and it is closed.
        public void Quit()
        {
            var closing = OnMain(platform.CloseAsync);
            if (!closing.Wait(MainThreadTimeout))
            {
                throw new TimeoutException("The app did not go to sleep in time.");
            }
        }

        private void Command(Action work)
        {
            commandLine = ScreenOutput.Count;
            OnMain(() =>
            {
                work();
                return true;
            });
        }

        // Runs the work on the main thread and returns after it ran; its exception is thrown here.
        private T OnMain<T>(Func<T> work)
        {
            if (Thread.CurrentThread.ManagedThreadId == mainThreadId)
            {
                return work();
            }

            T result = default(T);
            ExceptionDispatchInfo error = null;
            var done = new ManualResetEventSlim();
            mainContext.Post(state =>
            {
                try
                {
                    result = work();
                }
                catch (Exception ex)
                {
                    error = ExceptionDispatchInfo.Capture(ex);
                }
                finally
                {
                    done.Set();
                }
            }, null);
            if (!done.Wait(MainThreadTimeout))
            {
                throw new TimeoutException("The main thread did not answer in time.");
            }
            error?.Throw();
            return result;
        }

        // What the app does with a tap is its own: an exception there crashes the app, not the phone.
        private static void Fire(Action action)
        {
            // Here the exception only becomes a printed crash line and the app keeps running. On
            // Android, an unhandled exception in an event handler ends the app's process.
            try
            {
                action();
            }
            catch (Exception ex)
            {
                ScreenOutput.Print("crash: " + ex);
            }
        }

        private static void Activate(Element element)
        {
            if (element is MenuItem menuItem)
            {
                ((IMenuItemController)menuItem).Activate();
                return;
            }
            if (element is IButtonController button)
            {
                button.SendClicked();
                return;
            }

            // The nearest view that takes taps, else the list row the element is in.
            for (var node = element; node != null && !(node is Page); node = node.Parent)
            {
                if (node is View view)
                {
                    var recognizer = view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                    if (recognizer != null)
                    {
                        recognizer.SendTapped(view);
                        return;
                    }
                }
                if (node is Cell cell && cell.Parent is ListView list)
                {
                    list.NotifyRowTapped(list.TemplatedItems.IndexOf(cell), cell);
                    return;
                }
            }
        }

        private T Named<T>(string name) where T : Element
        {
            return Read().Select(item => item.Element).OfType<T>().FirstOrDefault(element => element.StyleId == name)
                ?? throw NotFound($"No {typeof(T).Name} named \"{name}\"");
        }

        private ArgumentException NotFound(string what)
        {
            return new ArgumentException(what + " on the screen:" + Environment.NewLine + Render());
        }

        // The page on screen: the top popup, else the top modal page, else the main page; a container shows its current page.
        private Page CurrentPage()
        {
            return (Page)platform.TopPopup ?? AppPlatform.Visible(platform.TopPage);
        }

        private string Render()
        {
            var page = CurrentPage();
            var text = new StringBuilder();
            if (page == null)
            {
                text.AppendLine("(no page)");
            }
            else if (page == platform.TopPopup)
            {
                var under = AppPlatform.Visible(page.Parent as Page ?? platform.TopPage);
                text.AppendLine($"{Title(page)} (popup over {Title(under)})");
            }
            else
            {
                text.AppendLine(Title(page));
            }

            foreach (var item in Read().Where(item => item.Line != null))
            {
                text.Append(' ', item.Depth * 2).AppendLine(item.Line);
            }

            var alert = platform.OpenAlert;
            if (alert != null)
            {
                var buttons = alert.Accept == null ? alert.Cancel : alert.Accept + "/" + alert.Cancel;
                text.AppendLine($"alert: {alert.Title}: {alert.Message} [{buttons}]");
            }
            return text.ToString();
        }

        private static string Title(Page page)
        {
            if (page == null)
            {
                return "(no page)";
            }
            return string.IsNullOrEmpty(page.Title) ? page.GetType().Name : page.GetType().Name + ": " + page.Title;
        }

        // The visible elements of the current page in tree order, toolbar items first.
        private List<ScreenItem> Read()
        {
            var items = new List<ScreenItem>();
            var page = CurrentPage();
            if (page == null)
            {
                return items;
            }
            foreach (var toolbarItem in page.ToolbarItems)
            {
                items.Add(new ScreenItem(toolbarItem, 1, Line("toolbar", toolbarItem.StyleId, toolbarItem.Text), toolbarItem.Text));
            }
            if (page is ContentPage contentPage)
            {
                // Only a ContentPage's Content is walked, so any other kind of page shows just its
                // title and toolbar items. The Android platform draws the content of other page
                // types too.
                Walk(contentPage.Content, 1, items);
            }
            return items;
        }

        private void Walk(Element element, int depth, List<ScreenItem> items)
        {
            if (element == null || element is VisualElement visual && !visual.IsVisible)
            {
                return;
            }

            var item = Describe(element, depth);
            items.Add(item);
            var childDepth = item.Line == null ? depth : depth + 1;

            switch (element)
            {
                case ListView list:
                    // Every row of TemplatedItems is listed and can be tapped. Android's ListView
                    // only creates cells for the rows scrolled into view.
                    for (int index = 0; index < list.TemplatedItems.Count; index++)
                    {
                        var cell = list.TemplatedItems[index];
                        var row = cell is TextCell textCell ? Join(textCell.Text, textCell.Detail) : null;
                        items.Add(new ScreenItem(cell, childDepth, Line("row", index.ToString(), row), null));
                        if (cell is ViewCell viewCell)
                        {
                            Walk(viewCell.View, childDepth + 1, items);
                        }
                    }
                    break;
                case CarouselView carousel:
                    Walk(CarouselContent(carousel), childDepth, items);
                    break;
                case Layout layout:
                    foreach (var child in layout.LogicalChildren.ToList())
                    {
                        Walk(child, childDepth, items);
                    }
                    break;
            }
        }

        private static ScreenItem Describe(Element element, int depth)
        {
            var name = element.StyleId;
            switch (element)
            {
                case Label label:
                    var text = label.Text ?? label.FormattedText?.ToString();
                    return new ScreenItem(element, depth, Line("label", name, text), text);
                case InputView input:
                    var shown = string.IsNullOrEmpty(input.Text)
                        ? "[" + input.Placeholder + "]"
                        : input is Entry entry && entry.IsPassword ? "***" : input.Text;
                    return new ScreenItem(element, depth, Line(input is Editor ? "editor" : "entry", name, shown), null);
                case Button button:
                    return new ScreenItem(element, depth, Line("button", name, button.Text), button.Text);
                case WebView web:
                    return new ScreenItem(element, depth, Line("webview", name, WebSource(web.Source)), null);
                case ActivityIndicator indicator:
                    return new ScreenItem(element, depth, Line("activity indicator", name, indicator.IsRunning ? "running" : "stopped"), null);
                case ListView list:
                    return new ScreenItem(element, depth, Line("list", name, list.TemplatedItems.Count + " rows"), null);
                case CarouselView carousel:
                    return new ScreenItem(element, depth, Line("carousel", name, "position " + carousel.Position), null);
            }

            // Image, ImageButton and other image views: a Source that is an image.
            var source = element.GetType().GetProperty("Source")?.GetValue(element);
            if (source is ImageSource image)
            {
                return new ScreenItem(element, depth, Line("image", name, ImageText(image)), ImageName(image));
            }
            return new ScreenItem(element, depth, null, null);
        }

        // The item at the carousel's Position, made from its ItemTemplate once per item.
        private View CarouselContent(CarouselView carousel)
        {
            var items = carousel.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            if (carousel.ItemTemplate == null || carousel.Position < 0 || carousel.Position >= items.Count)
            {
                return null;
            }

            var item = items[carousel.Position];
            if (carouselItems.TryGetValue(carousel, out var shown) && Equals(shown.Item, item) && shown.Template == carousel.ItemTemplate)
            {
                return shown.View;
            }

            var template = carousel.ItemTemplate is DataTemplateSelector selector
                ? selector.SelectTemplate(item, carousel)
                : carousel.ItemTemplate;
            var view = template.CreateContent() as View;
            if (view != null)
            {
                view.BindingContext = item;
                view.Parent = carousel;
            }
            carouselItems.Remove(carousel);
            carouselItems.Add(carousel, new CarouselItem(item, carousel.ItemTemplate, view));
            return view;
        }

        private static string Line(string kind, string name, string text)
        {
            var line = string.IsNullOrEmpty(name) ? kind + ": " + text : kind + " " + name + ": " + text;
            return line.TrimEnd();
        }

        private static string Join(string first, string second)
        {
            return string.IsNullOrEmpty(second) ? first : first + " " + second;
        }

        private static string ImageText(ImageSource image)
        {
            switch (image)
            {
                case FileImageSource file:
                    return file.File;
                case UriImageSource uri:
                    return uri.Uri?.ToString();
                case StreamImageSource _:
                    return "stream";
                default:
                    return image.GetType().Name;
            }
        }

        // The name a person reads off an image: its file name without the extension.
        private static string ImageName(ImageSource image)
        {
            var text = ImageText(image);
            if (string.IsNullOrEmpty(text) || image is StreamImageSource)
            {
                return null;
            }
            var file = image is UriImageSource uri && uri.Uri != null ? uri.Uri.AbsolutePath : text;
            return Path.GetFileNameWithoutExtension(file);
        }

        private static string WebSource(WebViewSource source)
        {
            switch (source)
            {
                case UrlWebViewSource url:
                    return url.Url;
                case HtmlWebViewSource html:
                    return "html: " + html.Html;
                default:
                    return null;
            }
        }

        private sealed class ScreenItem
        {
            public ScreenItem(Element element, int depth, string line, string text)
            {
                Element = element;
                Depth = depth;
                Line = line;
                Text = text;
            }

            public Element Element { get; }

            public int Depth { get; }

            // What the screen shows for it; null for elements that show nothing of their own (layouts).
            public string Line { get; }

            // The text a person could tap it by.
            public string Text { get; }

            public string Name => Element.StyleId;
        }

        private sealed class CarouselItem
        {
            public CarouselItem(object item, DataTemplate template, View view)
            {
                Item = item;
                Template = template;
                View = view;
            }

            public object Item { get; }

            public DataTemplate Template { get; }

            public View View { get; }
        }
    }
}
