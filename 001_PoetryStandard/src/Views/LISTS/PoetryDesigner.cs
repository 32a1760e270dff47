/*
 * A page for styling the two lines of a poem over a background. Its handlers step through 16
 * embedded background images, cycle the image aspect, set both lines' font size from a slider,
 * toggle bold, pick a font per platform, swap the image for a button's colour and save a
 * screenshot. The index and aspindex fields keep their positions between clicks.
 */
namespace PoetryStandard.Views.LISTS
{
	using System;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	using Plugin.Connectivity;
    using Plugin.Screenshot;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PoetryDesigner : ContentPage
	{

		/// <summary>
		/// Position in asp. The first SetImage call moves it from 0 to 1, so AspectFit is the first
		/// aspect applied.
		/// </summary>
		int aspindex;
		/// <summary>
		/// Ranges over 1..MaxIndex and fills the number in the resource names image1.jpg to
		/// image16.jpg.
		/// </summary>
		int index = 1;
		int MaxIndex = 16;

		Aspect[] asp = { Aspect.AspectFill, Aspect.AspectFit, Aspect.Fill };
		public PoetryDesigner(Shair s)
		{
			InitializeComponent();
			Title = "پوسٹر ڈیزائنر";
			BGImage.WidthRequest = App.ScreenWidth;
			// Half the screen width gives a 2:1 banner.
			BGImage.HeightRequest = (App.ScreenWidth / 2);
			LineOne.Text = s.LineOne;
			LineTwo.Text = s.LineTwo;

		}

		public void NextClicked(object sender, EventArgs e)
		{
			 // Wraps forward, so from 16 the next image is 1.
			 if (index < MaxIndex)
			{
				index++;
			}
			 else { index = 1; }

			BGImage.Source = ImageSource.FromResource("PoetryStandard.MyImages.PoetryBackgroundImages.image" + index + ".jpg");

		}
		public void PreviousClicked(object sender, EventArgs e)
		{
			
			// Wraps backward, so from 1 the previous image is 16.
			if (index > 1)
			{
				index--;
			}
			else { index = MaxIndex; }
			BGImage.Source = ImageSource.FromResource("PoetryStandard.MyImages.PoetryBackgroundImages.image" + index + ".jpg");
		}

		public void ChangePoetryTextColor(object sender,EventArgs e)
		{
		}

		private Color GetARandomColor()
		{
			Color[] ColorsArray = new Color[] { Color.Red, Color.Green, Color.Yellow, Color.Tomato, Color.Blue, Color.White, Color.Violet };
			Random r = new Random();
			int indx = r.Next(0, ColorsArray.Length);
			return ColorsArray[indx];
		}

		public void SliderValueChanged(object sender, EventArgs e)
		{
			try
			{
				// Both lines get the same size from the slider that raised the event.
				LineOne.FontSize = LineTwo.FontSize = ((Slider)sender).Value;
			}
			catch (Exception)
			{

			}
				

		}

		public void FrameSwtichEnabled(object sender, Xamarin.Forms.ToggledEventArgs e)
		{
		}



		public void ChangeFrameColor(object sender, EventArgs e)
		{
		}

		public void SetImage(object sender , EventArgs e)
		{
			aspindex++;
			// Wraps after Fill (index 2) back to AspectFill (index 0).
			if (aspindex==asp.Length)
			{
				aspindex = 0;
			}
			BGImage.Aspect = asp[aspindex];
		}

		public void BoldClicked(object sender, EventArgs e)
		{
			var o = LineOne.FontAttributes;
			// Only an exact Bold switches off. Any other value, such as Italic, becomes Bold.
			if (o.Equals(FontAttributes.Bold))
			{
				LineTwo.FontAttributes = LineOne.FontAttributes = FontAttributes.None;
			}
			else
			{
				LineTwo.FontAttributes = LineOne.FontAttributes = FontAttributes.Bold;
			}
		}
		private void ChangeColor(object sender, EventArgs e)
		{
			var v = (Button)sender;
			// The image is cleared so the copied background colour is visible.
			BGImage.Source = null;
			BGImage.BackgroundColor = v.BackgroundColor;
		}
		private void Button_Clicked(object sender, EventArgs e)
		{
			if (Device.RuntimePlatform == Device.Android) { LineTwo.FontFamily =  LineOne.FontFamily = "Zafar.ttf#JameelNooriNastaleeq"; }
			else
			{
				LineTwo.FontFamily = LineOne.FontFamily = "Zafar.ttf#Zafar";
			}
		}

        private async void TakeScreenshotAsync(object sender,EventArgs e)
        {
          await  CrossScreenshot.Current.CaptureAndSaveAsync();
        }


        private void TakeScreenshot(object sender, EventArgs e)
        {
            // The call is not awaited, so this handler returns before the capture ends.
            TakeScreenshotAsync(sender, e);
        }
    }
}
