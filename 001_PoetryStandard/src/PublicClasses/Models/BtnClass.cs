/*
 * Defines two minimal types: a button description whose properties are all private, and a view
 * model that declares a PropertyChanged event.
 */
using System.ComponentModel;
using Xamarin.Forms;

namespace PoetryStandard.PublicClasses.Models
{
    public class BtnClass
    {
        string BtnText { get; set; }
        bool isVisible { get; set; }
        Color BGColor { get; set; }
    }
    public class BtnViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
