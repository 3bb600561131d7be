// Stand-in for Microcharts 0.9 (not served here): the chart data model the app
// fills in; drawing is renderer-side in the real package.
using System.Collections.Generic;
using SkiaSharp;

namespace Microcharts
{
    public class Entry
    {
        public Entry(float value)
        {
            Value = value;
        }

        public float Value { get; }

        public SKColor Color { get; set; }

        public string Label { get; set; }

        public string ValueLabel { get; set; }
    }

    public abstract class Chart
    {
        protected Chart()
        {
            Entries = new List<Entry>();
            LabelTextSize = 16;
        }

        public IEnumerable<Entry> Entries { get; set; }

        public float LabelTextSize { get; set; }
    }

    public class DonutChart : Chart
    {
    }
}
