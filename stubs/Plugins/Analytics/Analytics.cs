// Stand-in for the analytics pack (AnalyticsPack.Analytics and its events): logs what it is asked, sends nothing.
using UnityEngine;

namespace AnalyticsPack
{
    public enum Menu { MainMenu, GameWindow, WinWindow, LoseWindow }

    public enum RewardType { watchAds }

    public enum CurrencyType { money }

    public class Analytics : MonoSingleton<Analytics>
    {
        public Menu CurrentMenu;
        public Events events = new Events();

        internal static void Log(string message)
        {
            Debug.Log("Analytics: " + message);
        }
    }

    public class Events
    {
        public MainEvents main = new MainEvents();
        public SurvivalEvents survival = new SurvivalEvents();
    }

    public class MainEvents
    {
        public void StartLevel(int level, int mode) { Analytics.Log("StartLevel " + level + " " + mode); }
        public void WinLevel(int level) { Analytics.Log("WinLevel " + level); }
        public void Loselevel(int level) { Analytics.Log("Loselevel " + level); }
        public void Reward(Menu menu, RewardType type, int id) { Analytics.Log("Reward " + menu + " " + type + " " + id); }
        public void CompleteReward(Menu menu, RewardType type, int id) { Analytics.Log("CompleteReward " + menu + " " + type + " " + id); }
        public void CompleteReward(Menu menu, int type, int id) { Analytics.Log("CompleteReward " + menu + " " + type + " " + id); }
        public void BuyItem(CurrencyType currency, int id) { Analytics.Log("BuyItem " + currency + " " + id); }
    }

    public class SurvivalEvents
    {
        public void Craft(int list) { Analytics.Log("Craft " + list); }
        public void Throw(int usingType) { Analytics.Log("Throw " + usingType); }
        public void AddToPanel(int usingType) { Analytics.Log("AddToPanel " + usingType); }
        public void KillUnit(int unit) { Analytics.Log("KillUnit " + unit); }
        public void FindItem(int itemClass) { Analytics.Log("FindItem " + itemClass); }
        public void Sleep() { Analytics.Log("Sleep"); }
    }
}
