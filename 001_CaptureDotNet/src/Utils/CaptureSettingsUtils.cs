/*
 * Strips placeholder None entries from a capture setting's outputs and effects, and clears
 * selection settings that have no match for the capture and selection mode.
 */
using System.Linq;
using CaptureDotNet.CaptureWindow;
using SnagitCommonDotNet.EffectVms;
using SnagitCommonDotNet.Outputs;

namespace CaptureDotNet.Utils
{
    internal static class CaptureSettingsUtils
    {
        public static void CleanupNoneOutputsAndEffects(this CaptureSettings settings)
        {
            // The early exit happens only when both lists have at most one entry, and it also
            // skips the selection check below.
            if (settings.ShareDestinationIds.Count <= 1 && settings.CaptureEffects.Count <= 1)
            {
                return;
            }

            // Removal stops while one entry remains, so a lone None is kept. For example, [None,
            // A, None] becomes [A], and [None, None] becomes [None].
            while (settings.ShareDestinationIds.Count > 1 &&
                   settings.ShareDestinationIds.Contains(OutputViewModel.None.OutputId))
            {
                settings.ShareDestinationIds.Remove(OutputViewModel.None.OutputId);
            }

            while (settings.CaptureEffects.Count > 1 &&
                   settings.CaptureEffects.Any(x => x.EffectType == EffectType.None))
            {
                settings.CaptureEffects.Remove(
                    settings.CaptureEffects.First(x => x.EffectType == EffectType.None));
            }

            // A null from FromMode means no selection settings match this capture and selection
            // mode pair.
            if (DataViewModel.SelectionSettings.FromMode(settings.CaptureMode, settings.SelectionMode) == null)
            {
                settings.SelectionSettings = null;
            }
        }
    }
}
