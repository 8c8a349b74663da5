/*
 * Numbers on-screen step markers and fades them out on a 30 ms dispatcher timer. BeginFade keeps
 * the newest two steps visible and timestamps older ones into a fading list. Each tick dims fading
 * steps, detaches expired ones from their Panel, and fades everything after five idle seconds.
 * NextLabel supplies numbers, which reset once nothing remains.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace CaptureDotNet.RecorderUI.ScreenDraw
{
	internal class StepHelper
	{
		private readonly DispatcherTimer _timer;
		private          DateTime        _lastAction;
		private          int             _stepCount;

		private readonly List<UIElement>               _currentSteps = new List<UIElement>();
		private readonly List<(DateTime, UIElement)> _fadingSteps  = new List<(DateTime, UIElement)>();

		private readonly int FadeTickDuration = 30;
		private readonly int ToolFadeDuration = 1000;
		private readonly int RemoveAllDelay   = 5000;
		private readonly int StepsBeforeFade  = 2;

		private int StepCount
		{
			get
			{
				return _stepCount;
			}

			set
			{
				// The args carry the old and new count, and handlers run before the new value is
				// stored.
				var args = new StepCountChangedEventArgs(_stepCount, value);
				StepCountChanged?.Invoke(this, args);
				_stepCount = value;
			}
		}

		public void ResetSteps()
		{
			// Writes the field directly, so no StepCountChanged event is raised.
			_stepCount = 0;
		}

		public event EventHandler<StepCountChangedEventArgs> StepCountChanged;

		public StepHelper()
		{
			_timer = new DispatcherTimer() { Interval = TimeSpan.FromMilliseconds(FadeTickDuration) };
			_timer.Tick += TimerTick;
		}

		public void BeginFade(UIElement stepElement)
		{
			_lastAction = DateTime.Now;
			_currentSteps.Add(stepElement);
			// For example, adding a third step moves the first one into the fading list.
			if (_currentSteps.Count > StepsBeforeFade)
			{
				UIElement fadingStep = _currentSteps[0];
				_fadingSteps.Add((_lastAction, fadingStep));
				_currentSteps.Remove(fadingStep);
			}

			if (!_timer.IsEnabled)
			{
				_timer.Start();
			}
		}

		private void TimerTick(object sender, EventArgs args)
		{
			DateTime now = DateTime.Now;

			if ((now - _lastAction).TotalMilliseconds > RemoveAllDelay)
			{
				_currentSteps.ForEach(step =>
				{
					_fadingSteps.Add((now, step));
				});
				_currentSteps.Clear();
			}

			foreach ((var time, UIElement fadingStep) in _fadingSteps)
			{
				double totalms = (now - time).TotalMilliseconds;
				// Opacity drops linearly: 500 ms after fading starts it is 0.5, and it goes below
				// zero just before removal.
				fadingStep.Opacity = 1 - totalms / ToolFadeDuration;

				if (totalms > ToolFadeDuration)
				{
					if (VisualTreeHelper.GetParent(fadingStep) is Panel parent)
					{
						parent.Children?.Remove(fadingStep);
					}
				}
			}
			// Pruned after the loop because removing entries during the foreach would throw.
			_fadingSteps.RemoveAll(e => (now - e.Item1).TotalMilliseconds > ToolFadeDuration);

			if (_currentSteps.Count + _fadingSteps.Count == 0)
			{
				// Goes through the property so listeners see the reset.
				StepCount = 0;
				_timer.Stop();
			}
		}

		public string NextLabel()
		{
			return (++StepCount).ToString();
		}
	}
}
