using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalbeVex.Shared.Helper.CustomControls
{
    /// <summary>
    /// Entry that can show an error border. A platform renderer draws the border in
    /// BorderErrorColor with ErrorText while IsBorderErrorVisible is true.
    /// </summary>
    public class CustomEntry : Entry
    {
        public static readonly BindableProperty IsBorderErrorVisibleProperty =
            BindableProperty.Create(nameof(IsBorderErrorVisible), typeof(bool), typeof(CustomEntry), false);

        public static readonly BindableProperty ErrorTextProperty =
            BindableProperty.Create(nameof(ErrorText), typeof(string), typeof(CustomEntry), string.Empty);

        public static readonly BindableProperty BorderErrorColorProperty =
            BindableProperty.Create(nameof(BorderErrorColor), typeof(Color), typeof(CustomEntry), Color.Red);

        public bool IsBorderErrorVisible
        {
            get { return (bool)GetValue(IsBorderErrorVisibleProperty); }
            set { SetValue(IsBorderErrorVisibleProperty, value); }
        }

        public string ErrorText
        {
            get { return (string)GetValue(ErrorTextProperty); }
            set { SetValue(ErrorTextProperty, value); }
        }

        public Color BorderErrorColor
        {
            get { return (Color)GetValue(BorderErrorColorProperty); }
            set { SetValue(BorderErrorColorProperty, value); }
        }
    }

    /// <summary>
    /// Picker that can show an error border, like CustomEntry.
    /// </summary>
    public class CustomPicker : Picker
    {
        public static readonly BindableProperty IsBorderErrorVisibleProperty =
            BindableProperty.Create(nameof(IsBorderErrorVisible), typeof(bool), typeof(CustomPicker), false);

        public static readonly BindableProperty ErrorTextProperty =
            BindableProperty.Create(nameof(ErrorText), typeof(string), typeof(CustomPicker), string.Empty);

        public static readonly BindableProperty BorderErrorColorProperty =
            BindableProperty.Create(nameof(BorderErrorColor), typeof(Color), typeof(CustomPicker), Color.Red);

        public bool IsBorderErrorVisible
        {
            get { return (bool)GetValue(IsBorderErrorVisibleProperty); }
            set { SetValue(IsBorderErrorVisibleProperty, value); }
        }

        public string ErrorText
        {
            get { return (string)GetValue(ErrorTextProperty); }
            set { SetValue(ErrorTextProperty, value); }
        }

        public Color BorderErrorColor
        {
            get { return (Color)GetValue(BorderErrorColorProperty); }
            set { SetValue(BorderErrorColorProperty, value); }
        }
    }

    /// <summary>
    /// DatePicker whose value can be blank. NullableDate null shows EmptyStateText in place of the
    /// date while Date keeps its last value; a date set in NullableDate goes into Date, and every
    /// Date change (the user's pick, a binding, a moved MinimumDate) goes into NullableDate and
    /// runs the DateChanged command.
    /// </summary>
    public class CustomDatePicker : DatePicker
    {
        public static readonly BindableProperty NullableDateProperty =
            BindableProperty.Create(nameof(NullableDate), typeof(DateTime?), typeof(CustomDatePicker), null, BindingMode.TwoWay);

        public static readonly BindableProperty EmptyStateTextProperty =
            BindableProperty.Create(nameof(EmptyStateText), typeof(string), typeof(CustomDatePicker), string.Empty);

        public static readonly BindableProperty IsBorderErrorVisibleProperty =
            BindableProperty.Create(nameof(IsBorderErrorVisible), typeof(bool), typeof(CustomDatePicker), false);

        public static readonly BindableProperty DateChangedProperty =
            BindableProperty.Create(nameof(DateChanged), typeof(ICommand), typeof(CustomDatePicker), null);

        // The caller's Format, kept while Format shows the empty text instead.
        private string _format;

        public CustomDatePicker()
        {
            NullableDate = Date;
        }

        public DateTime? NullableDate
        {
            get { return (DateTime?)GetValue(NullableDateProperty); }
            set { SetValue(NullableDateProperty, value); }
        }

        public string EmptyStateText
        {
            get { return (string)GetValue(EmptyStateTextProperty); }
            set { SetValue(EmptyStateTextProperty, value); }
        }

        public bool IsBorderErrorVisible
        {
            get { return (bool)GetValue(IsBorderErrorVisibleProperty); }
            set { SetValue(IsBorderErrorVisibleProperty, value); }
        }

        public ICommand DateChanged
        {
            get { return (ICommand)GetValue(DateChangedProperty); }
            set { SetValue(DateChangedProperty, value); }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == DateProperty.PropertyName)
            {
                NullableDate = Date;
                RunDateChanged();
            }
            else if (propertyName == IsFocusedProperty.PropertyName && !IsFocused && NullableDate == null)
            {
                // The picker was closed on the date it already held, which raises no Date change.
                NullableDate = Date;
                RunDateChanged();
            }
            else if (propertyName == NullableDateProperty.PropertyName)
            {
                if (NullableDate.HasValue)
                {
                    Date = NullableDate.Value;
                    IsBorderErrorVisible = false;
                }
                UpdateFormat();
            }
            else if (propertyName == EmptyStateTextProperty.PropertyName)
            {
                UpdateFormat();
            }
        }

        private void RunDateChanged()
        {
            if (DateChanged != null && DateChanged.CanExecute(Date))
            {
                DateChanged.Execute(Date);
            }
        }

        private void UpdateFormat()
        {
            if (NullableDate == null)
            {
                if (_format == null)
                {
                    _format = Format;
                }
                // A quoted literal shows as itself; '' shows nothing.
                Format = "'" + EmptyStateText + "'";
            }
            else if (_format != null)
            {
                string format = _format;
                _format = null;
                Format = format;
            }
        }
    }

    /// <summary>
    /// Ring filled to Progress (0 to 1) in RingProgressColor over a RingBaseColor track, drawn by a
    /// platform renderer. Setting AnimatedProgress moves Progress to the new value over
    /// AnimationLength milliseconds with AnimationEasing (linear when null).
    /// </summary>
    public class ProgressRing : View
    {
        public static readonly BindableProperty RingThicknessProperty =
            BindableProperty.Create(nameof(RingThickness), typeof(double), typeof(ProgressRing), 5.0);

        public static readonly BindableProperty RingBaseColorProperty =
            BindableProperty.Create(nameof(RingBaseColor), typeof(Color), typeof(ProgressRing), Color.LightGray);

        public static readonly BindableProperty RingProgressColorProperty =
            BindableProperty.Create(nameof(RingProgressColor), typeof(Color), typeof(ProgressRing), Color.Accent);

        public static readonly BindableProperty AnimationLengthProperty =
            BindableProperty.Create(nameof(AnimationLength), typeof(uint), typeof(ProgressRing), 250u);

        public static readonly BindableProperty AnimationEasingProperty =
            BindableProperty.Create(nameof(AnimationEasing), typeof(Easing), typeof(ProgressRing), Easing.Linear);

        public static readonly BindableProperty ProgressProperty =
            BindableProperty.Create(nameof(Progress), typeof(double), typeof(ProgressRing), 0.0);

        private double _animatedProgress;

        public double RingThickness
        {
            get { return (double)GetValue(RingThicknessProperty); }
            set { SetValue(RingThicknessProperty, value); }
        }

        public Color RingBaseColor
        {
            get { return (Color)GetValue(RingBaseColorProperty); }
            set { SetValue(RingBaseColorProperty, value); }
        }

        public Color RingProgressColor
        {
            get { return (Color)GetValue(RingProgressColorProperty); }
            set { SetValue(RingProgressColorProperty, value); }
        }

        public uint AnimationLength
        {
            get { return (uint)GetValue(AnimationLengthProperty); }
            set { SetValue(AnimationLengthProperty, value); }
        }

        public Easing AnimationEasing
        {
            get { return (Easing)GetValue(AnimationEasingProperty); }
            set { SetValue(AnimationEasingProperty, value); }
        }

        public double Progress
        {
            get { return (double)GetValue(ProgressProperty); }
            set { SetValue(ProgressProperty, value); }
        }

        /// <summary>
        /// The value Progress is animating to. A new value restarts the animation from where
        /// Progress is now.
        /// </summary>
        public double AnimatedProgress
        {
            get { return _animatedProgress; }
            set
            {
                _animatedProgress = value;
                // Animate stops a running animation of the same name first; a null easing is linear.
                this.Animate(nameof(AnimatedProgress), v => Progress = v, Progress, value, 16, AnimationLength, AnimationEasing);
            }
        }
    }
}
