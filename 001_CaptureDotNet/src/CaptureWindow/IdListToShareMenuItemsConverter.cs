/*
 * Turns the capture settings' list of share destination ids into one menu root per destination,
 * for a WPF multi-binding. Convert walks ShareDestinationIds and picks each root's header from the
 * matching enabled output, the chosen program or the None output. It fills each root with items
 * from CreateShareMenuItems. Each item's command writes back into ShareDestinationIds at its
 * root's index and calls SetContext, which picks what the root's settings button binds to. The
 * output manager and feature switch are resolved once into static fields. If either is null, or
 * any binding input is missing, Convert returns an empty collection.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using WPFCommonViewModel.Command;
using System.Windows.Data;
using SnagitCommonDotNet.Outputs;
using static ObsaDex.DependencyInjection.Dependency;
using System.Collections.Generic;
using SnagitCommonDotNet.ProgramOutput;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNetRes;
using Identity.Product.Services.Extensions;

namespace CaptureDotNet.CaptureWindow
{
    public class IdListToShareMenuItemsConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            // Only values[1] to values[3] are read. An `as` cast yields null for a wrong type, and
            // the guard below turns that into an empty result.
            var outputs = values[1] as IReadOnlyCollection<OutputViewModel>;
            CaptureSettings currentCaptureSettings = values[2] as CaptureSettings;
            ObservableCollection<ProgramOutputSettings> programs = values[3] as ObservableCollection<ProgramOutputSettings>;

            var shareItems = new ObservableCollection<CaptureMenuRootVm>();

            if (currentCaptureSettings?.ShareDestinationIds == null || outputs == null || programs == null || _outputManager == null || _features == null)
            {
                return shareItems;
            }

            // A non-null parameter is taken as the share type. Otherwise the capture mode picks
            // it: image mode gives Image, video mode gives Video, and any other mode gives All.
            DocumentShareType docType = (DocumentShareType?)parameter ?? (currentCaptureSettings.CaptureMode == CaptureMode.CaptureModeImage ? DocumentShareType.Image : currentCaptureSettings.CaptureMode == CaptureMode.CaptureModeVideo ? DocumentShareType.Video : DocumentShareType.All);

            for (var i = 0; i < currentCaptureSettings.ShareDestinationIds.Count; i++)
            {
                // An id with no enabled match falls back to OutputViewModel.None, so every root
                // still gets a title.
                OutputViewModel output = _outputManager.ViewModel.EnabledOutputs.FirstOrDefault(a => a.MatchesId(currentCaptureSettings.ShareDestinationIds[i])) ?? OutputViewModel.None;
                
                var rootVm = new CaptureMenuRootVm
                {
                    Header = output.Title
                };
                // The header starts as the output title. For the program slot with a chosen
                // program, it becomes that program's DisplayName. Any multi-track mode other than
                // None overrides both with the None title.
                if (currentCaptureSettings.ShareDestinationIds[i] == ProgramOutputId && currentCaptureSettings.ProgramOutput != null)
                {
                    rootVm.Header = currentCaptureSettings.ProgramOutput.DisplayName;
                }
                if (currentCaptureSettings.MultiTrackMode != MultiTrackMode.None)
                {
                    rootVm.Header = OutputViewModel.None.Title;
                }
                rootVm.Items = CreateShareMenuItems(i, rootVm, outputs, docType, currentCaptureSettings, programs);
                // Runs after Items are built, so the root's settings button matches the id
                // currently stored in this slot.
                SetContext(currentCaptureSettings.ShareDestinationIds[i], rootVm, currentCaptureSettings);
                shareItems.Add(rootVm);
            }
            return shareItems;
        }

        /// <summary>
        /// Builds one root's items in this order: the None item, the matching outputs, a null
        /// followed by the valid programs, and then the add/remove entries after a null. Every
        /// command captures idx, so each one acts on whatever slot sits at that position when it
        /// runs.
        /// </summary>
        private ObservableCollection<MenuItemVm> CreateShareMenuItems(int idx, CaptureMenuRootVm parent, IReadOnlyCollection<OutputViewModel> outputs, DocumentShareType docType, CaptureSettings settings, ObservableCollection<ProgramOutputSettings> programs)
        {
            ObservableCollection<MenuItemVm> items = new ObservableCollection<MenuItemVm> {
                CreateOutputMenuItem(OutputViewModel.None, idx, parent, settings, "ShareNone")
            };

            // OCR captures offer only the None choice.
            if (settings.IsOcr)
            {
                return items;
            }
            // An output must support the share type. The program output and one other fixed id are
            // left out here; the program slot is reached through the program items added below.
            foreach (var output in outputs.Where(a => a.ShareTypes.HasFlag(docType) && a.OutputId != "25234" && a.OutputId != ProgramOutputId))
            {
                items.Add(CreateOutputMenuItem(output, idx, parent, settings, output.OutputId));
            }

            var validPrograms = programs.Where(program => IsValidProgram(program, settings))
                        .Select(p => CreateProgramMenuItem(p, idx, parent, settings));
            // The null only goes in when at least one program qualifies, so it always separates
            // outputs from programs.
            if (validPrograms.Count() > 0)
            {
                items.Add(null);
                items.AddRange(validPrograms);
            }

            var enableMultiTrackComboBox = _features.IsFeatureEnabled(SwitchedFeature.MultiTrackVideoOutput);
            var addRemoveItem = new List<MenuItemVm>();
            // Add appears when there is exactly one destination or the multi-track feature is off.
            // Remove appears only when that feature is off.
            if (settings.ShareDestinationIds.Count == 1 || !enableMultiTrackComboBox)
            {
                var menuAddItem = new MenuItemVm()
                {
                    Text = Resources.MenuAddShareDestination,
                    Command = new RelayCommand(() =>
                    {
                        // The new slot starts as None, so it cannot clash with any destination
                        // already in use.
                        settings.ShareDestinationIds.Add(OutputViewModel.None.OutputId);
                    }),
                };
                addRemoveItem.Add(menuAddItem);
            }
                
            if (!enableMultiTrackComboBox) 
            {
                var menuRemoveItem = new MenuItemVm()
                {
                    Text = Resources.MenuRemoveShareDestination,
                    Command = new RelayCommand(() =>
                    {
                        // Removing the only destination resets slot 0 to None and retitles the
                        // header instead of emptying the list, so one slot always remains.
                        if (settings.ShareDestinationIds.Count == 1)
                        {
                            settings.ShareDestinationIds[0] = OutputViewModel.None.OutputId;
                            parent.Header = OutputViewModel.None.Title;
                        }
                        else
                        {
                            settings.ShareDestinationIds.RemoveAt(idx);
                        }
                    })
                };
                addRemoveItem.Add(menuRemoveItem);
            }
            if (addRemoveItem.Count > 0)
            {
                // A null is added only if the list doesn't already end in one, which keeps two
                // nulls from sitting next to each other.
                if (items.Last() != null)
                {
                    items.Add(null);
                }

                items.AddRange(addRemoveItem);
            }
            
            return items;
        }

        /// <summary>
        /// An image program passes in image mode and a video program passes in video mode.
        /// All-in-one mode needs a program that does both. For example, an image-only program fails
        /// all-in-one unless settings.IsImage is also true.
        /// </summary>
        private bool IsValidProgram(ProgramOutputSettings program, CaptureSettings settings)
        {
            if (program.IsImageOutput && settings.IsImage)
            {
                return true;
            }
            if (program.IsVideoOutput && settings.IsVideo)
            {
                return true;
            }
            if (program.IsImageOutput && program.IsVideoOutput && settings.IsAllInOne)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The item is checked only when this slot holds the program id and the stored
        /// ProgramOutput has the same Executable and Parameters. It is enabled when this slot is
        /// already the program slot or no slot is, so a second slot can't pick the program output
        /// from this menu.
        /// </summary>
        private MenuItemVm CreateProgramMenuItem(ProgramOutputSettings program, int idx, CaptureMenuRootVm parent, CaptureSettings settings)
        {
            return new MenuItemVm()
            {
                Text = program.DisplayName,
                Command = new RelayCommand(() =>
                {
                    settings.ProgramOutput = program;
                    settings.ShareDestinationIds[idx] = ProgramOutputId;
                    SetContext(ProgramOutputId, parent, settings);
                }, () => settings.ShareDestinationIds[idx] == ProgramOutputId || !settings.ShareDestinationIds.Any(destId => destId.Equals(ProgramOutputId))),
                IsChecked = settings.ShareDestinationIds[idx] == ProgramOutputId && settings.ProgramOutput != null && settings.ProgramOutput.Executable == program.Executable && settings.ProgramOutput.Parameters == program.Parameters
            };
        }

        /// <summary>
        /// The None item is always enabled; any other item is enabled when this slot already holds
        /// its id or no slot does. For example, with ids {A, None}, slot 1's menu disables A
        /// because slot 0 holds it, while None stays enabled.
        /// </summary>
        private MenuItemVm CreateOutputMenuItem(OutputViewModel output, int idx, CaptureMenuRootVm parent, CaptureSettings settings, string uid)
        {
            var id = output.PluginId;
            return new MenuItemVm
            {
                Text = output.Title,
                Command = new RelayCommand(() =>
                {
                    settings.ShareDestinationIds[idx] = id;
                    SetContext(output.PluginId, parent, settings);
                }, () => id == OutputViewModel.None.OutputId || settings.ShareDestinationIds[idx] == id || !settings.ShareDestinationIds.Any(destId => destId.Equals(id))),
                IsChecked = settings.ShareDestinationIds[idx] == id,
                Uid = uid,
                Icon = output.IconBitmap,
            };
        }

        /// <summary>
        /// The FTP, local file and program ids get their matching settings object as the button
        /// context. The printer id gets CaptureViewModel's printer command and the view model
        /// itself. Any other id starts with a null context.
        /// </summary>
        private void SetContext(string pluginId, CaptureMenuRootVm rootVm, CaptureSettings settings)
        {
            switch (pluginId)
            {
                case FtpOutputId:
                    rootVm.ButtonDataContext = settings.ShareSettingsFtp;
                    break;
                case LocalFileOutputId:
                    rootVm.ButtonDataContext = settings.ShareSettingsFile;
                    break;
                case ProgramOutputId:
                    rootVm.ButtonDataContext = settings.ShareSettingsProgram;
                    break;
                case PrinterOutputId:
                    rootVm.ButtonCommand = CaptureViewModel.Instance().PrinterSettingsCommand;
                    rootVm.ButtonDataContext = CaptureViewModel.Instance();
                    break;
                default:
                    rootVm.ButtonDataContext = null;
                    break;
            }

            // If the switch left the context null and the output has options, the button runs the
            // output's ShowOptionsCommand, with the plugin id as its context.
            var output = DependencyContainer.Resolve<IOutputManager>().ViewModel.EnabledOutputs.FirstOrDefault(a => a.MatchesId(pluginId));
            if (output != null && output.HasOptions && rootVm.ButtonDataContext == null)
            {
                rootVm.ButtonCommand = output.ShowOptionsCommand;
                rootVm.ButtonDataContext = pluginId;
            }
        }

        /// <summary>
        /// Only one-way conversion is supported; calling this throws NotImplementedException.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private const string FtpOutputId = "25232";
        private const string ProgramOutputId = "25233";
        private const string LocalFileOutputId = "25235";
        private const string PrinterOutputId = "25239";

        /// <summary>
        /// Resolved once when the class is first used, and shared by every converter instance.
        /// </summary>
        private static readonly IOutputManager _outputManager = DependencyContainer.Resolve<IOutputManager>();
        private static readonly IFeatureSwitch _features = DependencyContainer.Resolve<IFeatureSwitch>();
    }
}
