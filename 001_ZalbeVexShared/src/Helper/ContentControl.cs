/*
 * A ContentView whose displayed view is built from a bindable DataTemplate. Each time
 * ContentTemplate changes, a new view is created from it and set as Content, and clearing the
 * template clears the content.
 */
using Xamarin.Forms;

namespace ZalbeVex.Shared.Helper
{
    public class ContentControl : ContentView
    {
        public static readonly BindableProperty ContentTemplateProperty = BindableProperty.Create<ContentControl, DataTemplate>(x => x.ContentTemplate,
        null, defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnContentTemplateChanged);

        private static void OnContentTemplateChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var ContentControl = (ContentControl)bindable;

            var contentTemplate = ContentControl.ContentTemplate;
            if (contentTemplate != null)
            {
                // The cast requires the template's root to be a View; any other root throws
                // InvalidCastException.
                var content = (View)contentTemplate.CreateContent();
                ContentControl.Content = content;
            }
            else ContentControl.Content = null;
        }

        public DataTemplate ContentTemplate
        {
            get { return (DataTemplate)GetValue(ContentTemplateProperty); }
            set { SetValue(ContentTemplateProperty, value); }
        }
    }
}
