/*
 * Simulates amplitudes along a line of points driven by outward-travelling Gaussian pulses. Each
 * Step call takes one level sample and may spawn a mirrored pair of pulses at the center. It then
 * ages, moves and fades the live pulses and recomputes every Amp value from scratch as their
 * tapered sum.
 */
using System;
using System.Collections.Generic;

namespace CaptureDotNet.CaptureWindow.AudioMeter;

/// <summary>
/// Line of points driven by soft Gaussian pulses. Each burst above the spawn threshold
/// spawns a pair of pulses that glide outward from the center in both directions and fade
/// over time; amplitudes are tapered toward the center and the ends of the line.
/// </summary>
public sealed class WormModel {
    public int PointCount { get; }
    public double[] Amp { get; }
    public double[] Phase { get; }

    public double PulseSpeed = 0.9;
    public double PulseWidth = 14;
    public double PulseFade = 0.985;
    public int SpawnCooldown = 8;
    public double SpawnThreshold = 0.04;
    public int PulseRamp = 8;

    private readonly List<Pulse> _pulses = new();
    /// <summary>
    /// Starts high so the first level above SpawnThreshold spawns at once.
    /// </summary>
    private int _framesSinceSpawn = 999;
    private double _lastLevel;

    public WormModel(int pointCount = 240) {
        PointCount = pointCount;
        Amp = new double[pointCount];
        Phase = new double[pointCount];
        for (int i = 0; i < pointCount; i++) Phase[i] = i * 0.2;
    }

    public void Step(double level) {
        _framesSinceSpawn++;
        double attack = level - _lastLevel;
        // Spawns at most once per SpawnCooldown frames, unless the level rose by more than 0.08
        // since the previous step.
        bool spawn = level > SpawnThreshold && (_framesSinceSpawn >= SpawnCooldown || attack > 0.08);
        if (spawn) {
            double ampPer = Math.Min(1.0, level * 0.95);
            _pulses.Add(new Pulse { Pos = 0, Amp = ampPer, Sign = 1, Dir = -1, Age = 0 });
            _pulses.Add(new Pulse { Pos = 0, Amp = ampPer, Sign = 1, Dir = +1, Age = 0 });
            _framesSinceSpawn = 0;
        }

        _lastLevel = level;

        // Runs backwards so RemoveAt does not shift items not yet visited; Pulse is a struct, so
        // the changed copy is written back.
        for (int i = _pulses.Count - 1; i >= 0; i--) {
            var p = _pulses[i];
            p.Age++;
            p.Pos += PulseSpeed;
            p.Amp *= PulseFade;
            // At 0.985 per step, a 0.95 pulse needs about 347 steps to fall below 0.005, while Pos
            // passes a PointCount of 120 after 134 steps at 0.9.
            if (p.Amp < 0.005 || p.Pos > PointCount) {
                _pulses.RemoveAt(i);
            } else {
                _pulses[i] = p;
            }
        }

        double center = (PointCount - 1) / 2.0;
        double twoW2 = 2 * PulseWidth * PulseWidth;
        for (int i = 0; i < PointCount; i++) {
            double sum = 0;
            foreach (var p in _pulses) {
                double cx = center + p.Dir * p.Pos;
                double dx = i - cx;
                double gauss = Math.Exp(-(dx * dx) / twoW2);
                // Age is already at least 1 here, so a new pulse contributes 1/8 of its amplitude
                // and reaches full weight at age 8.
                double ramp = Math.Min(1.0, p.Age / (double)PulseRamp);
                sum += p.Sign * p.Amp * gauss * ramp;
            }

            // Distance from the nearer end as a fraction of half the line. With 120 points, edge
            // is 0 at both ends, 0.5 at index 10 and about 1 from index 20 inward.
            double distFromCenter = Math.Min(i, PointCount - 1 - i) / (PointCount * 0.5);
            double edge = Math.Min(1.0, distFromCenter * 3);
            Amp[i] = sum * edge;
        }
    }

    private struct Pulse {
        public double Pos;
        public double Amp;
        public double Sign;
        public double Dir;
        public int Age;
    }
}
