/*
 * Wraps the cross-platform settings store so that each value is read and written through a static
 * property or method keyed by a string. Typed defaults apply when a key was never written.
 * Per-item flags build their key by appending a fixed suffix to the item ID.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using System.Collections.Generic;

namespace PoetryStandard.PublicClasses
{
    public static class LocalStorage
    {
        #region Settings


        public static string SelectedLanguage
        {
            // Returns an empty string until a language has been saved.
            get => CrossSettings.Current.GetValueOrDefault(nameof(SelectedLanguage), "");
            set => CrossSettings.Current.AddOrUpdateValue(nameof(SelectedLanguage), value);
        }

        /// <summary>
        /// Stores only true. Unlike BookMarkQuestion, it takes no value, so it cannot clear the
        /// flag.
        /// </summary>
        public static void LikeQuestion(string QuestionID)
        {
            // The suffix keeps like flags separate from bookmark flags for the same ID, for
            // example "42Liked" versus "42BookMarkQuestion".
            string ke = QuestionID + "Liked";
            CrossSettings.Current.AddOrUpdateValue(ke, true);

        }
        public static bool IsLikedQuestion(string QuestionID)
        {
            return CrossSettings.Current.GetValueOrDefault(QuestionID + "Liked", false);
        }


        public static void BookMarkQuestion(string QuestionID, bool val)
        {
            string ke = QuestionID + "BookMarkQuestion";
            CrossSettings.Current.AddOrUpdateValue(ke, val);

        }
        public static bool ISBookMarkQuestion(string QuestionID)
        {
            return CrossSettings.Current.GetValueOrDefault(QuestionID + "BookMarkQuestion", false);
        }




        public static bool IsAdmin
        {
            get => CrossSettings.Current.GetValueOrDefault(nameof(IsAdmin), false);
            set => CrossSettings.Current.AddOrUpdateValue(nameof(IsAdmin), value);
        }


        public static string AdminKeyword
        {
            // Has no setter here. It returns the stored value only if the key was written by other
            // code; otherwise it returns the built-in default.
            get => CrossSettings.Current.GetValueOrDefault(nameof(AdminKeyword), "alphabeta");
        }


        public static string UserName
        {
            // Falls back to the Urdu "unknown" label from Constants when no name has been saved.
            get => CrossSettings.Current.GetValueOrDefault(nameof(UserName), Constants.NaMaloom);
            set => CrossSettings.Current.AddOrUpdateValue(nameof(UserName), value);
        }


        public static int CurrentPage
        {
            get => CrossSettings.Current.GetValueOrDefault(nameof(CurrentPage), 1);
            set => CrossSettings.Current.AddOrUpdateValue(nameof(CurrentPage), value);
        }


        public static int PoetryPerPage
        {
            // Defaults to 100 and has no setter here.
            get => CrossSettings.Current.GetValueOrDefault(nameof(PoetryPerPage), 100);
        }

        public static int ScreenChangeCount
        {
            get => CrossSettings.Current.GetValueOrDefault(nameof(ScreenChangeCount), 0);
            set
            {
                CrossSettings.Current.AddOrUpdateValue(nameof(ScreenChangeCount), value);
                // A value of 9 or more is stored first and then replaced by the recursive set with
                // 0, so the stored count cycles from 0 to 8. Setting 9 leaves 0.
                if (value > 8)
                    ScreenChangeCount = 0;
            }
        }
        #endregion





    }
}
