// Stands in for the phone platform: the device services the app asks for through DependencyService.
// The database is a real SQLite file; the ad, notification, review and share only print a line.
using System;
using GoldLabCalculator.Interface;
using SQLite;

namespace GoldLabCalculator.ConsoleHost
{
    class FileHelper : IFileHelper
    {
        readonly string databasePath;

        public FileHelper(string databasePath)
        {
            this.databasePath = databasePath;
        }

        public SQLiteConnection DbConnection() => new SQLiteConnection(databasePath);
    }

    class AdInterstitial : IAdInterstitial
    {
        public void ShowAd() => Console.WriteLine("[ad] interstitial ad shown");
    }

    class Notification : INotification
    {
        public void CreateNotification(string title, string message) => Console.WriteLine($"[notification] {title}: {message}");
    }

    class InAppReview : IInAppReview
    {
        public void LaunchReview() => Console.WriteLine("[review] asked for an in-store review of the app");
    }

    class ShareSheet : IShareApp
    {
        public void ShareApp() => Console.WriteLine("[share] asked to share the app");
    }
}
