/*
 * Message naming a view type and the view model to show in it, with DialogResult as a settable
 * slot for the outcome.
 */
using GalaSoft.MvvmLight;

namespace IISFtpManager.Model
{
    public class OpenDialog
    {
        public OpenDialog(System.Type view, ViewModelBase viewModel)
        {
            this.View = view;
            this.ViewModel = viewModel;
        }

        public bool? DialogResult { get; set; }

        public System.Type View { get; set; }

        public ViewModelBase ViewModel { get; set; }
    }
}
