/*
 * A drop-down user control whose layout lives in its markup. The code only registers dependency
 * properties for the menu items, header, icon, button visibility, tooltip, border style, label
 * alignment and settings popup content. Each public property is a thin wrapper over GetValue and
 * SetValue on its registered property. Values set in code, in markup or through bindings therefore
 * share one store and get the same change notification. The constructor only loads the markup.
 */
using Library;
using SnagitCommonDotNet.Utilities;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace CaptureDotNet.CaptureWindow
{
    public partial class UniversalDropDownControl : UserControl
    {
        /// <summary>
        /// There is no default metadata, so MenuItems stays null until a collection is assigned,
        /// because the control never creates one itself.
        /// </summary>
        public static readonly DependencyProperty MenuItemsProperty =
            DependencyProperty.Register(nameof(MenuItems), typeof(ObservableCollection<MenuItemVm>), typeof(UniversalDropDownControl));

        /// <summary>
        /// Header starts as an empty string rather than null, so readers of the wrapper get ""
        /// before anything is set.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register(nameof(Header), typeof(string), typeof(UniversalDropDownControl), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register(nameof(Icon), typeof(object), typeof(UniversalDropDownControl));

        /// <summary>
        /// IsButtonVisible and IsBorderless both start false unless a caller sets them.
        /// </summary>
        public static readonly DependencyProperty IsButtonVisibleProperty =
            DependencyProperty.Register(nameof(IsButtonVisible), typeof(bool), typeof(UniversalDropDownControl), new PropertyMetadata(false));

        public static readonly DependencyProperty IsBorderlessProperty =
            DependencyProperty.Register(nameof(IsBorderless), typeof(bool), typeof(UniversalDropDownControl), new PropertyMetadata(false));

        /// <summary>
        /// Label alignment defaults to HorizontalAlignment.Right.
        /// </summary>
        public static readonly DependencyProperty LabelAlignmentProperty =
            DependencyProperty.Register(nameof(LabelAlignment), typeof(HorizontalAlignment), typeof(UniversalDropDownControl), new PropertyMetadata(HorizontalAlignment.Right));

        public static readonly DependencyProperty ButtonToolTipProperty =
            DependencyProperty.Register(nameof(ButtonToolTip), typeof(string), typeof(UniversalDropDownControl));

        /// <summary>
        /// SettingsPopupContent is untyped and null by default, so any object can be supplied as
        /// popup content.
        /// </summary>
        public static readonly DependencyProperty SettingsPopupContentProperty =
            DependencyProperty.Register(nameof(SettingsPopupContent), typeof(object), typeof(UniversalDropDownControl));

        public ObservableCollection<MenuItemVm> MenuItems
        {
            get { return (ObservableCollection<MenuItemVm>)GetValue(MenuItemsProperty); }
            set { SetValue(MenuItemsProperty, value); }
        }

        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public object Icon
        {
            get { return GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public bool IsButtonVisible
        {
            get { return (bool)GetValue(IsButtonVisibleProperty); }
            set { SetValue(IsButtonVisibleProperty, value); }
        }

        public bool IsBorderless
        {
            get { return (bool)GetValue(IsBorderlessProperty); }
            set { SetValue(IsBorderlessProperty, value); }
        }

        /// <summary>
        /// The wrapper is typed object, but the property is registered as HorizontalAlignment, so
        /// SetValue throws for values of any other type.
        /// </summary>
        public object LabelAlignment
        {
            get { return GetValue(LabelAlignmentProperty); }
            set { SetValue(LabelAlignmentProperty, value); }
        }

        public string ButtonToolTip
        {
            get { return (string)GetValue(ButtonToolTipProperty); }
            set { SetValue(ButtonToolTipProperty, value); }
        }

        public object SettingsPopupContent
        {
            get { return GetValue(SettingsPopupContentProperty); }
            set { SetValue(SettingsPopupContentProperty, value); }
        }

        public UniversalDropDownControl()
        {
            InitializeComponent();
        }
    }
}
