/*
 * Builds a poetry card page sized from the screen width. The parameterless constructor makes the
 * poem stack as tall as the screen is wide, sizes both poem lines and the two name labels, and
 * then fills in the line text. The constructor taking a Shair only loads the XAML layout. The
 * remaining handlers are for navigation, colour, screenshot and slider events.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PoetryStandard.PublicClasses;


using Plugin.Connectivity;
using Plugin.Share;
using Plugin.Share.Abstractions;

namespace PoetryStandard.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageShairCard : ContentPage
    {
        
        /// <summary>
        /// Public handle to the XAML stack, so other code can reach the poem area after
        /// construction.
        /// </summary>
        public StackLayout poetrystack;

        public ImageShairCard()
        {
            InitializeComponent();
            poetrystack = PoetryStack;
            // Height is set to the screen width, so the stack is as tall as the screen is wide.
            poetrystack.HeightRequest= poetrystack.HeightRequest= App.ScreenWidth;
            LineOne.WidthRequest = LineTwo.WidthRequest =  App.ScreenWidth;
            LineOne.HeightRequest = LineTwo.HeightRequest = 50;
            PoetName.HeightRequest =SelectionName.HeightRequest = 50;
            PoetName.WidthRequest = SelectionName.WidthRequest = 200;
            LineOne.Text= "ریختہ کے تہم ہی نہیں ہو استاد غالب";
            LineTwo.Text= "کہتے ہیں کسی زمانے میں کوئی میر بھی تھا";
            LineOne.Text = "This is Line One";
        }


        public ImageShairCard(Shair s)
        {
            InitializeComponent();


        }
        public void NextClicked(Object sender, EventArgs e)
        {

        }


        public void PreviousClicked(Object sender, EventArgs e)
        {

        }


        public void ChangePoetryTextColor(Object sender, EventArgs e)
        {
            Color[] colours = new Color[5] { Color.Red, Color.Green, Color.Yellow, Color.Tomato, Color.Blue };
            Random r = new Random();
            // Next's upper bound is exclusive, so rand falls in 0 to 4 and is always a valid index
            // into colours.
            var rand = r.Next(0, colours.Length);

            
        }


        public void TakeScreenshot(Object sender, EventArgs e)
        {

        }


        public void SliderValueChanged(Object sender, EventArgs e)
        {

        }



    }
}
