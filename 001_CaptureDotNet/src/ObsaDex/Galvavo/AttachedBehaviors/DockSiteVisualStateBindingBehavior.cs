using CaptureDotNet;
using CaptureDotNet.OneClick;
using Microsoft.Xaml.Behaviors;
using System.Windows;
using WPFCommonControls.AttachedBehaviors;

namespace ObsaDex.Galvavo.AttachedBehaviors
{
    /// <summary>
    /// A behavior for setting document tabbed mdi container elements to  go to a particular visual state
    /// </summary>
    public class DockSiteVisualStateBindingBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// Identifies the ControlTemplateElement dependency property.
        /// </summary>
        /// <remarks>
        /// True if the element to attach to is a control template element, false
        /// otherwise (styled element)
        /// </remarks>
        public static readonly DependencyProperty ControlTemplateElementProperty = DependencyProperty.Register("ControlTemplateElement", typeof(bool), typeof(DockSiteVisualStateBindingBehavior), new PropertyMetadata(false));

        /// <summary>
        /// Identifies the DockSiteCondition dependency property.
        /// </summary>
        /// <remarks>
        /// The current docking of the visual states
        /// </remarks>
        public static readonly DependencyProperty DockSiteConditionProperty = DependencyProperty.Register(
                                "DockSiteCondition",
                                typeof(DockSite),
                                typeof(DockSiteVisualStateBindingBehavior),
                                new PropertyMetadata(DockSite.Right, new PropertyChangedCallback(OnConditionChanged)));

        /// <summary>
        /// Identifies the OneClickStateCondition dependency property.
        /// </summary>
        /// <remarks>
        /// The current OneClickState of the visual states
        /// </remarks>
        public static readonly DependencyProperty OneClickStateConditionProperty = DependencyProperty.Register(
            "OneClickStateCondition",
            typeof(OneClickState),
            typeof(DockSiteVisualStateBindingBehavior),
            new PropertyMetadata(OneClickState.Collapsed, new PropertyChangedCallback(OnConditionChanged)));

        private FrameworkElement _attachedElement;

        /// <summary>
        /// ControlTemplateElement dependency property.
        /// </summary>
        /// <remarks>
        /// True if the element to attach to is a control template element, false
        /// otherwise (styled element)
        /// </remarks>
        public bool ControlTemplateElement
        {
            get { return (bool)GetValue(ControlTemplateElementProperty); }
            set { SetValue(ControlTemplateElementProperty, value); }
        }

        /// <summary>
        /// DockSiteCondition
        /// </summary>
        /// <remarks>
        /// The docksite that will trigger a visual state transition
        /// </remarks>
        public DockSite DockSiteCondition
        {
            get { return (DockSite)GetValue(DockSiteConditionProperty); }
            set { SetValue(DockSiteConditionProperty, value); }
        }

        /// <summary>
        /// OneClickStateCondition
        /// </summary>
        /// <remarks>
        /// The OneClickState that will trigger a visual state transition
        /// </remarks>
        public OneClickState OneClickStateCondition
        {
            get { return (OneClickState)GetValue(OneClickStateConditionProperty); }
            set { SetValue(OneClickStateConditionProperty, value); }
        }

        /// <summary>
        /// Called after the behavior is attached to an AssociatedObject.
        /// </summary>
        /// <remarks>
        /// Override this to hook up functionality to the AssociatedObject.
        /// </remarks>
        protected override void OnAttached()
        {
            // The state is applied at attach time and again at load, once the template and bound
            // values are in place, so values set before attach or left at their defaults take
            // effect.
            _attachedElement = AssociatedObject;
            UpdateVisualState();
            _attachedElement.Loaded += (sender, e) => UpdateVisualState();
        }

        /// <summary>
        /// Shared by both condition properties, so a change to either one re-evaluates the whole
        /// state from both values.
        /// </summary>
        private static void OnConditionChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            DockSiteVisualStateBindingBehavior behavior = (DockSiteVisualStateBindingBehavior)sender;
            behavior.UpdateVisualState();
        }
        /// <summary>
        /// Called when sibling values of the "trigger" value change.
        /// </summary>
        private void UpdateVisualState()
        {
            // A condition bound in XAML can change before OnAttached runs; OnAttached applies
            // such early changes.
            if (_attachedElement == null)
            {
                return;
            }

            // Any state other than Collapsed counts as expanded, and expanded wins over the dock
            // side.
            bool isOneClickExpanded = OneClickStateCondition != OneClickState.Collapsed;

            // GoToState looks up states in the control template of a Control; GoToElementState
            // looks them up on the element itself, for styled elements that hold their own
            // VisualStateGroups.
            if (ControlTemplateElement)
            {
                // GoToState takes a Control, so the attached FrameworkElement must be a Control
                // when ControlTemplateElement is true.
                VisualStateManager.GoToState(
                    _attachedElement,
                    isOneClickExpanded ? "Expanded" : DockSiteCondition.ToString(),
                    VisualStateGlobalSettings.IsAnimationEnabled);
            }
            else
            {
                VisualStateManager.GoToElementState(
                    _attachedElement,
                    isOneClickExpanded ? "Expanded" : DockSiteCondition.ToString(),
                    VisualStateGlobalSettings.IsAnimationEnabled);
            }
        }
    }
}
