// Stand-ins for the ad network and the app store's billing, neither of which is reachable here.
using System;

namespace Services
{
    public static class AdService
    {
        // Says which kind of ad it was asked to show, and shows none.
        public static void Show(string kind) { Console.WriteLine("ad: " + kind); }
    }

    public static class BillingService
    {
        // Not paid, always: only a test's own call (the tests see internals) sets it to pay.
        internal static bool paying;

        public static bool Buy(string product)
        {
            Console.WriteLine("store: " + product + (paying ? " paid" : " not paid"));
            return paying;
        }
    }
}
