// Stand-in for SnagitCommonDotNet.EffectVms: the capture effects a preset applies, kept in the presets XML.
using System;
using System.Xml.Serialization;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.EffectVms
{
	/// <summary>The effect kinds; Callout..Emoji have editable settings.</summary>
	public enum EffectType
	{
		None,
		Text,
		Callout,
		Freehand,
		Line,
		Crop,
		Shape,
		Arrow,
		StepNumber,
		Effects,
		Cursor,
		Watermark,
		Emoji
	}

	/// <summary>One effect of a preset; a plain EffectSettings is the "no effect" placeholder.</summary>
	[Serializable]
	[XmlInclude(typeof(EffectSettingsFilter)), XmlInclude(typeof(EffectSettingsBorder)), XmlInclude(typeof(EffectSettingsShadow)),
	 XmlInclude(typeof(EffectSettingsCaption)), XmlInclude(typeof(EffectSettingsColorReplacement)), XmlInclude(typeof(EffectSettingsScale)),
	 XmlInclude(typeof(EffectSettingsEdge)), XmlInclude(typeof(EffectSettingsTrim)), XmlInclude(typeof(EffectSettingsColorAdjustment)),
	 XmlInclude(typeof(EffectSettingsRotation)), XmlInclude(typeof(EffectSettingsWatermark)), XmlInclude(typeof(EffectSettingsImageResolution))]
	public class EffectSettings : ViewModelBase
	{
		private EffectType _effectType;

		public EffectSettings() { }

		protected EffectSettings(EffectType effectType) { _effectType = effectType; }

		public EffectType EffectType
		{
			get => _effectType;
			set => SetProperty(ref _effectType, value);
		}
	}

	[Serializable] public class EffectSettingsFilter : EffectSettings { public EffectSettingsFilter() : base(EffectType.Effects) { } }
	[Serializable] public class EffectSettingsBorder : EffectSettings { public EffectSettingsBorder() : base(EffectType.Effects) { } }
	[Serializable] public class EffectSettingsShadow : EffectSettings { public EffectSettingsShadow() : base(EffectType.Effects) { } }
	[Serializable] public class EffectSettingsCaption : EffectSettings { public EffectSettingsCaption() : base(EffectType.Text) { } }
	[Serializable] public class EffectSettingsColorReplacement : EffectSettings { public EffectSettingsColorReplacement() : base(EffectType.Effects) { } }
	[Serializable] public class EffectSettingsScale : EffectSettings { public EffectSettingsScale() : base(EffectType.Effects) { } }
	[Serializable] public class EffectSettingsEdge : EffectSettings { public EffectSettingsEdge() : base(EffectType.Effects) { } }
	[Serializable] public class EffectSettingsTrim : EffectSettings { public EffectSettingsTrim() : base(EffectType.Effects) { } }
	[Serializable] public class EffectSettingsColorAdjustment : EffectSettings { public EffectSettingsColorAdjustment() : base(EffectType.Effects) { } }
	[Serializable] public class EffectSettingsRotation : EffectSettings { public EffectSettingsRotation() : base(EffectType.Effects) { } }
	[Serializable] public class EffectSettingsImageResolution : EffectSettings { public EffectSettingsImageResolution() : base(EffectType.Effects) { } }

	[Serializable]
	public class EffectSettingsWatermark : EffectSettings
	{
		private string _filePath;

		public EffectSettingsWatermark() : base(EffectType.Watermark) { }

		public string FilePath
		{
			get => _filePath;
			set => SetProperty(ref _filePath, value);
		}
	}

	/// <summary>Shows a preview of the effects being edited (implemented by the capture view model).</summary>
	public interface IEffectPreviewer
	{
	}
}
