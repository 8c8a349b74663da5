using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Input;
using CaptureDotNet.Capture_UI;
using SnagitCommonDotNet.Converters;
using SnagitCommonDotNet.EffectVms;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNetRes;
using WPFCommonViewModel.Command;

namespace CaptureDotNet.CaptureWindow
{
   /// <summary>
   /// Helper converter to create the Effects and the Remove/Add effect menu items. This also sets the selected effect.
   /// </summary>
   public class EffectListToEffectMenuItemsConverter : IMultiValueConverter
   {
      /// <summary>
      /// Only values[1] is read; it must be a CaptureSettings, and anything else gives null,
      /// meaning no menus.
      /// </summary>
      public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
      {
         var settings = values[1] as CaptureSettings;
         if (settings?.CaptureEffects == null)
            return null;

         var vmList = new ObservableCollection<CaptureMenuRootVm>();
         for (var i = 0; i < settings.CaptureEffects.Count; ++i)
         {
            var vm = new CaptureMenuRootVm
            {
               Header = EffectToStringTitle(settings.CaptureEffects[i].EffectType),
            };
            // Only effects from Callout to Emoji in enum order get an edit button context; the
            // others keep the default no-effect context.
            if (HasEditableSettings(settings.CaptureEffects[i].EffectType))
            {
               vm.ButtonDataContext = settings.CaptureEffects[i];
            }
            SetMenuCommands(vm, settings.CaptureEffects[i]);

            vm.Items = CreateEffectMenuItems(i, vm, settings);
            vmList.Add(vm);
         }

         return vmList;
      }

      /// <summary>
      /// Setup the commands for the effect menu
      /// </summary>
      /// <param name="menuVm"> The menu view model being modified</param>
      /// <param name="effectVm"> The underlying settings for the effect</param>
      private void SetMenuCommands(CaptureMenuRootVm menuVm, EffectSettings effectVm)
      {
         // Replaces the effect's command on every conversion, so it always points to the newest
         // menu root.
         effectVm.KeepControlOpenCommand = new RelayCommand<bool>(staysOpen =>
         {
            menuVm.PopupStaysOpen = staysOpen;
         });

         // There is some special initializations for custom effects, such as watermarks.
         if (effectVm.EffectType == EffectType.Watermark)
         {
            // A Watermark type whose settings object is not the watermark subclass gets no file
            // command.
            if(effectVm is EffectSettingsWatermark watermarkSettings)
               watermarkSettings.SelectWatermarkFileCommand = CaptureViewModel.Instance().SelectWatermarkFileCommand;
         }
      }

      public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
      {
         throw new NotSupportedException();
      }

      /// <summary>
      /// Encapsulate all the logic of setting up the Effect menu.
      /// </summary>
      /// <param name="idx">The index of the menu being modified.</param>
      /// <param name="parent"> The parent menu for these menu items</param>
      /// <param name="settings">The underlying CaptureSettings.</param>
      /// <returns>The menu items for one effect in the Effects menu.</returns>
      private ObservableCollection<MenuItemVm> CreateEffectMenuItems(int idx, CaptureMenuRootVm parent, CaptureSettings settings)
      {
         var vmList = new ObservableCollection<MenuItemVm>
         {
            CreateEffectMenuItem(EffectType.None, idx, parent, settings,
               $"EffectNone{idx + 1}")
         };

         // The null entry sits between the effect choices and the Add item, likely as a separator.
         var leftover = new ObservableCollection<MenuItemVm>
         {
            CreateEffectMenuItem(EffectType.Text, idx, parent, settings,
               EffectToAutomationId(EffectType.Text, idx)),
            CreateEffectMenuItem(EffectType.Callout, idx, parent, settings,
               EffectToAutomationId(EffectType.Callout, idx)),
            CreateEffectMenuItem(EffectType.Freehand, idx, parent, settings,
               EffectToAutomationId(EffectType.Freehand, idx)),
            CreateEffectMenuItem(EffectType.Line, idx, parent, settings,
               EffectToAutomationId(EffectType.Line, idx)),
            CreateEffectMenuItem(EffectType.Crop, idx, parent, settings,
               EffectToAutomationId(EffectType.Crop, idx)),
            CreateEffectMenuItem(EffectType.Shape, idx, parent, settings,
               EffectToAutomationId(EffectType.Shape, idx)),
            CreateEffectMenuItem(EffectType.Arrow, idx, parent, settings,
               EffectToAutomationId(EffectType.Arrow, idx)),
            CreateEffectMenuItem(EffectType.StepNumber, idx, parent, settings,
               EffectToAutomationId(EffectType.StepNumber, idx)),
            CreateEffectMenuItem(EffectType.Effects, idx, parent, settings,
               EffectToAutomationId(EffectType.Effects, idx)),
            CreateEffectMenuItem(EffectType.Cursor, idx, parent, settings,
               EffectToAutomationId(EffectType.Cursor, idx)),
            CreateEffectMenuItem(EffectType.Watermark, idx, parent, settings,
               EffectToAutomationId(EffectType.Watermark, idx)),
            CreateEffectMenuItem(EffectType.Emoji, idx, parent, settings,
               EffectToAutomationId(EffectType.Emoji, idx)),
            null,
            new MenuItemVm
            {
               // The Add effect menu item which adds the effect in the next index.
               Text = Resources.MenuAddEffect,
               Command = new RelayCommand(()=>settings.CaptureEffects.Add(new EffectSettings())),
               Uid = $"MenuAddEffect{idx + 1}"
            }
         };

         // The Remove effect menu item which removes the effect at the current index.
         // if the Effects count goes to 0 we add none back in.
         leftover.Add(
            new MenuItemVm
            {
               Text = Resources.MenuRemoveEffect,
               Command = new RelayCommand(() =>
               {
                  // The last effect is never removed; it is replaced with a default so the list
                  // keeps at least one entry, matching MakeValid.
                  if (settings.CaptureEffects.Count == 1)
                  {
                     settings.CaptureEffects[0] = new EffectSettings();
                     parent.Header = Resources.ToolNone;
                  }
                  else settings.CaptureEffects.RemoveAt(idx);
               }),
               Uid = $"MenuRemoveEffect{idx + 1}"
            });
         foreach (var vm in leftover)
         {
            vmList.Add(vm);
         }
         return vmList;
      }

      /// <summary>
      /// Create an individual menu item for the effects menu. This handles setting the proper command,
      /// name and checked state.
      /// </summary>
      /// <param name="effect">The effect to "convert" to a menu item</param>
      /// <param name="idx">The index into the underlying effects.</param>
      /// <param name="parent">The parent menu vm for these menu settings.</param>
      /// <param name="settings">The underlying capture settings.</param>
      /// <param name="uid">The automation id for this vm.</param>
      /// <returns>The created menu vm</returns>
      private MenuItemVm CreateEffectMenuItem(EffectType effect,
         int idx, CaptureMenuRootVm parent, CaptureSettings settings, string uid)
      {
         var effectTitle = EffectToStringTitle(effect);
         var vm = new MenuItemVm
         {
            Text = effectTitle,
            Command = new RelayCommand(() =>
            {
               // Replaces the whole effect object at this slot with the type's defaults, so
               // settings from the previous effect are lost.
               settings.CaptureEffects[idx] = DefaultEffectSettings.FromType(effect);
               parent.Header = effectTitle;
            }),
            IsChecked = settings.CaptureEffects[idx].EffectType == effect,
            Uid = uid,
         };
         return vm;
      }

      private bool HasEditableSettings(EffectType effectType)
      {
         // Depends on the enum order: every type declared between Callout and Emoji counts as
         // editable.
         return effectType >= EffectType.Callout && effectType <= EffectType.Emoji;
      }

      private string EffectToStringTitle(EffectType effectType)
      {
         return (string)_effectNameConverter.Convert(DefaultEffectSettings.FromType(effectType), typeof(string), false,
            CultureInfo.CurrentCulture);
      }

      private string EffectToAutomationId(EffectType effectType, int effectIndex)
      {
         // Spaces are removed from the localized title, so automation ids change with the UI
         // language, for example "EffectStepNumber3" for index 2.
         string effectName = EffectToStringTitle(effectType).Replace(" ", "");
         return $"Effect{effectName}{effectIndex + 1}";
      }

      private readonly EffectToStringConverter _effectNameConverter = new EffectToStringConverter();
   }
}
