// Stand-in for Microsoft.Xaml.Behaviors (not served): triggers and trigger actions, the members this project calls.
using System;
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
	/// <summary>An action that a trigger runs, attached like a behavior to the trigger's object; Invoke does its work.</summary>
	public abstract class TriggerAction : Behavior
	{
		internal void CallInvoke(object parameter) => Invoke(parameter);

		protected abstract void Invoke(object parameter);
	}

	public abstract class TriggerAction<T> : TriggerAction where T : DependencyObject
	{
		public new T AssociatedObject => (T)base.AssociatedObject;
	}

	/// <summary>An action on a target: the object the action is attached to.</summary>
	public abstract class TargetedTriggerAction<T> : TriggerAction<DependencyObject> where T : class
	{
		protected T Target => AssociatedObject as T;
	}

	public sealed class TriggerActionCollection : FreezableCollection<TriggerAction>
	{
	}

	/// <summary>Runs its actions, each attached to the trigger's object, when InvokeActions is called.</summary>
	public abstract class TriggerBase : Behavior
	{
		private TriggerActionCollection Actions { get; } = new TriggerActionCollection();

		protected override void OnAttached()
		{
			foreach (var action in Actions) action.Attach(AssociatedObject);
		}

		protected override void OnDetaching()
		{
			foreach (var action in Actions) action.Detach();
		}

		protected void InvokeActions(object parameter)
		{
			foreach (var action in Actions) action.CallInvoke(parameter);
		}
	}

	public abstract class TriggerBase<T> : TriggerBase where T : DependencyObject
	{
		public new T AssociatedObject => (T)base.AssociatedObject;
	}
}

namespace System.Windows.Interactivity
{
	/// <summary>Stand-in for System.Windows.Interactivity.Behavior&lt;T&gt; (not served): the same behavior base.</summary>
	public abstract class Behavior<T> : Microsoft.Xaml.Behaviors.Behavior<T> where T : DependencyObject
	{
	}
}
