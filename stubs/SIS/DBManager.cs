// Stand-in for the in-app store's database (not the store's code): the balance of each currency is
// kept through PlayerPrefs with the rest of the progress. Nothing is ever bought here: isPurchased
// answers false unless a test marks an item with SetPurchased.
using UnityEngine;

namespace SIS
{
    public static class DBManager
    {
        public static int GetFunds(string currency) => PlayerPrefs.GetInt("SIS_funds_" + currency);

        public static void SetFunds(string currency, int amount) => PlayerPrefs.SetInt("SIS_funds_" + currency, amount);

        public static bool isPurchased(string id) => PlayerPrefs.GetInt("SIS_purchased_" + id) == 1;

        /// <summary>
        /// For tests only.
        /// </summary>
        public static void SetPurchased(string id) => PlayerPrefs.SetInt("SIS_purchased_" + id, 1);
    }
}
