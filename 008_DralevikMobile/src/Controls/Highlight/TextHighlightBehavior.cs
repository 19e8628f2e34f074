/*
 * Rebuilds a label's FormattedText whenever any of its four attached properties changes, splitting
 * FullText into spans around each case-insensitive match of HighlightedText. UpdateText scans left
 * to right with a moving start index. For each match it emits a default-styled span for the gap
 * before it and a highlighted span for the match itself, then one final default span for any tail.
 * Matches never overlap, because the scan resumes right after each one.
 */
using System;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls.Highlight
{
    /// <summary>
    /// Attached properties for a label: it shows FullText, with every occurrence of
    /// HighlightedText (ignoring case) in HighlightedStyle and the rest in DefaultStyle.
    /// </summary>
    public static class TextHighlightBehavior
    {
        public static readonly BindableProperty FullTextProperty =
            BindableProperty.CreateAttached("FullText", typeof(string), typeof(TextHighlightBehavior), null, propertyChanged: OnHighlightPropertyChanged);

        public static readonly BindableProperty HighlightedTextProperty =
            BindableProperty.CreateAttached("HighlightedText", typeof(string), typeof(TextHighlightBehavior), null, propertyChanged: OnHighlightPropertyChanged);

        public static readonly BindableProperty DefaultStyleProperty =
            BindableProperty.CreateAttached("DefaultStyle", typeof(Style), typeof(TextHighlightBehavior), null, propertyChanged: OnHighlightPropertyChanged);

        public static readonly BindableProperty HighlightedStyleProperty =
            BindableProperty.CreateAttached("HighlightedStyle", typeof(Style), typeof(TextHighlightBehavior), null, propertyChanged: OnHighlightPropertyChanged);

        public static string GetFullText(BindableObject view) => (string)view.GetValue(FullTextProperty);

        public static void SetFullText(BindableObject view, string value) => view.SetValue(FullTextProperty, value);

        public static string GetHighlightedText(BindableObject view) => (string)view.GetValue(HighlightedTextProperty);

        public static void SetHighlightedText(BindableObject view, string value) => view.SetValue(HighlightedTextProperty, value);

        public static Style GetDefaultStyle(BindableObject view) => (Style)view.GetValue(DefaultStyleProperty);

        public static void SetDefaultStyle(BindableObject view, Style value) => view.SetValue(DefaultStyleProperty, value);

        public static Style GetHighlightedStyle(BindableObject view) => (Style)view.GetValue(HighlightedStyleProperty);

        public static void SetHighlightedStyle(BindableObject view, Style value) => view.SetValue(HighlightedStyleProperty, value);

        private static void OnHighlightPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Attached to anything other than a Label, the properties are stored but have no
            // effect.
            if (bindable is Label label)
            {
                UpdateText(label);
            }
        }

        private static void UpdateText(Label label)
        {
            string fullText = GetFullText(label);
            // An empty or null FullText clears the formatted text, whatever the search text is.
            if (string.IsNullOrEmpty(fullText))
            {
                label.FormattedText = null;
                return;
            }

            string highlightedText = GetHighlightedText(label);
            Style defaultStyle = GetDefaultStyle(label);
            Style highlightedStyle = GetHighlightedStyle(label);
            var formattedText = new FormattedString();

            int start = 0;
            // An empty search string would match at start every time without moving it, so it is
            // skipped and the whole text becomes one default span.
            if (!string.IsNullOrEmpty(highlightedText))
            {
                int index;
                // Example: FullText "Banana" with HighlightedText "AN" gives the spans "B", "an",
                // "an", "a". The second match starts at 3, right where start already is, so no
                // empty gap span is added.
                while ((index = fullText.IndexOf(highlightedText, start, StringComparison.OrdinalIgnoreCase)) >= 0)
                {
                    if (index > start)
                    {
                        formattedText.Spans.Add(CreateSpan(fullText.Substring(start, index - start), defaultStyle));
                    }

                    // The span copies the characters from FullText, so the label keeps the text's
                    // own casing even when the search was typed differently.
                    formattedText.Spans.Add(CreateSpan(fullText.Substring(index, highlightedText.Length), highlightedStyle));
                    start = index + highlightedText.Length;
                }
            }

            if (start < fullText.Length)
            {
                formattedText.Spans.Add(CreateSpan(fullText.Substring(start), defaultStyle));
            }

            label.FormattedText = formattedText;
        }

        private static Span CreateSpan(string text, Style style)
        {
            var span = new Span { Text = text };
            // A null style leaves the span's default appearance instead of assigning null.
            if (style != null)
            {
                span.Style = style;
            }

            return span;
        }
    }
}
