using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using SnagitCommonDotNet.Utilities;

namespace CaptureDotNet
{
    /// <summary>
    /// The profile group view model.
    /// </summary>
    public class ProfileGroupViewModel : VmBase
    {
        /// <summary>
        /// The profiles.
        /// </summary>
        private ObservableCollection<ProfileViewModel> _profiles;

        /// <summary>
        /// The group name.
        /// </summary>
        private string _groupName;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProfileGroupViewModel"/> class.
        /// </summary>
        public ProfileGroupViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProfileGroupViewModel"/> class.
        /// </summary>
        /// <param name="groupId">
        /// The group id.
        /// </param>
        public ProfileGroupViewModel(string groupId)
        {
            // Only this constructor creates Profiles. The parameterless one leaves it null until
            // it is set.
            this.Profiles = new ObservableCollection<ProfileViewModel>();
            // GroupId raises no change notification, unlike Profiles and GroupName, so bindings do
            // not see later changes to it.
            this.GroupId = groupId;
        }

        /// <summary>
        /// Gets or sets the profiles.
        /// </summary>
        public ObservableCollection<ProfileViewModel> Profiles
        {
            get
            {
                return this._profiles;
            }

            set
            {
                // Replacing the collection notifies bindings. Items added to the existing
                // collection are reported by the collection itself.
                this._profiles = value;
                this.OnPropertyChanged("Profiles");
            }
        }

        /// <summary>
        /// Gets or sets the group name.
        /// </summary>
        public string GroupName
        {
            get
            {
                return this._groupName;
            }

            set
            {
                this._groupName = value;
                this.OnPropertyChanged("GroupName");
            }
        }

        /// <summary>
        /// Gets or sets the group id.
        /// </summary>
        public string GroupId { get; set; }
    }
}
