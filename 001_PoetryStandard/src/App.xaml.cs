/*
 * Sets up the application at startup: it builds a set of named styles into the application
 * resource dictionary, then picks the first page based on the language saved in local storage,
 * wrapping that page in a navigation page with the app's bar colours. Each startup stage runs in
 * its own try block. A failure in styling or navigation is reported through the platform toast
 * service and does not stop the constructor. The static Database property opens the SQLite-backed
 * store on first access. The static screen fields are read while the styles are built, so the
 * values they hold at construction time are the ones the MainStack style keeps.
 */
using System;
using System.IO;

using Xamarin.Forms;
using PoetryStandard.Views;
using PoetryStandard.PublicClasses;
using PoetryStandard.Interfaces;

namespace PoetryStandard
{
    public partial class App : Application
    {
        /// <summary>
        /// Screen size shared statically; CreateStyles copies ScreenWidth into the MainStack style
        /// as a boxed int when it runs, so later changes to these fields do not update that style.
        /// </summary>
        public static int ScreenWidth;
        public static int ScreenHeight;
        /// <summary>
        /// Backing field for Database; null until the first read of the property.
        /// </summary>
        private static PoetryDatabase database;
        public static PoetryDatabase Database
        {
            get
            {
                // The first read creates the database with its file in the per-user local
                // application data folder, and every later read returns that same instance.
                if (database == null)
                {
                    database = new PoetryDatabase(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ShairSQLite.db3"));
                }
                return database;
            }
        }
        public App()
        {
            try
            {
                // Loads the XAML-declared parts of the application; any exception from it is
                // swallowed and startup continues with the styles.
                InitializeComponent();
            }
            catch (Exception ex1)
            {
            }
            try
            {
                // Styles are registered before the main page is built, so their keys already exist
                // when the pages below are constructed.
                CreateStyles();
            }
            catch (Exception ex1)
            {
                // A failed style setup shows a short toast and still lets the navigation setup
                // below run.
                DependencyService.Get<IToast>().ShowShortToast("Some Issue with CreateStyles()");
            }
            try { 
            NavigationPage nav ;
            
            // Only a stored value equal to the empty string makes ChooseLanguage the root page.
            // Any other value, including null, is copied into the static Shair.SelectedLanguage
            // before DownloadPage becomes the root.
            if(LocalStorage.SelectedLanguage =="")
            {
                    nav = new NavigationPage(new ChooseLanguage());
            }
            else
            {
                    Shair.SelectedLanguage = LocalStorage.SelectedLanguage;
                    nav = new NavigationPage(new DownloadPage());
            }
            // Bar colouring has its own try block, so a styling failure here still lets nav be
            // assigned as MainPage.
            try
            {
                nav.BarTextColor = Color.White;
                nav.BarBackgroundColor = Constants.Flamingo;
            }
            catch (Exception ex1)
            {
                DependencyService.Get<IToast>().ShowShortToast("Some Issue with Nave Bar Styling");
            }
            // MainPage is assigned last, so it is set only if the page construction above
            // succeeded; an exception from either page constructor skips this line and shows a
            // toast instead.
            MainPage =nav;
            }
            catch (Exception ex1)
            {
                DependencyService.Get<IToast>().ShowShortToast("Some Issue with Nave Page Assignment");
            }
        }

        /// <summary>
        /// Switches the TabbedPage that directly contains p back to its first child. p's parent
        /// must be a TabbedPage with at least one child; otherwise the cast gives null or the index
        /// is out of range, and an exception is thrown.
        /// </summary>
        public static void SwitchCurrentTab(Page p)
        {
            var t = p.Parent as TabbedPage;

            t.CurrentPage = t.Children[0];
        }

        /// <summary>
        /// Builds the shared styles and adds each one to the application resource dictionary under
        /// a string key, so any lookup must use the exact key string given here. labelStyle itself
        /// is never added and serves only as the BasedOn parent of the two poetry label styles.
        /// </summary>
        void CreateStyles()
        {
            // Sets the label font family from a bundled font file, written in the file#family
            // form.
            var labelStyle = new Style(typeof(Label))
            {
                Setters = {
                new Setter { Property = Label.FontFamilyProperty, Value = Device.RuntimePlatform == Device.Android ? "JameelNooriNastaleeq.ttf#JameelNooriNastaleeq" : "JameelNooriNastaleeq.ttf#JameelNooriNastaleeq" },
            }
            };

            var listsStyle = new Style(typeof(ListView))
            {
                Setters = {

                    new Setter {
                        Property = ListView.SeparatorColorProperty, Value = Constants.Flamingo
                    },
                    new Setter {
                        Property = ListView.SeparatorVisibilityProperty, Value = SeparatorVisibility.Default
                    },
                    new Setter {
                        Property = ListView.HasUnevenRowsProperty, Value = true
                    },
                }
            };

            // Adding a key that already exists throws, so CreateStyles can run only once per
            // resource dictionary; the constructor's try block catches that exception and shows a
            // toast.
            Application.Current.Resources.Add("listsStyle", listsStyle);

            var samePage = new Style(typeof(Page))
            {
                Setters = {

                    new Setter {
                        // Registered as "Samepage", giving any page that uses it the same light
                        // background colour.
                        Property = Page.BackgroundColorProperty, Value = Constants.veryLightOrange
                    },
                }
            };

            Application.Current.Resources.Add("Samepage", samePage);

            var itemsStack = new Style(typeof(StackLayout))
            {
                Setters = {

                    new Setter {
                        // Registered as "ItemStack": children are laid out in a row, with 10 units
                        // of margin left and right and 5 units top and bottom.
                        Property = StackLayout.OrientationProperty, Value = StackOrientation.Horizontal
                    },
                    new Setter {
                        Property = StackLayout.MarginProperty, Value = new Thickness(10,5,10,5)
                    },
                }
            };

            Application.Current.Resources.Add("ItemStack", itemsStack);

            var colorBox = new Style(typeof(StackLayout))
            {
                Setters = {

                    new Setter {
                        // Registered as "ColorBox": a 50 by 50 size request for a small square
                        // block.
                        Property = StackLayout.HeightRequestProperty, Value = 50
                    },
                    new Setter {
                        Property = StackLayout.WidthRequestProperty, Value = 50
                    },
                }
            };

            Application.Current.Resources.Add("ColorBox", colorBox);

            var mainStack = new Style(typeof(StackLayout))
            {
                Setters = {

                    new Setter {
                        // Width and height both take ScreenWidth, so the box is square and sized
                        // from whatever the screen width was when this ran.
                        Property = StackLayout.WidthRequestProperty, Value = ScreenWidth
                    },
                        new Setter {
                        Property = StackLayout.HeightRequestProperty, Value = ScreenWidth
                    },
                }
            };

            Application.Current.Resources.Add("MainStack", mainStack);

            var poetryStyle = new Style(typeof(Label))
            {
                BasedOn = labelStyle,
                Setters = {

                    new Setter {
                        // BasedOn makes these labels inherit the font from labelStyle while adding
                        // black text, margins, size 17 and word wrap. Setters here take precedence
                        // over the parent's setters for the same property.
                        Property = Label.TextColorProperty, Value = Color.Black
                    },
                    new Setter {
                        Property = Label.MarginProperty, Value = new Thickness(10, 5, 10, 0)
                    },
                    new Setter {
                        Property = Label.FontSizeProperty, Value = 17
                    },
                    new Setter {
                        Property = Label.LineBreakModeProperty, Value = LineBreakMode.WordWrap
                    },
                }
            };

            Application.Current.Resources.Add("PoetryText", poetryStyle);


            var poetryInfoStyle = new Style(typeof(Label))
            {
                BasedOn = labelStyle,
                Setters = {

                    new Setter {
                        // Same font parent as PoetryText, with black text and side margins only,
                        // and no size or wrap setters.
                        Property = Label.TextColorProperty, Value = Color.Black
                    },
                    new Setter {
                        Property = Label.MarginProperty, Value = new Thickness(10, 0, 10, 0)
                    },
                }
            };

            Application.Current.Resources.Add("PoetryInfoText", poetryInfoStyle);


            var horizontalSeparatore = new Style(typeof(StackLayout))
            {
                Setters = {

                    new Setter {
                        // A strip one unit high at half opacity that fills the available width,
                        // drawn in the accent colour as a thin divider line.
                        Property = StackLayout.BackgroundColorProperty, Value = Constants.Flamingo
                    },
                   new Setter {
                        Property = StackLayout.HeightRequestProperty, Value = 1
                    },
                   new Setter {
                        Property = StackLayout.OpacityProperty, Value = 0.5
                    },
                   new Setter {
                        Property = StackLayout.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand
                    }
                }
            };

            Application.Current.Resources.Add("HorizontalSeparator", horizontalSeparatore);



            var roundButtons = new Style(typeof(Button))
            {
                Setters ={
                    new Setter {
                        // Registered as "PrimaryButton": accent background, white text and a
                        // corner radius of 0, which gives square corners.
                        Property = Button.BackgroundColorProperty, Value = Constants.Flamingo
                    },
                    new Setter {
                        Property = Button.CornerRadiusProperty, Value = 0
                    },
                    new Setter {
                        Property = Button.TextColorProperty, Value =  Color.White
                    },
                }
            };


            Application.Current.Resources.Add("PrimaryButton", roundButtons);


            var smallImageBtn = new Style(typeof(Button))
            {
                Setters ={
                    new Setter {
                        // Transparent buttons with no border, so only their content shows.
                        Property = Button.BackgroundColorProperty, Value = Color.Transparent
                    },
                    new Setter {
                        Property = Button.BorderWidthProperty, Value = 0
                    },
                }
            };

            Application.Current.Resources.Add("SmallImageBtn", smallImageBtn);


            var smallImages = new Style(typeof(Image))
            {
                Setters ={
                new Setter { 
                                // Fixes small images at a 20 by 20 size request.
                                Property = Image.HeightRequestProperty, Value = 20},
                new Setter { 
                    Property = Image.WidthRequestProperty, Value = 20},
                }

            };

            Application.Current.Resources.Add("SmallImages", smallImages);



            var gridsStyle = new Style(typeof(Grid))
            {
                Setters ={
                    new Setter {
                        // Row spacing is -7 on Android and 0 elsewhere, so rows sit closer
                        // together on Android. The margin and padding setters use base-class
                        // properties that Grid inherits.
                        Property = Grid.BackgroundColorProperty, Value = Color.White
                    },
                    new Setter {
                        Property = StackLayout.MarginProperty, Value = new Thickness(0, 10, 0, 0)
                    },
                   new Setter {
                        Property = Grid.RowSpacingProperty, Value = Device.RuntimePlatform == Device.Android ? -7 : 0
                    },
                    new Setter {
                        Property = Grid.ColumnSpacingProperty, Value = 0
                    },
                    new Setter {
                        Property = Layout.PaddingProperty, Value = 5
                    },

                }
            };

            Application.Current.Resources.Add("PoetryGrid", gridsStyle);



            var LabelButtonsStyle = new Style(typeof(Button))
            {
                Setters ={
                    new Setter {
                        // Transparent background with accent-coloured text, so these buttons look
                        // like coloured text; they are aligned to the start vertically.
                        Property = Button.BorderRadiusProperty, Value = 0
                    },
                    new Setter {
                        Property = Button.TextColorProperty, Value = Constants.Flamingo
                    },
                    new Setter {
                        Property = Button.BackgroundColorProperty, Value = Color.Transparent
                    },
                    new Setter {
                        Property = Button.VerticalOptionsProperty, Value = LayoutOptions.Start
                    },
                }
            };

            Application.Current.Resources.Add("labelBtns", LabelButtonsStyle);
            var LabelImgStyle = new Style(typeof(Image))
            {
                Setters ={
                  new Setter { 
                                // Android images get a 5-unit bottom margin and other platforms
                                // get 0; every image using this style requests 36 by 36.
                                Property = Image.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand},
                   new Setter { 
                                Property = Image.MarginProperty, Value = Device.RuntimePlatform== Device.Android? new Thickness(0,0,0,5) : 0},
                    new Setter { 
                                Property = Image.HeightRequestProperty, Value = 36},
                    new Setter { 
                    Property = Image.WidthRequestProperty, Value = 36},
                }

            };

            Application.Current.Resources.Add("SmallImgBtns", LabelImgStyle);

            var SearchBarStyle = new Style(typeof(SearchBar))
            {
                Setters ={
                    new Setter {
                        // Search bars use the same bundled font reference as labels, on a light
                        // grey background.
                        Property = SearchBar.FontFamilyProperty, Value = Device.RuntimePlatform == Device.Android ? "JameelNooriNastaleeq.ttf#JameelNooriNastaleeq" : "JameelNooriNastaleeq.ttf#JameelNooriNastaleeq"
                    },
                                        new Setter {
                        Property = SearchBar.BackgroundColorProperty, Value = Color.LightGray
                    },
                }
            };

            Application.Current.Resources.Add("SearchBarStyle", SearchBarStyle);
        }
    }
}
