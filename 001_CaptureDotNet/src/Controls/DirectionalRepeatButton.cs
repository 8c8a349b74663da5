using System.Windows;
using System.Windows.Controls.Primitives;

namespace CaptureDotNet.Controls
{
    /// <summary>
    /// Directional Repeat Button object
    /// </summary>
    public class DirectionalRepeatButton : RepeatButton
    {

        #region  Dependency Properties and .NET accessors

        /// <summary>
        /// define the ButtonDirectionProperty property so we can bind the control to it
        /// </summary>
        public static readonly DependencyProperty ButtonDirectionProperty = DependencyProperty.Register(
            "Direction",
            typeof(FourWayDirectionType),
            typeof(DirectionalRepeatButton),
            new FrameworkPropertyMetadata(FourWayDirectionType.Down, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// .NET property for accessing the ButtonDirection property
        /// </summary>
        public FourWayDirectionType Direction
        {
            // Bindings, styles and XAML set the dependency property directly and skip these
            // accessors. Logic added here would not run for them. The registered name "Direction"
            // matches this property name, so bindings by that name resolve. The default is Down,
            // and any change triggers a new render.
            get => (FourWayDirectionType)GetValue(ButtonDirectionProperty);
            set => SetValue(ButtonDirectionProperty, value);
        }

        #endregion
    }
}
