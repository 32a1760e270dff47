/*
 * Holds app-wide static settings, colors, fixed Urdu labels and the shared in-memory Shair lists.
 * AllApprovedShairList feeds three lazily built summaries. AllPoets, AllWriters and AllTAGs each
 * group that list by one field (PoetName, ChoiceOf or TAG) and count the entries in each group.
 * Each one caches its summary on first read and returns a fresh copy sorted by count, highest
 * first. Because each cache is filled only once, the approved list has to be loaded before any of
 * these properties is first read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PoetryStandard.PublicClasses.Models;
using Xamarin.Forms;

namespace PoetryStandard.PublicClasses
{
    public static class Constants
    {
        public static string Back4AppApplicationID = "YOUR_BACK4APP_APPLICATION_ID";
        public static string Back4AppDotNetKey = "YOUR_BACK4APP_DOTNET_KEY";
        public static string Server = "https://parseapi.back4app.com";
        public static string AdmobInterID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
        public static string AdmobBannerID = "YOUR_ADMOB_BANNER_UNIT_ID";



        /// <summary>
        /// Cache for AllPoets. It stays null until the first read fills it, and nothing in this
        /// class resets it.
        /// </summary>
        private static List<Poet> allpoets;
        public static List<Poet> AllPoets
        {

            get
            {
                if (allpoets == null)
                {
                    allpoets = new List<Poet>();
                    // GroupBy followed by First yields one Shair per distinct PoetName, in order
                    // of first appearance. NameRoman therefore comes from the earliest entry for
                    // that name, even if later entries spell it differently.
                    foreach (Shair s in AllApprovedShairList.GroupBy(p => p.PoetName).Select(p => p.First()).ToList())
                    {
                        var i = new Poet();
                        i.Name = s.PoetName;
                        i.NameRoman = s.PoetNameRoman;
                        // Counts matches by scanning the whole list once per poet, so building the
                        // cache costs about groups times list length comparisons. For example, 3
                        // poets over 15 entries take 45 comparisons.
                        i.TotalShairs = AllApprovedShairList.Where(x => x.PoetName == s.PoetName).ToList().Count;
                        allpoets.Add(i);
                    }
                }
                // OrderBy is stable and Reverse flips it, which puts the highest count first and
                // ties in reverse grouping order. For example, counts A=3, B=5, C=3 come out as B,
                // C, A. ToList returns a new list on each call, so callers can reorder it without
                // touching the cache.
                return allpoets.OrderBy(x => x.TotalShairs).Reverse().ToList();
            }
        }

        private static List<Writer> allwriters;
        public static List<Writer> AllWriters
        {

            get
            {
                if (allwriters == null)
                {
                    allwriters = new List<Writer>();
                    // Uses the same grouping as AllPoets but keyed on ChoiceOf, so each entry
                    // counts the approved Shairs credited to one ChoiceOf value.
                    foreach (Shair s in AllApprovedShairList.GroupBy(p => p.ChoiceOf).Select(p => p.First()).ToList())
                    {
             
                            var i = new Writer();
                            i.Name = s.ChoiceOf;
                            i.NameRoman = s.ChoiceOfRoman;
                            i.TotalShairs = AllApprovedShairList.Where(x => x.ChoiceOf == s.ChoiceOf).ToList().Count;
                            allwriters.Add(i);
                    
                    }
                }
                return allwriters.OrderBy(x => x.TotalShairs).Reverse().ToList();
            }
        }

        private static List<TAG> alltags;
        public static List<TAG> AllTAGs
        {

            get
            {
                if (alltags == null)
                {
                    alltags = new List<TAG>();
                    // Keyed on TAG. A null TAG forms its own group, which gives an entry whose
                    // Name is null, and the Where below counts those entries as well.
                    foreach (Shair s in AllApprovedShairList.GroupBy(p => p.TAG).Select(p => p.First()).ToList())
                    {

                        var i = new TAG();
                        i.Name = s.TAG;
                        i.NameRoman = s.TAGRoman;
                        i.TotalShairs = AllApprovedShairList.Where(x => x.TAG == s.TAG).ToList().Count;
                        alltags.Add(i);

                    }
                }
                return alltags.OrderBy(x => x.TotalShairs).Reverse().ToList();
            }
        }

        public static Color Flamingo = Color.FromHex("#EB5846");
        public static Color Jacarta = Color.FromHex("#3C2E59");
        public static Color HavelockBlue = Color.FromHex("#5273CD");
        public static Color Affair = Color.FromHex("#7B5A89");

        public static Color veryLightOrange = Color.FromHex("#fbe9e7");
        public static Color LightOrange = Color.FromHex("#ffccbc");

        public static string UrduLanguage = "Urdu";
        public static string RomanLanguage = "Roman";
        /// <summary>
        /// Shared mutable lists filled elsewhere. AllApprovedShairList is the only source for the
        /// three cached summary properties above.
        /// </summary>
        public static List<Shair> AllApprovedShairList = new List<Shair>();
        public static List<Shair> NotApproved = new List<Shair>();
        public static List<Shair> ShortListedList = new List<Shair>();

        public static string ShairKaName = "شاعر کا نام";
        public static string IntekhabName = "انتخاب";
        public static string yahanLikein = "یہاں لکھیں";
        public static string NaMaloom = "نامعلوم";
        public static string NaMaloomRoman = "Namaloom";

        public static bool ShowPaginatedList = true;

        public static string TipsForFasterApproval = " ⭐ Write Authentic Poetry ⭐ Use two lines format ⭐ Write Poet and your name correctly ⭐ Dont Use Emojis ";

        public static string DeviceToken = "";
        public static string DummyShairiString = "dummy*dummy";
        public static string DownloadedData = "8gBGEQYvk6%نامعلوم%وہ دانائے سبل ختم الرسل مولائے کل جس نے*غبار راہ کو بخشا فروغ وادی سینا%کامران بیگ%6%\\ndokbdLoEVc%پروین شاکر%کو بہ کو پھیل گئی بات شناسائی کی*اس نے خوشبو کی طرح میری پزیرائی کی %فیصل ندیم%1%\nLjrqF6mDGD%شکیل بدایونی%ﮐﺒﮭﯽ ﯾﮏ ﺑﮧ ﯾﮏ ﺗﻮﺟﮧ ﮐﺒﮭﯽ ﺩﻓﻌﺘﺎً ﺗﻐﺎﻓﻞ* ﻣﺠﮭﮯ ﺁﺯﻣﺎ ﺭﮨﺎ ﮨﮯ ﮐﻮﺋﯽ ﺭﺥ بدﻝ ﺑﺪﻝ ﮐﺮ%ثمینہ اختر%1%+\nzfYyKmfEi2%پروین شاکر%بس یہ ہُوا کہ اُس نے تکلّف سے بات کی *اور ہم نے روتے روتے دوپٹے بھگو لیے %ثمینہ اختر%2%\nVlfYCtlS2b%پروین شاکر%ایک آسیب کے مکان میں ہوں *اور رد بلا نہیں ملتا پروین شاکر%ثمینہ اختر%2%\nCud8qo0qbr%نامعلوم%منافقت کا نصاب پڑھ کر محبتوں کی کتاب لکھنا* بہت کٹھن ہے خزاں کے ماتھے پہ داستان گلاب لکھنا..%ثمینہ اختر%1%\nUyvp2zbz6y%نامعلوم%جس گھر آنا جانا ہوے رہیے وانگ بھراواں *کعبے وانگوں تکدے رہیے رکھیے پاک نگاہواں%زاہد%1%+\nUDYRv8m3DE%نامعلوم%میں دل پےجبر کوں گا تجھے بھلادوں گا*مروں گا خود بھی تجھے بھی کڑی سزا دوں گا %طارق%1%+\nGYufbvFW8I%نامعلوم%لوگ کہتے ہیں کہ تو اب بھی خفا ہے مجھ سے* تیری آنکھوں نے تو کچھ اور کہا ہے مجھ سے%رابعہ شیخ%0%\n7tGcmt2D89%نامعلوم%اشعار میرے یوں تو زمانے کے لیے ہیں *کچھ شعر فقط ان کو سنانے کے لیے ہیں%صبا جاوید%1%+\njaObgBFTKC%نامعلوم%اے درد عشق تجھ سے مکرنے لگا ہوں*مجھ کو سنبھال حد سے گزرنے لگا ہوں%نسرین ملک%0%\n1V2f06wVZE%جون ایلیا%ہیں دلیلیں تیرے خلاف مگر* سوچتا ہوں تیری حمایت میں%فیصل ندیم%0%\n69BzhxhbKO%منیر نیازی%کل دیکھا اک آدمی، اٹا سفر کی دھول میں* گم تھا اپنے آپ میں، جیسے خوشبو دھول میں%فیصل ندیم%0%\nATGlZ0BdSg%علامہ اقبال%سبق پھر پڑھ صداقت کا، عدالت کا، شجاعت کا *لیا جائے گا تجھ سے کام دینیا کی امامت کا %عظمیٰ رشید%1%\na1dQRTCP4V%namaloom%،محبت کیا ہے تاثیر محبت کسے کہتے ہیں*تیرا مجبور کر دینا ، میرا مجبور ہو جانا%bilal%0%\n";
    }
}
