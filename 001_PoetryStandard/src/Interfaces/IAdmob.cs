/*
 * Contract for showing banner and interstitial ads, or only requesting an ad.
 */
namespace PoetryStandard.Interfaces
{
    public interface IAdmob
    {
        void ShowBanner();
        void ShowInter();
        void OnlyRequestAd();


    }
}
