/*
 * Draws a mirrored bar audio meter in WPF. An AudioEngine is rebuilt whenever Source or DeviceId
 * changes, and it is ticked on each CompositionTarget.Rendering callback while the element is
 * loaded and enabled. StepAndInvalidate turns wall-clock time into whole 60 Hz Step calls. Each
 * Step feeds the engine level into a WormModel, eases _offBlend toward the idle or live state, and
 * smooths the spectrum into 17 heights scaled by the worm amplitude near each bar. OnRender blends
 * those heights with a fixed idle shape and paints every bar twice, once on each side of the
 * horizontal center.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace CaptureDotNet.CaptureWindow.AudioMeter;

/// <summary>
/// Symmetrical bar meter: 17 bars mirrored from the centerline, height driven by a log-scaled
/// spectrum, with an idle gray shape that the bars crossfade to while audio is not running.
/// </summary>
public sealed class RippleBarsMeter : FrameworkElement {
    /// <summary>
    /// Changing either this or DeviceId runs OnAudioSourceChanged, which replaces the audio engine.
    /// </summary>
    public static readonly DependencyProperty SourceProperty =
        DependencyProperty.Register(nameof(Source), typeof(AudioMeterSource), typeof(RippleBarsMeter),
            new PropertyMetadata(AudioMeterSource.Microphone, OnAudioSourceChanged));

    public static readonly DependencyProperty DeviceIdProperty =
        DependencyProperty.Register(nameof(DeviceId), typeof(string), typeof(RippleBarsMeter),
            new PropertyMetadata(null, OnAudioSourceChanged));

    public AudioMeterSource Source {
        get => (AudioMeterSource)GetValue(SourceProperty);
        set => SetValue(SourceProperty, value);
    }

    public string DeviceId {
        get => (string)GetValue(DeviceIdProperty);
        set => SetValue(DeviceIdProperty, value);
    }

    /// <summary>
    /// Starts as a microphone engine with a null device id; OnAudioSourceChanged swaps in a new
    /// instance built from both properties.
    /// </summary>
    private AudioEngine _audio;

    private static readonly double[] OffShapeTable = BuildOffShape();

    private const int DisplayBins = 17;
    private const double OffCenterHeight = 3.75; // height of the centered sliver shown in the idle state

    // Visualization runs at 60 Hz (independent of the render rate) and catches up if a frame is late.
    private const double StepInterval = 1.0 / 60.0;
    /// <summary>
    /// Caps the time counted per rendered frame at 0.10 s, so a long stall replays only about six
    /// steps instead of a large burst.
    /// </summary>
    private const double MaxCatchUp = 0.10;
    private double _stepAccumulator;

    public RippleBarsMeter() {
        _audio = new AudioEngine(AudioMeterSource.Microphone, null);
        Loaded += OnLoaded;
        Unloaded += OnUnloaded;
        IsEnabledChanged += OnIsEnabledChanged;
    }

    /// <summary>
    /// Stops the current engine before building a new one, and starts the new one only when the
    /// meter is loaded and enabled; the Rendering subscription is left as it is.
    /// </summary>
    private static void OnAudioSourceChanged(System.Windows.DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e) {
        var self = (RippleBarsMeter)dependencyObject;
        self._audio.Stop();
        self._audio = new AudioEngine(self.Source, self.DeviceId);
        if (self.IsLoaded && self.IsEnabled) {
            self._audio.Start();
        }
    }

    private void OnLoaded(object sender, RoutedEventArgs e) {
        if (!IsEnabled) return;
        CompositionTarget.Rendering += OnRendering;
        _audio.Start();
    }

    /// <summary>
    /// Resetting _lastTicks to -1 makes the next StepAndInvalidate count its first frame as zero
    /// elapsed time, so time spent unloaded is not replayed as steps.
    /// </summary>
    private void OnUnloaded(object sender, RoutedEventArgs e) {
        CompositionTarget.Rendering -= OnRendering;
        _audio.Stop();
        _lastTicks = -1;
        _stepAccumulator = 0;
    }

    /// <summary>
    /// Ignored until loaded, because OnLoaded checks IsEnabled itself. Disabling clears all
    /// smoothed state and sets _offBlend to 1 so the idle shape shows at once. It then calls
    /// InvalidateVisual, because no Rendering callback will redraw the meter any more.
    /// </summary>
    private void OnIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e) {
        if (!IsLoaded) return;

        if (IsEnabled) {
            CompositionTarget.Rendering += OnRendering;
            _audio.Start();
        } else {
            CompositionTarget.Rendering -= OnRendering;
            _audio.Stop();
            _lastTicks = -1;
            _stepAccumulator = 0;
            _offBlend = 1.0;
            Array.Clear(_bins, 0, _bins.Length);
            Array.Clear(_active, 0, _active.Length);
            Array.Clear(_liveHeights, 0, _liveHeights.Length);
            InvalidateVisual();
        }
    }

    private void OnRendering(object sender, EventArgs e) {
        _audio.Tick();
        StepAndInvalidate();
    }

    /// <summary>
    /// Advance the visualization by elapsed time (at a fixed 60 Hz) and redraw. Called from the
    /// render loop.
    /// </summary>
    public void StepAndInvalidate() {
        long ticks = DateTime.UtcNow.Ticks;
        if (_lastTicks < 0) _lastTicks = ticks;

        // Example: frames 40 ms apart add 0.04 s, which runs two steps (0.0333 s) and carries
        // about 0.0067 s into the next frame; a 0.5 s stall is capped at 0.10 s.
        double elapsed = (ticks - _lastTicks) / (double)TimeSpan.TicksPerSecond;
        _lastTicks = ticks;
        _stepAccumulator += Math.Min(elapsed, MaxCatchUp);

        while (_stepAccumulator >= StepInterval) {
            Step();
            _stepAccumulator -= StepInterval;
        }

        InvalidateVisual();
    }

    /// <summary>
    /// 120 points: Step samples Amp from index 60, the middle, to index 119, the last, one sample
    /// per bar.
    /// </summary>
    private readonly WormModel _worm = new(120);
    /// <summary>
    /// 64 smoothed spectrum bins; each step updates only the first min(spectrum length, 64) of
    /// them.
    /// </summary>
    private readonly float[] _bins = new float[64];
    private readonly float[] _active = new float[DisplayBins];
    private readonly double[] _liveHeights = new double[DisplayBins];
    /// <summary>
    /// 0 means fully live bars and 1 means the fully idle shape; the meter starts idle.
    /// </summary>
    private double _offBlend = 1.0;
    private long _lastTicks = -1;

    /// <summary>Advances the pulse model, the idle crossfade and the smoothed spectrum by one frame.
    /// </summary>
    private void Step() {
        // A stopped engine feeds level 0, so no new pulses spawn and the existing ones fade out.
        _worm.Step(_audio.IsRunning ? _audio.LevelNormalized : 0);
        // Exponential ease toward the target. While running, 0.18 of the gap closes per step (1 →
        // 0.82 → 0.672); while stopped only 0.08 closes, so the return to idle is slower.
        double targetOff = _audio.IsRunning ? 0 : 1;
        double dt = _audio.IsRunning ? 0.18 : 0.08;
        _offBlend += (targetOff - _offBlend) * dt;

        float[] spectrum = _audio.Spectrum;
        // A spectrum of two or fewer values leaves every bar height unchanged.
        if (spectrum.Length > 2) {
            int n = Math.Min(spectrum.Length, _bins.Length);
            for (int i = 0; i < n; i++) {
                // Asymmetric smoothing: a rise takes 57.5% of the gap per step and a fall 9.5%, so
                // bars jump up and sink slowly; a bin at 0 hit by 1.0 becomes 0.575.
                float k = spectrum[i] > _bins[i] ? 0.575f : 0.095f;
                _bins[i] = _bins[i] * (1f - k) + spectrum[i] * k;
            }

            // The 0.0001 floor keeps denom above zero even when every bin is zero.
            float maxBin = 0.0001f;
            for (int i = 0; i < _bins.Length; i++) {
                if (_bins[i] > maxBin) maxBin = _bins[i];
            }

            double denom = Math.Log10(1f + maxBin * 20f);
            // 64 / 17 ≈ 3.76 bins per bar, so bar 0 averages bins 0–2 and bar 16 starts at bin 60.
            // The Max keeps every range at least one bin wide, and the Min keeps it inside the
            // array.
            float binsPerBar = _bins.Length / (float)DisplayBins;
            for (int j = 0; j < DisplayBins; j++) {
                int start = (int)(j * binsPerBar);
                int end = Math.Max(start + 1, (int)((j + 1) * binsPerBar));
                float avg = 0;
                int count = Math.Min(end, _bins.Length) - start;
                for (int i = start; i < start + count; i++) {
                    avg += _bins[i];
                }

                _active[j] = avg / (end - start);
            }

            int center = _worm.PointCount / 2;
            int stride = _worm.PointCount / 2 - 1;
            for (int j = 0; j < DisplayBins; j++) {
                // Log scaling relative to the loudest bin: the loudest bar maps to 1 and quieter
                // bars are lifted. For example, with a max of 1.0, a bar at 0.1 gives
                // log10(3)/log10(21) ≈ 0.36.
                double norm = denom > 0 ? Math.Log10(1f + _active[j] * 20f) / denom : 0;
                double clamped = Math.Max(0, Math.Min(1, norm));
                // With 120 points, center is 60 and stride is 59, so bar 0 samples Amp[60], bar 1
                // Amp[63] and bar 16 Amp[119], where the worm's end taper makes Amp 0.
                int idx = center + j * stride / Math.Max(1, DisplayBins - 1);
                double energy = Math.Tanh(_worm.Amp[idx] * 1.2);
                // Maps energy 0..1 to a multiplier of 0.05..1, so with no pulses a bar keeps only
                // 5% of its spectrum height.
                double shape = Math.Max(0, 1 - (1 - energy) * 0.95);
                _liveHeights[j] = clamped * shape;
            }
        }
    }

    protected override void OnRender(DrawingContext ctx) {
        double w = ActualWidth, h = ActualHeight;
        if (w <= 0 || h <= 0) return;

        double centerY = h / 2;
        double half = w / 2;

        // Full bar height cap is about 1.217 × h/2, e.g. 60.8 px for h = 100; bars are centered
        // vertically on centerY.
        double maxHeight = h / 2 * 0.92 * 1.15 * 1.15;

        // Each half holds 17 columns of width step. A bar takes 55% of its column, at least 2 px,
        // and a radius of half its width rounds both ends fully.
        double step = w / 2 / DisplayBins;
        double barWidth = Math.Max(2, step * 0.55);
        double radius = barWidth / 2;

        // Horizontal gradient across the whole element: startColor at both edges and endColor in
        // the middle.
        var (startColor, endColor) = BlendedColors(_audio.ClipIntensity, _offBlend);
        var gradient = new LinearGradientBrush {
            StartPoint = new Point(0, 0.5),
            EndPoint = new Point(1, 0.5),
            GradientStops = {
                new GradientStop(startColor, 0),
                new GradientStop(endColor, 0.5),
                new GradientStop(startColor, 1)
            }
        };
        gradient.Freeze();

        for (int j = 0; j < DisplayBins; j++) {
            double live = _liveHeights[j] * maxHeight;
            double off = OffCenterHeight * OffShapeTable[j];
            // Crossfades live and idle heights by _offBlend; in the idle state the outermost bar
            // has height 0 and is skipped.
            double blended = live * (1 - _offBlend) + off * _offBlend;
            if (blended <= 0) continue;

            double radial = blended / 2;
            // Right bars step outward from half by index j, and left bars mirror them, so bar 0
            // sits just either side of the center.
            double colCenterXRight = half + j * step + (step - barWidth) / 2;
            var rRight = new Rect(colCenterXRight, centerY - radial, barWidth, blended);

            double colCenterXLeft = half - (j + 1) * step + (step - barWidth) / 2;
            var rLeft = new Rect(colCenterXLeft, centerY - radial, barWidth, blended);

            ctx.DrawRoundedRectangle(gradient, null, rRight, radius, radius);
            ctx.DrawRoundedRectangle(gradient, null, rLeft, radius, radius);
        }
    }

    /// <summary>
    /// Idle profile (1 - t)^1.4 over t = j/16: 1 at the center bar, about 0.38 at bar 8 and 0 at
    /// bar 16.
    /// </summary>
    private static double[] BuildOffShape() {
        var shape = new double[DisplayBins];
        for (int j = 0; j < DisplayBins; j++) {
            double t = (double)j / Math.Max(1, DisplayBins - 1);
            shape[j] = Math.Pow(Math.Max(0, 1 - t), 1.4);
        }

        return shape;
    }

    /// <summary>
    /// Clip intensity shifts the live colors, then offBlend mixes the result toward fixed grays;
    /// both inputs are clamped to 0..1. Channels are 0..255 and alpha is 0..1 until Mix scales it.
    /// </summary>
    private static (Color Start, Color End) BlendedColors(double clip, double offBlend) {
        double c = Math.Max(0, Math.Min(1, clip));
        double o = Math.Max(0, Math.Min(1, offBlend));

        (double r, double g, double b, double a) liveStart = (Lerp(217, 255, c), Lerp(138, 130, c), Lerp(239, 130, c), Lerp(0.9, 0.9, c));
        (double r, double g, double b, double a) liveEnd = (Lerp(176, 220, c), Lerp(38, 30, c), Lerp(212, 30, c), Lerp(1.0, 1.0, c));
        (double r, double g, double b, double a) offStart = (158.1, 158.1, 158.1, 0.95);
        (double r, double g, double b, double a) offEnd = (132.6, 132.6, 132.6, 1.00);

        return (Mix(liveStart, offStart, o), Mix(liveEnd, offEnd, o));
    }

    /// <summary>
    /// Rounds each interpolated channel to a byte; alpha is multiplied by 255 first because the
    /// tuples hold it as 0..1.
    /// </summary>
    private static Color Mix((double r, double g, double b, double a) x, (double r, double g, double b, double a) y, double f) {
        return Color.FromArgb(
            (byte)Math.Round(Lerp(x.a, y.a, f) * 255),
            (byte)Math.Round(Lerp(x.r, y.r, f)),
            (byte)Math.Round(Lerp(x.g, y.g, f)),
            (byte)Math.Round(Lerp(x.b, y.b, f))
        );
    }

    /// <summary>
    /// Unclamped linear interpolation: f = 0 gives a and f = 1 gives b.
    /// </summary>
    internal static double Lerp(double a, double b, double f) => a + (b - a) * f;
}
