/*
 * Holds one menu entry: a numeric id, a display title, an icon name and the page type to open.
 */
namespace ZalbeVex.Shared.Views
{
    using System;

    using Xamarin.Forms;

    public class MainPageMenuItem
    {
        public MainPageMenuItem()
        {
        }

        public int Id { get; set; }

        public string Title { get; set; }

        public string Icon { get; set; }

        public Type TargetType { get; set; }
    }
}
