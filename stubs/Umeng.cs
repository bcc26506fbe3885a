// Stand-in for the Umeng analytics SDK (GA and Analytics): each call prints one line instead of
// reporting to a server.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Umeng
{
    public static class GA
    {
        public enum PaySource { 移动, 联通, 电信, Source10 }

        static void Report(string call, params object[] values) { Console.WriteLine("umeng GA." + call + " " + string.Join(" ", values)); }

        public static void StartLevel(string level) { Report("StartLevel", level); }
        public static void FinishLevel(string level) { Report("FinishLevel", level); }
        public static void FailLevel(string level) { Report("FailLevel", level); }
        public static void Buy(string item, int amount, double price) { Report("Buy", item, amount, price); }
        public static void Pay(double cash, PaySource source, double coin) { Report("Pay", cash, source, coin); }
    }

    public static class Analytics
    {
        public static void Event(string eventId) { Console.WriteLine("umeng Analytics.Event " + eventId); }
        public static void Event(string eventId, string label) { Console.WriteLine("umeng Analytics.Event " + eventId + " " + label); }

        public static void Event(string eventId, Dictionary<string, string> attributes)
        {
            Console.WriteLine("umeng Analytics.Event " + eventId + " " + string.Join(",", attributes.Select(p => p.Key + "=" + p.Value)));
        }
    }
}
