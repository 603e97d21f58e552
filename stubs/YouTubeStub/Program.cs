// Starts the stand-in for the YouTube feeds: dotnet run --project stubs/YouTubeStub -- {port}
using System;
using System.IO;
using System.Threading;

namespace YouTubeStub
{
    class Program
    {
        static void Main(string[] args)
        {
            new YouTubeServer(int.Parse(args[0]), Path.Combine(AppContext.BaseDirectory, "videos.txt")).Start();
            Console.WriteLine("YouTube stand-in listening on http://127.0.0.1:{0}/", args[0]);

            Thread.Sleep(Timeout.Infinite);
        }
    }
}
