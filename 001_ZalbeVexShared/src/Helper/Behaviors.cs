using System.Linq;
using Xamarin.Forms;
using ZalbeVex.Shared.Helper.CustomControls;

namespace ZalbeVex.Shared.Helper.Behaviors
{
    // Style.Behaviors shares one behaviour instance among every control the style applies to, so
    // the handlers work on the sender and keep no control in a field.

    /// <summary>
    /// Shows a CustomEntry's error border while its text is empty and clears it once text is typed.
    /// </summary>
    public class EmptyEntryValidatorBehavior : Behavior<Entry>
    {
        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnTextChanged;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.TextChanged -= OnTextChanged;
            base.OnDetachingFrom(bindable);
        }

        private static void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var entry = sender as CustomEntry;
            if (entry != null)
            {
                entry.IsBorderErrorVisible = string.IsNullOrWhiteSpace(entry.Text);
            }
        }
    }

    /// <summary>
    /// Shows a CustomPicker's error border while nothing is selected and clears it on a selection.
    /// </summary>
    public class EmptyPickerValidatorBehavior : Behavior<Picker>
    {
        protected override void OnAttachedTo(Picker bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.SelectedIndexChanged += OnSelectedIndexChanged;
        }

        protected override void OnDetachingFrom(Picker bindable)
        {
            bindable.SelectedIndexChanged -= OnSelectedIndexChanged;
            base.OnDetachingFrom(bindable);
        }

        private static void OnSelectedIndexChanged(object sender, System.EventArgs e)
        {
            var picker = sender as CustomPicker;
            if (picker != null)
            {
                picker.IsBorderErrorVisible = picker.SelectedIndex < 0;
            }
        }
    }

    /// <summary>
    /// Keeps only the digits 0-9 of an Entry's text, so "12a-3" becomes "123".
    /// </summary>
    public class NumericValidationBehavior : Behavior<Entry>
    {
        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnTextChanged;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.TextChanged -= OnTextChanged;
            base.OnDetachingFrom(bindable);
        }

        private static void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var entry = (Entry)sender;
            if (string.IsNullOrEmpty(entry.Text))
            {
                return;
            }

            string digits = new string(entry.Text.Where(c => c >= '0' && c <= '9').ToArray());
            if (digits != entry.Text)
            {
                entry.Text = digits;
            }
        }
    }

    /// <summary>
    /// Cuts an Entry's text to MaxLength characters. Declared per control, so MaxLength is its own.
    /// </summary>
    public class EntryLengthValidatorBehavior : Behavior<Entry>
    {
        public int MaxLength { get; set; }

        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnTextChanged;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.TextChanged -= OnTextChanged;
            base.OnDetachingFrom(bindable);
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var entry = (Entry)sender;
            if (entry.Text != null && entry.Text.Length > MaxLength)
            {
                entry.Text = entry.Text.Substring(0, MaxLength);
            }
        }
    }
}
