// Stand-in for Microsoft.Xaml.Behaviors (not served): Behavior<T> and Interaction.Behaviors, the members this project calls.
using System;
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/xaml/behaviors", "Microsoft.Xaml.Behaviors")]

namespace Microsoft.Xaml.Behaviors
{
	/// <summary>A behavior attached to one object; OnAttached and OnDetaching let it hook and unhook that object.</summary>
	public abstract class Behavior : Freezable
	{
		public DependencyObject AssociatedObject { get; private set; }

		public void Attach(DependencyObject obj)
		{
			AssociatedObject = obj;
			OnAttached();
		}

		public void Detach()
		{
			OnDetaching();
			AssociatedObject = null;
		}

		protected virtual void OnAttached() { }
		protected virtual void OnDetaching() { }
		protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
	}

	public abstract class Behavior<T> : Behavior where T : DependencyObject
	{
		public new T AssociatedObject => (T)base.AssociatedObject;
	}

	/// <summary>The behaviors of one object: each is attached when added and detached when removed.</summary>
	public sealed class BehaviorCollection : FreezableCollection<Behavior>
	{
		internal DependencyObject Owner;

		public BehaviorCollection()
		{
			((System.Collections.Specialized.INotifyCollectionChanged)this).CollectionChanged += (s, e) =>
			{
				if (e.OldItems != null) foreach (Behavior b in e.OldItems) b.Detach();
				if (e.NewItems != null && Owner != null) foreach (Behavior b in e.NewItems) b.Attach(Owner);
			};
		}
	}

	public static class Interaction
	{
		private static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached(
			"ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null));

		public static BehaviorCollection GetBehaviors(DependencyObject obj)
		{
			var behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
			if (behaviors == null)
			{
				behaviors = new BehaviorCollection { Owner = obj };
				obj.SetValue(BehaviorsProperty, behaviors);
			}
			return behaviors;
		}
	}
}
