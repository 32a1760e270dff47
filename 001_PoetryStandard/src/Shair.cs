/*
 * Defines one poetry record mapped through the SQLite attributes. Each record holds the text,
 * poet, chooser and tag in a main form and a Roman form. Several properties are computed rather
 * than stored: LineOne and LineTwo split the text on '*' and choose the form that matches the
 * language saved in LocalStorage. The bookmark flag and heart image are read from and written to
 * LocalStorage, keyed by ObjectID.
 */
using System;
using SQLite;
using PoetryStandard.PublicClasses;

namespace PoetryStandard
{
    public class Shair
    {
        /// <summary>
        /// Shared by all instances. App copies the saved language into it at startup, while LineOne
        /// and LineTwo read LocalStorage directly instead.
        /// </summary>
        public static string SelectedLanguage;
        public string ObjectID { get; set; }
        public string PoetName { get; set; }

        public string PoetNameRoman { get; set; }
        public string Shairi { get; set; }
        public string ShairiRoman { get; set; }
        public int MyID { get; set; }

        /// <summary>
        /// Auto-incremented primary key assigned by SQLite on insert, separate from the string
        /// ObjectID used as the bookmark key.
        /// </summary>
        [PrimaryKey, AutoIncrement, Indexed]
        public int ID { get; set; }
        public string ChoiceOf { get; set; }
        public string ChoiceOfRoman { get; set; }
        public bool ISApproved { get; set; }
        public string TAG { get; set; }

        public string TAGRoman { get; set; }

        public string ChoiceOfString
        {
            get
            {
                // Puts a fixed label in front of ChoiceOf; a null ChoiceOf yields just the label.
                return "انتخاب - " + ChoiceOf;
            }
        }       
        /// <summary>
        /// The bookmark state is not held in the object: each get and set goes to LocalStorage,
        /// keyed by ObjectID.
        /// </summary>
        public bool IsBookMarked
        {
            get
            {
                return LocalStorage.ISBookMarkQuestion(ObjectID);
            }
            set
            {
                LocalStorage.BookMarkQuestion(ObjectID, value);
            }
        }
        public int Likes { get; set; }

        public string LineOne
        {
            get
            {
                // For text "a*b", LineOne gives "a" and LineTwo gives "b". When the text has no
                // '*', LineTwo's index 1 is out of range, and the catch returns "", as it also
                // does for null text.
                try
                {
                    if (LocalStorage.SelectedLanguage == Constants.UrduLanguage)
                        return Shairi.Split('*')[0];
                    else
                        return ShairiRoman.Split('*')[0];
                }
                catch
                {
                    return "";
                }

            }
        }
        public string LineTwo
        {
            get
            {
                try
                {
                    if (LocalStorage.SelectedLanguage == Constants.UrduLanguage)
                        return Shairi.Split('*')[1];
                    else
                        return ShairiRoman.Split('*')[1];
                }
                catch (Exception ex)
                {
                    return "";
                }
            }
        }


        public string HeartString
        {
            get
            {
                // Chooses the filled or empty heart image from the current bookmark state. The
                // setter discards any value, so writes through a binding have no effect.
                if (IsBookMarked)
                    return "heartfill.png";
                else
                    return "heartempty.png";                
            }
            set
            {
             
            }
        }

    }
}
