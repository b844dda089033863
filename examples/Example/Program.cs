/*
 * Runs the libraries' jobs on the arguments given:
 *   site KEY SITEKEY...           finds KEY among audio sites named SITEKEY...
 *   track ITEM GROUP SOURCE ITEM GROUP SOURCE   compares two track search results
 *   log LEVEL MESSAGE             writes MESSAGE through the application logger to the console
 *   upload URL FILE               posts FILE as multipart/form-data to URL
 *   config KEY VALUE              sets a USER. config key in the registry and reads it back
 *   report URL                    sends a usage report to URL
 *   playlist UUID UUID            compares two playlist entries
 */
using System;
using System.Linq;
using BelsaTra.BaseServicesNet;
using BelsaTra.Utils;
using jData.media;
using ManagedInterfaces;
using MetaWebEx;

namespace Example
{
    public static class Program
    {
        private class Metadata : SiteMetadata
        {
        }

        public static int Main(string[] args)
        {
            switch (args.Length > 0 ? args[0] : "")
            {
                case "site":
                    var metadata = new Metadata();
                    metadata.AudioSiteHints.Sites.AddRange(args.Skip(2).Select(key => new SiteHint { SourceKey = key, Name = "site " + key }));
                    SiteHint site = metadata.FindSite(args[1]);
                    Console.WriteLine(site == null ? "no site for " + args[1] : "found " + site.Name);
                    return 0;
                case "track":
                    TrackSearchResult first = Track(args, 1), second = Track(args, 4);
                    Console.WriteLine(first + (first.Equals(second) ? " equals " : " differs from ") + second);
                    return 0;
                case "log":
                    log4net.Config.BasicConfigurator.Configure();
                    Logger.Instance().WriteLog((LogLevels)Enum.Parse(typeof(LogLevels), args[1], true), args[2]);
                    return 0;
                case "upload":
                    var uploader = new HttpFileUploader(args[1]);
                    uploader.Files.Add("file", args[2]);
                    Console.WriteLine(uploader.Upload());
                    return 0;
                case "config":
                    Config.Instance.Init("BackEndExample", "1", true);
                    Config.Instance.Register("USER.Example." + args[1], "");
                    Config.Instance.Set("USER.Example." + args[1], args[2]);
                    Console.Write(Config.Instance.ToString("Example"));
                    return 0;
                case "report":
                    UsageStatistics.IncrementReport("example.runs");
                    string answer = UsageStatistics.SendReports(args[1], new UsageStatisticsMandatoryData { UserId = Environment.UserName, Version = "1" }, null);
                    Console.WriteLine(answer == "" ? "report not sent" : "answer: " + answer);
                    return 0;
                case "playlist":
                    PlaylistEntry one = new PlaylistEntry(), other = new PlaylistEntry();
                    one.SetUUID(args[1]);
                    other.SetUUID(args[2]);
                    Console.WriteLine(one.Equals(other) ? "same entry" : "different entries");
                    return 0;
                default:
                    Console.Error.WriteLine("usage: Example site|track|log|upload|config|report|playlist ARGS (see Program.cs)");
                    return 2;
            }
        }

        private static TrackSearchResult Track(string[] args, int at)
        {
            return new TrackSearchResult { itemID = int.Parse(args[at]), groupID = int.Parse(args[at + 1]), source = args[at + 2] };
        }
    }
}
