/*
 * Button subclass with an empty constructor and no added members.
 */
using Xamarin.Forms;

namespace PoetryStandard.PublicClasses
{
    public class NativeButton : Button
    {
        public NativeButton()
        {
        }
    }
}
