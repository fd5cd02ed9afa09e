/*
 * A top-level menu entry that is itself the list of its sub-menu view models. It builds every
 * sub-menu view model once from the model and keeps them in a private backing collection. It shows
 * them only while expanded, so a bound list reveals or hides the children as the collection fills
 * or empties.
 */
using MvvmHelpers;
using QUABETO.Beneficiary.Model;
using System.Collections.Specialized;
using System.ComponentModel;

namespace QUABETO.Beneficiary.ViewModels
{
    public class RootMenuViewModel : ObservableRangeCollection<SubMenuViewModel>, INotifyPropertyChanged
    {
        public RootMenuViewModel(RootMenu rootMenu, bool expanded = false)
        {
            RootMenu = rootMenu;
            _expanded = expanded;

            foreach (var subMenu in rootMenu.SubMenus)
            {
                subMenus.Add(new SubMenuViewModel(subMenu));
            }

            if (expanded)
                AddRange(subMenus,NotifyCollectionChangedAction.Add);
        }

        public RootMenuViewModel()
        {
            
        }

        /// <summary>
        /// Holds the full child set for the entry's lifetime; the inherited collection holds only
        /// what is currently shown.
        /// </summary>
        ObservableRangeCollection<SubMenuViewModel> subMenus = new ObservableRangeCollection<SubMenuViewModel>();

        bool _expanded;
        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                // Without this check, setting true twice would append the same children a second
                // time.
                if (_expanded != value)
                {
                    _expanded = value;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(Expanded)));
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(StateIcon)));
                    if (_expanded)
                        AddRange(subMenus,NotifyCollectionChangedAction.Add);
                    else
                        Clear();
                }
            }
        }

        public string StateIcon
        {
            // The icon depends only on Expanded, which is why the setter also raises StateIcon.
            get { return Expanded ? "arrow_a.png" : "arrow_b.png"; }
        }

        public string Name
        {
            get { return RootMenu.Name; }
        }

        public RootMenu RootMenu { get; set; }
    }
}
