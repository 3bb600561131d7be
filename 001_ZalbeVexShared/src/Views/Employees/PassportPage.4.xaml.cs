using System;

using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZalbeVex.Shared.Helper;


namespace ZalbeVex.Shared.Views.Employees {
    public partial class PassportPage : BasePage {

        private sealed partial class VisaItemTemplate {

            /// <summary>
            /// Builds one visa card and returns it as the cell for a single list item. Every
            /// control is created up front so that each markup-extension lookup below can be handed
            /// the full chain of parents it sits in. The tree is a CustomViewCell holding a Frame,
            /// which holds an AbsoluteLayout with two children: a vertical stack of four label
            /// rows, and a small horizontal stack with the edit and delete icons. Each call builds
            /// a fresh tree, so no control is shared between cards.
            /// </summary>
            internal global::System.Object LoadDataTemplate() {
                global::Xamarin.Forms.Xaml.StaticResourceExtension staticresource1 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
                global::Xamarin.Forms.Label label2 = new global::Xamarin.Forms.Label();
                global::Xamarin.Forms.Xaml.StaticResourceExtension staticresource3 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
                global::Xamarin.Forms.Xaml.ReferenceExtension referenceextension4 = new global::Xamarin.Forms.Xaml.ReferenceExtension();
                global::Xamarin.Forms.Xaml.BindingExtension bindingextension5 = new global::Xamarin.Forms.Xaml.BindingExtension();
                global::Xamarin.Forms.Label label6 = new global::Xamarin.Forms.Label();
                global::Xamarin.Forms.StackLayout stacklayout7 = new global::Xamarin.Forms.StackLayout();
                global::Xamarin.Forms.Label label8 = new global::Xamarin.Forms.Label();
                global::Xamarin.Forms.Xaml.StaticResourceExtension staticresource9 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
                global::Xamarin.Forms.Xaml.ReferenceExtension referenceextension10 = new global::Xamarin.Forms.Xaml.ReferenceExtension();
                global::Xamarin.Forms.Xaml.BindingExtension bindingextension11 = new global::Xamarin.Forms.Xaml.BindingExtension();
                global::Xamarin.Forms.Label label12 = new global::Xamarin.Forms.Label();
                global::Xamarin.Forms.StackLayout stacklayout13 = new global::Xamarin.Forms.StackLayout();
                global::Xamarin.Forms.Label label14 = new global::Xamarin.Forms.Label();
                global::Xamarin.Forms.Xaml.StaticResourceExtension staticresource15 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
                global::Xamarin.Forms.Xaml.BindingExtension bindingextension16 = new global::Xamarin.Forms.Xaml.BindingExtension();
                global::Xamarin.Forms.Label label17 = new global::Xamarin.Forms.Label();
                global::Xamarin.Forms.StackLayout stacklayout18 = new global::Xamarin.Forms.StackLayout();
                global::Xamarin.Forms.Label label19 = new global::Xamarin.Forms.Label();
                global::Xamarin.Forms.Xaml.StaticResourceExtension staticresource20 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
                global::Xamarin.Forms.Xaml.BindingExtension bindingextension21 = new global::Xamarin.Forms.Xaml.BindingExtension();
                global::Xamarin.Forms.Label label22 = new global::Xamarin.Forms.Label();
                global::Xamarin.Forms.StackLayout stacklayout23 = new global::Xamarin.Forms.StackLayout();
                global::Xamarin.Forms.StackLayout stacklayout24 = new global::Xamarin.Forms.StackLayout();
                global::Xamarin.Forms.Xaml.StaticResourceExtension staticresource25 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
                global::Xamarin.Forms.Xaml.BindingExtension bindingextension26 = new global::Xamarin.Forms.Xaml.BindingExtension();
                global::Xamarin.Forms.TapGestureRecognizer tapgesturerecognizer27 = new global::Xamarin.Forms.TapGestureRecognizer();
                global::Xamarin.Forms.Label label28 = new global::Xamarin.Forms.Label();
                global::Xamarin.Forms.Xaml.StaticResourceExtension staticresource29 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
                global::Xamarin.Forms.Xaml.BindingExtension bindingextension30 = new global::Xamarin.Forms.Xaml.BindingExtension();
                global::Xamarin.Forms.TapGestureRecognizer tapgesturerecognizer31 = new global::Xamarin.Forms.TapGestureRecognizer();
                global::Xamarin.Forms.Label label32 = new global::Xamarin.Forms.Label();
                global::Xamarin.Forms.StackLayout stacklayout33 = new global::Xamarin.Forms.StackLayout();
                global::Xamarin.Forms.AbsoluteLayout absolutelayout34 = new global::Xamarin.Forms.AbsoluteLayout();
                global::Xamarin.Forms.Frame frame35 = new global::Xamarin.Forms.Frame();
                global::ZalbeVex.Shared.Helper.CustomViewCell otherViewCell36 = new global::ZalbeVex.Shared.Helper.CustomViewCell();
                // All controls of one card share this single name scope. Names used in x:Reference
                // are resolved against it, and each card has its own copy because a new scope is
                // created on every call.
                global::Xamarin.Forms.Internals.NameScope namescope0 = new global::Xamarin.Forms.Internals.NameScope();
                global::Xamarin.Forms.Internals.NameScope.SetNameScope(otherViewCell36, namescope0);
                global::Xamarin.Forms.Internals.NameScope.SetNameScope(frame35, namescope0);
                global::Xamarin.Forms.Internals.NameScope.SetNameScope(absolutelayout34, namescope0);
                global::Xamarin.Forms.Internals.NameScope.SetNameScope(stacklayout33, namescope0);
                global::Xamarin.Forms.Internals.NameScope.SetNameScope(stacklayout7, namescope0);
                global::Xamarin.Forms.Internals.NameScope.SetNameScope(label2, namescope0);
                global::Xamarin.Forms.Internals.NameScope.SetNameScope(label6, namescope0);
                global::Xamarin.Forms.Internals.NameScope.SetNameScope(stacklayout13, namescope0);
                global::Xamarin.Forms.Internals.NameScope.SetNameScope(label8, namescope0);
                global::Xamarin.Forms.Internals.NameScope.SetNameScope(label12, namescope0);
                global::Xamarin.Forms.Internals.NameScope.SetNameScope(stacklayout18, namescope0);
                global::Xamarin.Forms.Internals.NameScope.SetNameScope(label14, namescope0);
                global::Xamarin.Forms.Internals.NameScope.SetNameScope(label17, namescope0);
                global::Xamarin.Forms.Internals.NameScope.SetNameScope(stacklayout23, namescope0);
                global::Xamarin.Forms.Internals.NameScope.SetNameScope(label19, namescope0);
                global::Xamarin.Forms.Internals.NameScope.SetNameScope(label22, namescope0);
                global::Xamarin.Forms.Internals.NameScope.SetNameScope(stacklayout24, namescope0);
                global::Xamarin.Forms.Internals.NameScope.SetNameScope(label28, namescope0);
                global::Xamarin.Forms.Internals.NameScope.SetNameScope(tapgesturerecognizer27, namescope0);
                global::Xamarin.Forms.Internals.NameScope.SetNameScope(label32, namescope0);
                global::Xamarin.Forms.Internals.NameScope.SetNameScope(tapgesturerecognizer31, namescope0);
                staticresource1.Key = "ListViewBgDefault";
                global::Xamarin.Forms.Xaml.StaticResourceExtension __ctx9 = staticresource1;
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider serviceProvider = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __cctx1 = serviceProvider;
                global::System.Type targetTypeConverter0 = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
                // parentValues holds the objects above this template, and the whole chain is
                // passed to the StaticResource lookup. A key such as ListViewBgDefault is found by
                // walking from the cell outward through those parents, so the resource must be
                // declared on the page or in an enclosing resource dictionary. If it is not,
                // ProvideValue throws while the card is built.
                int length1 = parentValues.Length;
                // The array is the parent chain with the target object first. Here the target is
                // the cell itself, so one slot is added in front: with three parent values the
                // array has 4 entries, the cell at index 0 and the parents at 1 to 3.
                object[] objectAndParents2 = new object[length1 + 1];
                global::System.Array.Copy(parentValues, 0, objectAndParents2, 1, length1);
                objectAndParents2[0] = otherViewCell36;
                __cctx1.Add(targetTypeConverter0, new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(objectAndParents2, global::ZalbeVex.Shared.Helper.CustomViewCell.SelectedBackgroundColorProperty));
                __cctx1.Add(typeof(global::Xamarin.Forms.Xaml.Internals.INameScopeProvider), new global::Xamarin.Forms.Xaml.Internals.NameScopeProvider { NameScope = namescope0 });
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __rootsp0 = __cctx1;
                global::System.Type resolverTypeConverter1 = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
                global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver xmlnamespaceManager2 = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
                xmlnamespaceManager2.Add("", "http://xamarin.com/schemas/2014/forms");
                xmlnamespaceManager2.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
                xmlnamespaceManager2.Add("ex", "clr-namespace:ZalbeVex.Shared.Views;assembly=ZalbeVex.Shared");
                xmlnamespaceManager2.Add("local", "clr-namespace:ZalbeVex.Shared.Helper;assembly=ZalbeVex.Shared");
                xmlnamespaceManager2.Add("controls", "clr-namespace:ZalbeVex.Shared.Helper.CustomControls;assembly=ZalbeVex.Shared");
                __rootsp0.Add(resolverTypeConverter1, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(xmlnamespaceManager2, typeof(global::ZalbeVex.Shared.Views.Employees.PassportPage).GetTypeInfo().Assembly));
                __cctx1.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(60, 56)));
                // The result is cast straight to Color, so ListViewBgDefault must hold a Color. A
                // resource of any other type throws InvalidCastException when the card is created,
                // not when the page loads.
                object __object37 = ((global::Xamarin.Forms.Xaml.IMarkupExtension)__ctx9).ProvideValue(__cctx1);
                // SelectedBackgroundColor is a property of CustomViewCell and is set from the
                // resource before any content is built.
                otherViewCell36.SelectedBackgroundColor = (global::Xamarin.Forms.Color)__object37;
                // A uniform 5-unit margin on every side of the card.
                frame35.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(5));
                stacklayout33.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
                // The rectangle is (x 0, y 0, width 1, height 140). With PositionProportional and
                // WidthProportional, x and y are fractions and the width of 1 means the full card
                // width, while the height stays at a fixed 140 units. The four rows must fit
                // inside that height.
                stacklayout33.SetValue(global::Xamarin.Forms.AbsoluteLayout.LayoutBoundsProperty, new global::Xamarin.Forms.Rectangle(0, 0, 1, 140));
                // These flags decide how the numbers in the bounds above are read. Changing them
                // changes whether each value is a fraction or a fixed size.
                stacklayout33.SetValue(global::Xamarin.Forms.AbsoluteLayout.LayoutFlagsProperty, global::Xamarin.Forms.AbsoluteLayoutFlags.PositionProportional | global::Xamarin.Forms.AbsoluteLayoutFlags.WidthProportional);
                // Each row gets a 5-unit margin and lays its caption and value side by side.
                stacklayout7.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(5));
                // StartAndExpand left-aligns the row and lets it take the leftover width in the
                // column.
                stacklayout7.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.StartAndExpand);
                stacklayout7.SetValue(global::Xamarin.Forms.StackLayout.OrientationProperty, global::Xamarin.Forms.StackOrientation.Horizontal);
                label2.SetValue(global::Xamarin.Forms.Label.TextProperty, "Country");
                label2.SetValue(global::Xamarin.Forms.Label.VerticalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
                // Captions use a bold, medium-size font so they stand apart from the bound values
                // next to them.
                label2.SetValue(global::Xamarin.Forms.Label.FontProperty, new global::Xamarin.Forms.FontTypeConverter().ConvertFromInvariantString("Bold,Medium"));
                stacklayout7.Children.Add(label2);
                // The Country row's converter is resolved first, then its parameter, then its
                // path, because the binding is built from all three at once below.
                staticresource3.Key = "CodesConverter";
                global::Xamarin.Forms.Xaml.StaticResourceExtension __ctx10 = staticresource3;
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __cctx2 = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __cctx3 = __cctx2;
                global::System.Type targetTypeConverter1 = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
                int length2 = parentValues.Length;
                // The target here is the Binding for the Country label, nested six levels deep:
                // binding, label, row stack, column stack, absolute layout, frame, cell. That is 7
                // leading slots, so with three parent values the array holds 10 entries and the
                // copied parents start at index 7. If a layout level is added or removed, these
                // counts and the slot assignments below must change together.
                object[] objectAndParents3 = new object[length2 + 7];
                global::System.Array.Copy(parentValues, 0, objectAndParents3, 7, length2);
                objectAndParents3[0] = bindingextension5;
                objectAndParents3[1] = label6;
                objectAndParents3[2] = stacklayout7;
                objectAndParents3[3] = stacklayout33;
                objectAndParents3[4] = absolutelayout34;
                objectAndParents3[5] = frame35;
                objectAndParents3[6] = otherViewCell36;
                // The property being filled is the Binding's Converter, looked up by name through
                // reflection. It is not a bindable property, so the provider is given the
                // PropertyInfo instead.
                __cctx3.Add(targetTypeConverter1, new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(objectAndParents3, typeof(global::Xamarin.Forms.Xaml.BindingExtension).GetRuntimeProperty("Converter")));
                __cctx2.Add(typeof(global::Xamarin.Forms.Xaml.Internals.INameScopeProvider), new global::Xamarin.Forms.Xaml.Internals.NameScopeProvider { NameScope = namescope0 });
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __rootsp1 = __cctx2;
                global::System.Type resolverTypeConverter2 = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
                global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver xmlnamespaceManager3 = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
                xmlnamespaceManager3.Add("", "http://xamarin.com/schemas/2014/forms");
                xmlnamespaceManager3.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
                xmlnamespaceManager3.Add("ex", "clr-namespace:ZalbeVex.Shared.Views;assembly=ZalbeVex.Shared");
                xmlnamespaceManager3.Add("local", "clr-namespace:ZalbeVex.Shared.Helper;assembly=ZalbeVex.Shared");
                xmlnamespaceManager3.Add("controls", "clr-namespace:ZalbeVex.Shared.Helper.CustomControls;assembly=ZalbeVex.Shared");
                __rootsp1.Add(resolverTypeConverter2, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(xmlnamespaceManager3, typeof(global::ZalbeVex.Shared.Views.Employees.PassportPage).GetTypeInfo().Assembly));
                __cctx2.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(66, 60)));
                object __object38 = ((global::Xamarin.Forms.Xaml.IMarkupExtension)__ctx10).ProvideValue(__cctx2);
                // CodesConverter must resolve to an IValueConverter, or this cast fails for every
                // card.
                bindingextension5.Converter = (global::Xamarin.Forms.IValueConverter)__object38;
                // x:Reference by name is resolved through namescope0, which only holds the
                // controls registered above. If no element named CodesList is reachable from this
                // scope, the lookup fails. The object found is passed to the converter as its
                // parameter, so the country text depends on what that converter does with it.
                referenceextension4.Name = "CodesList";
                global::Xamarin.Forms.Xaml.ReferenceExtension __ctx11 = referenceextension4;
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __cctx4 = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __cctx5 = __cctx4;
                global::System.Type targetTypeConverter2 = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
                int length3 = parentValues.Length;
                object[] objectAndParents4 = new object[length3 + 7];
                global::System.Array.Copy(parentValues, 0, objectAndParents4, 7, length3);
                objectAndParents4[0] = bindingextension5;
                objectAndParents4[1] = label6;
                objectAndParents4[2] = stacklayout7;
                objectAndParents4[3] = stacklayout33;
                objectAndParents4[4] = absolutelayout34;
                objectAndParents4[5] = frame35;
                objectAndParents4[6] = otherViewCell36;
                __cctx5.Add(targetTypeConverter2, new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(objectAndParents4, typeof(global::Xamarin.Forms.Xaml.BindingExtension).GetRuntimeProperty("ConverterParameter")));
                __cctx4.Add(typeof(global::Xamarin.Forms.Xaml.Internals.INameScopeProvider), new global::Xamarin.Forms.Xaml.Internals.NameScopeProvider { NameScope = namescope0 });
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __rootsp2 = __cctx4;
                global::System.Type resolverTypeConverter3 = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
                global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver xmlnamespaceManager4 = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
                xmlnamespaceManager4.Add("", "http://xamarin.com/schemas/2014/forms");
                xmlnamespaceManager4.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
                xmlnamespaceManager4.Add("ex", "clr-namespace:ZalbeVex.Shared.Views;assembly=ZalbeVex.Shared");
                xmlnamespaceManager4.Add("local", "clr-namespace:ZalbeVex.Shared.Helper;assembly=ZalbeVex.Shared");
                xmlnamespaceManager4.Add("controls", "clr-namespace:ZalbeVex.Shared.Helper.CustomControls;assembly=ZalbeVex.Shared");
                __rootsp2.Add(resolverTypeConverter3, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(xmlnamespaceManager4, typeof(global::ZalbeVex.Shared.Views.Employees.PassportPage).GetTypeInfo().Assembly));
                __cctx5.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(66, 60)));
                object __object39 = ((global::Xamarin.Forms.Xaml.IMarkupExtension)__ctx11).ProvideValue(__cctx5);
                bindingextension5.ConverterParameter = __object39;
                bindingextension5.Path = "Country";
                // The binding is materialised only after Converter, ConverterParameter and Path
                // are all set. Reordering these lines would freeze a binding that lacks its
                // converter or parameter.
                global::Xamarin.Forms.BindingBase __binding40 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)bindingextension5).ProvideValue(null);
                // No Source is given, so the binding resolves Country against the cell's
                // BindingContext, which is the visa item the list supplies for this row.
                label6.SetBinding(global::Xamarin.Forms.Label.TextProperty, __binding40);
                label6.SetValue(global::Xamarin.Forms.Label.VerticalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
                stacklayout7.Children.Add(label6);
                stacklayout33.Children.Add(stacklayout7);
                stacklayout13.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(5));
                stacklayout13.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.StartAndExpand);
                stacklayout13.SetValue(global::Xamarin.Forms.StackLayout.OrientationProperty, global::Xamarin.Forms.StackOrientation.Horizontal);
                // Each caption is fixed text. Only the value label next to it is bound.
                label8.SetValue(global::Xamarin.Forms.Label.TextProperty, "Visa Type");
                label8.SetValue(global::Xamarin.Forms.Label.VerticalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
                label8.SetValue(global::Xamarin.Forms.Label.FontProperty, new global::Xamarin.Forms.FontTypeConverter().ConvertFromInvariantString("Bold,Medium"));
                stacklayout13.Children.Add(label8);
                staticresource9.Key = "CodesConverter";
                global::Xamarin.Forms.Xaml.StaticResourceExtension __ctx12 = staticresource9;
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __cctx6 = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __cctx7 = __cctx6;
                global::System.Type targetTypeConverter3 = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
                int length4 = parentValues.Length;
                // Same 7-slot parent layout as the Country binding, but rooted at the Visa Type
                // row (label12 in stacklayout13).
                object[] objectAndParents5 = new object[length4 + 7];
                global::System.Array.Copy(parentValues, 0, objectAndParents5, 7, length4);
                objectAndParents5[0] = bindingextension11;
                objectAndParents5[1] = label12;
                objectAndParents5[2] = stacklayout13;
                objectAndParents5[3] = stacklayout33;
                objectAndParents5[4] = absolutelayout34;
                objectAndParents5[5] = frame35;
                objectAndParents5[6] = otherViewCell36;
                __cctx7.Add(targetTypeConverter3, new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(objectAndParents5, typeof(global::Xamarin.Forms.Xaml.BindingExtension).GetRuntimeProperty("Converter")));
                __cctx6.Add(typeof(global::Xamarin.Forms.Xaml.Internals.INameScopeProvider), new global::Xamarin.Forms.Xaml.Internals.NameScopeProvider { NameScope = namescope0 });
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __rootsp3 = __cctx6;
                global::System.Type resolverTypeConverter4 = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
                global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver xmlnamespaceManager5 = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
                xmlnamespaceManager5.Add("", "http://xamarin.com/schemas/2014/forms");
                xmlnamespaceManager5.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
                xmlnamespaceManager5.Add("ex", "clr-namespace:ZalbeVex.Shared.Views;assembly=ZalbeVex.Shared");
                xmlnamespaceManager5.Add("local", "clr-namespace:ZalbeVex.Shared.Helper;assembly=ZalbeVex.Shared");
                xmlnamespaceManager5.Add("controls", "clr-namespace:ZalbeVex.Shared.Helper.CustomControls;assembly=ZalbeVex.Shared");
                __rootsp3.Add(resolverTypeConverter4, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(xmlnamespaceManager5, typeof(global::ZalbeVex.Shared.Views.Employees.PassportPage).GetTypeInfo().Assembly));
                // The line info only feeds error messages that point back to the markup position;
                // it does not affect what is resolved.
                __cctx6.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(72, 60)));
                object __object41 = ((global::Xamarin.Forms.Xaml.IMarkupExtension)__ctx12).ProvideValue(__cctx6);
                bindingextension11.Converter = (global::Xamarin.Forms.IValueConverter)__object41;
                // Visa Type uses the same converter and the same CodesList parameter as Country.
                // Only the bound path differs, so both fields are translated by one lookup.
                referenceextension10.Name = "CodesList";
                global::Xamarin.Forms.Xaml.ReferenceExtension __ctx13 = referenceextension10;
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __cctx8 = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __cctx9 = __cctx8;
                global::System.Type targetTypeConverter4 = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
                int length5 = parentValues.Length;
                object[] objectAndParents6 = new object[length5 + 7];
                global::System.Array.Copy(parentValues, 0, objectAndParents6, 7, length5);
                objectAndParents6[0] = bindingextension11;
                objectAndParents6[1] = label12;
                objectAndParents6[2] = stacklayout13;
                objectAndParents6[3] = stacklayout33;
                objectAndParents6[4] = absolutelayout34;
                objectAndParents6[5] = frame35;
                objectAndParents6[6] = otherViewCell36;
                __cctx9.Add(targetTypeConverter4, new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(objectAndParents6, typeof(global::Xamarin.Forms.Xaml.BindingExtension).GetRuntimeProperty("ConverterParameter")));
                __cctx8.Add(typeof(global::Xamarin.Forms.Xaml.Internals.INameScopeProvider), new global::Xamarin.Forms.Xaml.Internals.NameScopeProvider { NameScope = namescope0 });
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __rootsp4 = __cctx8;
                global::System.Type resolverTypeConverter5 = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
                global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver xmlnamespaceManager6 = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
                xmlnamespaceManager6.Add("", "http://xamarin.com/schemas/2014/forms");
                xmlnamespaceManager6.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
                xmlnamespaceManager6.Add("ex", "clr-namespace:ZalbeVex.Shared.Views;assembly=ZalbeVex.Shared");
                xmlnamespaceManager6.Add("local", "clr-namespace:ZalbeVex.Shared.Helper;assembly=ZalbeVex.Shared");
                xmlnamespaceManager6.Add("controls", "clr-namespace:ZalbeVex.Shared.Helper.CustomControls;assembly=ZalbeVex.Shared");
                __rootsp4.Add(resolverTypeConverter5, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(xmlnamespaceManager6, typeof(global::ZalbeVex.Shared.Views.Employees.PassportPage).GetTypeInfo().Assembly));
                __cctx9.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(72, 60)));
                object __object42 = ((global::Xamarin.Forms.Xaml.IMarkupExtension)__ctx13).ProvideValue(__cctx9);
                bindingextension11.ConverterParameter = __object42;
                // The binding reads the VisaType property of the visa item. A rename on the model
                // silently leaves this label empty, because binding failures do not throw.
                bindingextension11.Path = "VisaType";
                global::Xamarin.Forms.BindingBase __binding43 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)bindingextension11).ProvideValue(null);
                label12.SetBinding(global::Xamarin.Forms.Label.TextProperty, __binding43);
                label12.SetValue(global::Xamarin.Forms.Label.VerticalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
                stacklayout13.Children.Add(label12);
                stacklayout33.Children.Add(stacklayout13);
                stacklayout18.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(5));
                stacklayout18.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.StartAndExpand);
                stacklayout18.SetValue(global::Xamarin.Forms.StackLayout.OrientationProperty, global::Xamarin.Forms.StackOrientation.Horizontal);
                // The issue-date row follows the same caption-plus-value pattern as the rows above
                // it.
                label14.SetValue(global::Xamarin.Forms.Label.TextProperty, "Visa Issue Date");
                label14.SetValue(global::Xamarin.Forms.Label.VerticalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
                label14.SetValue(global::Xamarin.Forms.Label.FontProperty, new global::Xamarin.Forms.FontTypeConverter().ConvertFromInvariantString("Bold,Medium"));
                stacklayout18.Children.Add(label14);
                // Issue date and expiry date both go through DateConverter. That resource must
                // exist and be an IValueConverter, or card creation throws at the cast below.
                staticresource15.Key = "DateConverter";
                global::Xamarin.Forms.Xaml.StaticResourceExtension __ctx14 = staticresource15;
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __cctx10 = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __cctx11 = __cctx10;
                global::System.Type targetTypeConverter5 = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
                int length6 = parentValues.Length;
                // Same 7-slot parent layout, rooted at the issue-date row.
                object[] objectAndParents7 = new object[length6 + 7];
                global::System.Array.Copy(parentValues, 0, objectAndParents7, 7, length6);
                objectAndParents7[0] = bindingextension16;
                objectAndParents7[1] = label17;
                objectAndParents7[2] = stacklayout18;
                objectAndParents7[3] = stacklayout33;
                objectAndParents7[4] = absolutelayout34;
                objectAndParents7[5] = frame35;
                objectAndParents7[6] = otherViewCell36;
                __cctx11.Add(targetTypeConverter5, new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(objectAndParents7, typeof(global::Xamarin.Forms.Xaml.BindingExtension).GetRuntimeProperty("Converter")));
                __cctx10.Add(typeof(global::Xamarin.Forms.Xaml.Internals.INameScopeProvider), new global::Xamarin.Forms.Xaml.Internals.NameScopeProvider { NameScope = namescope0 });
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __rootsp6 = __cctx10;
                global::System.Type resolverTypeConverter6 = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
                global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver xmlnamespaceManager7 = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
                xmlnamespaceManager7.Add("", "http://xamarin.com/schemas/2014/forms");
                xmlnamespaceManager7.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
                xmlnamespaceManager7.Add("ex", "clr-namespace:ZalbeVex.Shared.Views;assembly=ZalbeVex.Shared");
                xmlnamespaceManager7.Add("local", "clr-namespace:ZalbeVex.Shared.Helper;assembly=ZalbeVex.Shared");
                xmlnamespaceManager7.Add("controls", "clr-namespace:ZalbeVex.Shared.Helper.CustomControls;assembly=ZalbeVex.Shared");
                __rootsp6.Add(resolverTypeConverter6, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(xmlnamespaceManager7, typeof(global::ZalbeVex.Shared.Views.Employees.PassportPage).GetTypeInfo().Assembly));
                __cctx10.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(78, 60)));
                object __object44 = ((global::Xamarin.Forms.Xaml.IMarkupExtension)__ctx14).ProvideValue(__cctx10);
                bindingextension16.Converter = (global::Xamarin.Forms.IValueConverter)__object44;
                // No converter parameter is set for dates, so DateConverter receives null as its
                // parameter.
                bindingextension16.Path = "VisaIssueDate";
                global::Xamarin.Forms.BindingBase __binding45 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)bindingextension16).ProvideValue(null);
                label17.SetBinding(global::Xamarin.Forms.Label.TextProperty, __binding45);
                label17.SetValue(global::Xamarin.Forms.Label.VerticalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
                stacklayout18.Children.Add(label17);
                stacklayout33.Children.Add(stacklayout18);
                stacklayout23.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(5));
                stacklayout23.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.StartAndExpand);
                stacklayout23.SetValue(global::Xamarin.Forms.StackLayout.OrientationProperty, global::Xamarin.Forms.StackOrientation.Horizontal);
                // The expiry-date row is the last of the four rows. It still has to fit within the
                // fixed 140-unit height of the column.
                label19.SetValue(global::Xamarin.Forms.Label.TextProperty, "Visa Expiry Date");
                label19.SetValue(global::Xamarin.Forms.Label.VerticalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
                label19.SetValue(global::Xamarin.Forms.Label.FontProperty, new global::Xamarin.Forms.FontTypeConverter().ConvertFromInvariantString("Bold,Medium"));
                stacklayout23.Children.Add(label19);
                staticresource20.Key = "DateConverter";
                global::Xamarin.Forms.Xaml.StaticResourceExtension __ctx15 = staticresource20;
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __cctx12 = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __cctx13 = __cctx12;
                global::System.Type targetTypeConverter6 = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
                int length7 = parentValues.Length;
                // Same 7-slot parent layout, rooted at the expiry-date row.
                object[] objectAndParents8 = new object[length7 + 7];
                global::System.Array.Copy(parentValues, 0, objectAndParents8, 7, length7);
                objectAndParents8[0] = bindingextension21;
                objectAndParents8[1] = label22;
                objectAndParents8[2] = stacklayout23;
                objectAndParents8[3] = stacklayout33;
                objectAndParents8[4] = absolutelayout34;
                objectAndParents8[5] = frame35;
                objectAndParents8[6] = otherViewCell36;
                __cctx13.Add(targetTypeConverter6, new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(objectAndParents8, typeof(global::Xamarin.Forms.Xaml.BindingExtension).GetRuntimeProperty("Converter")));
                __cctx12.Add(typeof(global::Xamarin.Forms.Xaml.Internals.INameScopeProvider), new global::Xamarin.Forms.Xaml.Internals.NameScopeProvider { NameScope = namescope0 });
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __rootsp7 = __cctx12;
                global::System.Type resolverTypeConverter7 = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
                global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver xmlnamespaceManager8 = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
                xmlnamespaceManager8.Add("", "http://xamarin.com/schemas/2014/forms");
                xmlnamespaceManager8.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
                xmlnamespaceManager8.Add("ex", "clr-namespace:ZalbeVex.Shared.Views;assembly=ZalbeVex.Shared");
                xmlnamespaceManager8.Add("local", "clr-namespace:ZalbeVex.Shared.Helper;assembly=ZalbeVex.Shared");
                xmlnamespaceManager8.Add("controls", "clr-namespace:ZalbeVex.Shared.Helper.CustomControls;assembly=ZalbeVex.Shared");
                __rootsp7.Add(resolverTypeConverter7, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(xmlnamespaceManager8, typeof(global::ZalbeVex.Shared.Views.Employees.PassportPage).GetTypeInfo().Assembly));
                __cctx13.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(83, 60)));
                object __object46 = ((global::Xamarin.Forms.Xaml.IMarkupExtension)__ctx15).ProvideValue(__cctx13);
                bindingextension21.Converter = (global::Xamarin.Forms.IValueConverter)__object46;
                // The binding reads VisaExpiryDate, and its formatting is left entirely to
                // DateConverter.
                bindingextension21.Path = "VisaExpiryDate";
                global::Xamarin.Forms.BindingBase __binding47 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)bindingextension21).ProvideValue(null);
                label22.SetBinding(global::Xamarin.Forms.Label.TextProperty, __binding47);
                label22.SetValue(global::Xamarin.Forms.Label.VerticalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
                stacklayout23.Children.Add(label22);
                stacklayout33.Children.Add(stacklayout23);
                // The text column is added to the AbsoluteLayout first, so everything added later
                // is drawn over it.
                absolutelayout34.Children.Add(stacklayout33);
                // This stack is added to the AbsoluteLayout after the text column, so it is drawn
                // on top of it. The icons overlap the right end of the rows instead of taking
                // their own column.
                stacklayout24.SetValue(global::Xamarin.Forms.StackLayout.OrientationProperty, global::Xamarin.Forms.StackOrientation.Horizontal);
                // With two 20-size icons and 20 spacing, the strip fits inside its 80-unit width.
                stacklayout24.SetValue(global::Xamarin.Forms.StackLayout.SpacingProperty, 20d);
                // The rectangle is (x 0.99, y 0, width 80, height 40). Only the position is
                // proportional, so the icon strip is a fixed 80 by 40 box placed at 99% across the
                // free width, which pins it to the right edge at the top.
                stacklayout24.SetValue(global::Xamarin.Forms.AbsoluteLayout.LayoutBoundsProperty, new global::Xamarin.Forms.Rectangle(0.99, 0, 80, 40));
                stacklayout24.SetValue(global::Xamarin.Forms.AbsoluteLayout.LayoutFlagsProperty, global::Xamarin.Forms.AbsoluteLayoutFlags.PositionProportional);
                // A transparent background lets the text rows under the overlapping strip stay
                // visible.
                stacklayout24.SetValue(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, global::Xamarin.Forms.Color.Transparent);
                stacklayout24.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.End);
                // The edit icon's style is looked up with the same key as the delete icon's style.
                staticresource25.Key = "FontAwesome";
                global::Xamarin.Forms.Xaml.StaticResourceExtension __ctx16 = staticresource25;
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __cctx14 = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __cctx15 = __cctx14;
                global::System.Type targetTypeConverter7 = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
                int length8 = parentValues.Length;
                // The icon label is only four levels down (label, icon stack, absolute layout,
                // frame, cell). That gives 5 leading slots, not 7, so the parents are copied from
                // index 5 onward.
                object[] objectAndParents9 = new object[length8 + 5];
                global::System.Array.Copy(parentValues, 0, objectAndParents9, 5, length8);
                objectAndParents9[0] = label28;
                objectAndParents9[1] = stacklayout24;
                objectAndParents9[2] = absolutelayout34;
                objectAndParents9[3] = frame35;
                objectAndParents9[4] = otherViewCell36;
                // The target is the Style property, so FontAwesome must resolve to a Style, not a
                // font-family string. The cast below fails otherwise.
                __cctx15.Add(targetTypeConverter7, new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(objectAndParents9, global::Xamarin.Forms.VisualElement.StyleProperty));
                __cctx14.Add(typeof(global::Xamarin.Forms.Xaml.Internals.INameScopeProvider), new global::Xamarin.Forms.Xaml.Internals.NameScopeProvider { NameScope = namescope0 });
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __rootsp8 = __cctx14;
                global::System.Type resolverTypeConverter8 = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
                global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver xmlnamespaceManager9 = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
                xmlnamespaceManager9.Add("", "http://xamarin.com/schemas/2014/forms");
                xmlnamespaceManager9.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
                xmlnamespaceManager9.Add("ex", "clr-namespace:ZalbeVex.Shared.Views;assembly=ZalbeVex.Shared");
                xmlnamespaceManager9.Add("local", "clr-namespace:ZalbeVex.Shared.Helper;assembly=ZalbeVex.Shared");
                xmlnamespaceManager9.Add("controls", "clr-namespace:ZalbeVex.Shared.Helper.CustomControls;assembly=ZalbeVex.Shared");
                __rootsp8.Add(resolverTypeConverter8, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(xmlnamespaceManager9, typeof(global::ZalbeVex.Shared.Views.Employees.PassportPage).GetTypeInfo().Assembly));
                __cctx15.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(89, 56)));
                object __object48 = ((global::Xamarin.Forms.Xaml.IMarkupExtension)__ctx16).ProvideValue(__cctx15);
                // The style is applied before Text and TextColor are set. Values set directly on
                // the label override anything the style sets for the same properties.
                label28.Style = (global::Xamarin.Forms.Style)__object48;
                // The character only renders as an icon if the font from the FontAwesome style is
                // available on the device. Otherwise a placeholder glyph is shown.
                label28.SetValue(global::Xamarin.Forms.Label.TextProperty, "\uf040");
                // The colour is given as RGBA fractions in the 0 to 1 range with alpha 1, so it is
                // fully opaque.
                label28.SetValue(global::Xamarin.Forms.Label.TextColorProperty, new global::Xamarin.Forms.Color(0.07058823853731155, 0.24313725531101227, 0.34117648005485535, 1));
                global::Xamarin.Forms.Label __label0 = label28;
                global::Xamarin.Forms.BindableProperty __property0 = global::Xamarin.Forms.Label.FontSizeProperty;
                global::Xamarin.Forms.FontSizeConverter __converter0 = new global::Xamarin.Forms.FontSizeConverter();
                // The font size is converted from text through FontSizeConverter. "20" parses as a
                // plain number, and a named size such as "Large" would also be accepted.
                string __value0 = "20";
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __cctx16 = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __cctx17 = __cctx16;
                global::System.Type targetTypeConverter8 = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
                int length9 = parentValues.Length;
                object[] objectAndParents10 = new object[length9 + 5];
                global::System.Array.Copy(parentValues, 0, objectAndParents10, 5, length9);
                objectAndParents10[0] = label28;
                objectAndParents10[1] = stacklayout24;
                objectAndParents10[2] = absolutelayout34;
                objectAndParents10[3] = frame35;
                objectAndParents10[4] = otherViewCell36;
                __cctx17.Add(targetTypeConverter8, new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(objectAndParents10, global::Xamarin.Forms.Label.FontSizeProperty));
                __cctx16.Add(typeof(global::Xamarin.Forms.Xaml.Internals.INameScopeProvider), new global::Xamarin.Forms.Xaml.Internals.NameScopeProvider { NameScope = namescope0 });
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __rootsp9 = __cctx16;
                global::System.Type resolverTypeConverter9 = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
                global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver xmlnamespaceManager10 = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
                xmlnamespaceManager10.Add("", "http://xamarin.com/schemas/2014/forms");
                xmlnamespaceManager10.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
                xmlnamespaceManager10.Add("ex", "clr-namespace:ZalbeVex.Shared.Views;assembly=ZalbeVex.Shared");
                xmlnamespaceManager10.Add("local", "clr-namespace:ZalbeVex.Shared.Helper;assembly=ZalbeVex.Shared");
                xmlnamespaceManager10.Add("controls", "clr-namespace:ZalbeVex.Shared.Helper.CustomControls;assembly=ZalbeVex.Shared");
                __rootsp9.Add(resolverTypeConverter9, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(xmlnamespaceManager10, typeof(global::ZalbeVex.Shared.Views.Employees.PassportPage).GetTypeInfo().Assembly));
                __cctx17.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(91, 45)));
                // This converter needs the service provider, unlike the plain
                // ConvertFromInvariantString calls used for alignment and font above.
                __label0.SetValue(__property0, ((global::Xamarin.Forms.IExtendedTypeConverter)__converter0).ConvertFromInvariantString(__value0, __cctx16));
                // A single tap triggers the edit. A value above 1 would require a double tap.
                tapgesturerecognizer27.SetValue(global::Xamarin.Forms.TapGestureRecognizer.NumberOfTapsRequiredProperty, 1);
                // The handler lives on the page instance (root). Each card's recogniser subscribes
                // to it, and it is unsubscribed only when the recogniser is released.
                tapgesturerecognizer27.Tapped += root.EditVisa_Clicked;
                // The binding reads VisaId from the visa item and stores it as the recogniser's
                // CommandParameter. No Command is bound, so the page handler has to read the id
                // from the sender's CommandParameter rather than from the event args.
                bindingextension26.Path = "VisaId";
                global::Xamarin.Forms.BindingBase __binding64 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)bindingextension26).ProvideValue(null);
                // The binding is set on the recogniser, which is not a child in the visual tree.
                // The id flows only because a recogniser takes its BindingContext from the label
                // it is attached to, so it must be added to label28 below.
                tapgesturerecognizer27.SetBinding(global::Xamarin.Forms.TapGestureRecognizer.CommandParameterProperty, __binding64);
                // The recogniser is attached to the label itself, so only taps on the glyph count,
                // not taps on the whole strip.
                label28.GestureRecognizers.Add(tapgesturerecognizer27);
                stacklayout24.Children.Add(label28);
                staticresource29.Key = "FontAwesome";
                global::Xamarin.Forms.Xaml.StaticResourceExtension __ctx17 = staticresource29;
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __cctx18 = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __cctx19 = __cctx18;
                global::System.Type targetTypeConverter9 = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
                int length10 = parentValues.Length;
                // Same 5-slot parent layout as the edit icon, rooted at the delete label.
                object[] objectAndParents11 = new object[length10 + 5];
                global::System.Array.Copy(parentValues, 0, objectAndParents11, 5, length10);
                objectAndParents11[0] = label32;
                objectAndParents11[1] = stacklayout24;
                objectAndParents11[2] = absolutelayout34;
                objectAndParents11[3] = frame35;
                objectAndParents11[4] = otherViewCell36;
                // The delete icon uses the same FontAwesome style resource, so both icons change
                // together if that style changes.
                __cctx19.Add(targetTypeConverter9, new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(objectAndParents11, global::Xamarin.Forms.VisualElement.StyleProperty));
                __cctx18.Add(typeof(global::Xamarin.Forms.Xaml.Internals.INameScopeProvider), new global::Xamarin.Forms.Xaml.Internals.NameScopeProvider { NameScope = namescope0 });
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __rootsp10 = __cctx18;
                global::System.Type resolverTypeConverter10 = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
                global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver xmlnamespaceManager11 = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
                xmlnamespaceManager11.Add("", "http://xamarin.com/schemas/2014/forms");
                xmlnamespaceManager11.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
                xmlnamespaceManager11.Add("ex", "clr-namespace:ZalbeVex.Shared.Views;assembly=ZalbeVex.Shared");
                xmlnamespaceManager11.Add("local", "clr-namespace:ZalbeVex.Shared.Helper;assembly=ZalbeVex.Shared");
                xmlnamespaceManager11.Add("controls", "clr-namespace:ZalbeVex.Shared.Helper.CustomControls;assembly=ZalbeVex.Shared");
                __rootsp10.Add(resolverTypeConverter10, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(xmlnamespaceManager11, typeof(global::ZalbeVex.Shared.Views.Employees.PassportPage).GetTypeInfo().Assembly));
                __cctx19.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(97, 56)));
                object __object65 = ((global::Xamarin.Forms.Xaml.IMarkupExtension)__ctx17).ProvideValue(__cctx19);
                label32.Style = (global::Xamarin.Forms.Style)__object65;
                // A different glyph from the edit icon, drawn with the same style.
                label32.SetValue(global::Xamarin.Forms.Label.TextProperty, "\uf014");
                // Delete is coloured Tomato, while edit uses the fixed RGBA colour above. These
                // are the only visual cue separating the two actions.
                label32.SetValue(global::Xamarin.Forms.Label.TextColorProperty, global::Xamarin.Forms.Color.Tomato);
                global::Xamarin.Forms.Label __label1 = label32;
                global::Xamarin.Forms.BindableProperty __property1 = global::Xamarin.Forms.Label.FontSizeProperty;
                global::Xamarin.Forms.FontSizeConverter __converter1 = new global::Xamarin.Forms.FontSizeConverter();
                string __value1 = "20";
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __cctx20 = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __cctx21 = __cctx20;
                global::System.Type targetTypeConverter10 = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
                int length11 = parentValues.Length;
                object[] objectAndParents12 = new object[length11 + 5];
                global::System.Array.Copy(parentValues, 0, objectAndParents12, 5, length11);
                objectAndParents12[0] = label32;
                objectAndParents12[1] = stacklayout24;
                objectAndParents12[2] = absolutelayout34;
                objectAndParents12[3] = frame35;
                objectAndParents12[4] = otherViewCell36;
                __cctx21.Add(targetTypeConverter10, new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(objectAndParents12, global::Xamarin.Forms.Label.FontSizeProperty));
                __cctx20.Add(typeof(global::Xamarin.Forms.Xaml.Internals.INameScopeProvider), new global::Xamarin.Forms.Xaml.Internals.NameScopeProvider { NameScope = namescope0 });
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __rootsp11 = __cctx20;
                global::System.Type resolverTypeConverter11 = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
                global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver xmlnamespaceManager12 = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
                xmlnamespaceManager12.Add("", "http://xamarin.com/schemas/2014/forms");
                xmlnamespaceManager12.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
                xmlnamespaceManager12.Add("ex", "clr-namespace:ZalbeVex.Shared.Views;assembly=ZalbeVex.Shared");
                xmlnamespaceManager12.Add("local", "clr-namespace:ZalbeVex.Shared.Helper;assembly=ZalbeVex.Shared");
                xmlnamespaceManager12.Add("controls", "clr-namespace:ZalbeVex.Shared.Helper.CustomControls;assembly=ZalbeVex.Shared");
                __rootsp11.Add(resolverTypeConverter11, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(xmlnamespaceManager12, typeof(global::ZalbeVex.Shared.Views.Employees.PassportPage).GetTypeInfo().Assembly));
                __cctx21.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(99, 45)));
                __label1.SetValue(__property1, ((global::Xamarin.Forms.IExtendedTypeConverter)__converter1).ConvertFromInvariantString(__value1, __cctx20));
                // Like edit, delete fires on a single tap. Nothing in this template asks for
                // confirmation, so any confirmation has to happen in DeleteVisa_Clicked.
                tapgesturerecognizer31.SetValue(global::Xamarin.Forms.TapGestureRecognizer.NumberOfTapsRequiredProperty, 1);
                // Delete is wired to a separate handler but receives the same VisaId parameter, so
                // the two handlers must tell themselves apart by which method runs, not by the
                // argument.
                tapgesturerecognizer31.Tapped += root.DeleteVisa_Clicked;
                // Binds the same VisaId path as the edit icon, so both icons on a card always
                // carry the same id.
                bindingextension30.Path = "VisaId";
                global::Xamarin.Forms.BindingBase __binding66 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)bindingextension30).ProvideValue(null);
                // The same recogniser setup as for edit. The parameter is bound to the delete
                // label's item, not to the page.
                tapgesturerecognizer31.SetBinding(global::Xamarin.Forms.TapGestureRecognizer.CommandParameterProperty, __binding66);
                label32.GestureRecognizers.Add(tapgesturerecognizer31);
                stacklayout24.Children.Add(label32);
                // The icon strip must be added after the text column so it stays on top of it in
                // drawing and hit-testing. Adding it first would let the column cover the icons
                // and swallow the taps.
                absolutelayout34.Children.Add(stacklayout24);
                // The frame wraps the whole card, and its 5-unit margin separates neighbouring
                // cards in the list.
                frame35.SetValue(global::Xamarin.Forms.ContentView.ContentProperty, absolutelayout34);
                // The cell is only given its view once the whole tree is assembled, so no
                // half-built card is ever attached.
                otherViewCell36.View = frame35;
                return otherViewCell36;
            }
        }
    }
}
