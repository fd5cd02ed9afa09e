using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Launcher;
using Microsoft.AspNetCore.Builder;
using Xunit;

// The app keeps global state (Application.Current, Device.PlatformServices): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Beneficiary.Tests
{
    /// <summary>
    /// The phone as a user holds it: the app started through MainActivity as the launcher starts
    /// it, with the server replacement on its own loopback address, and the device's output kept
    /// so that SMS and intent lines can be read.
    /// </summary>
    public sealed class TestDevice
    {
        const string Host = "127.0.0.3";
        static readonly object gate = new object();
        static WebApplication server;
        static StringWriter output;

        public Phone Phone { get; } = new Phone();

        public TestDevice()
        {
            lock (gate)
            {
                if (server == null)
                {
                    string data = Path.Combine(Path.GetTempPath(), "beneficiary-tests-" + Environment.ProcessId);
                    Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);
                    Environment.SetEnvironmentVariable("ANDROID_EXTERNAL_STORAGE", Path.Combine(data, "sdcard"));
                    Environment.SetEnvironmentVariable(Phone.ServerHostSetting, Host);
                    output = new StringWriter();
                    Console.SetOut(TextWriter.Synchronized(output));
                    server = Server.Program.Build(new[] { "--urls", "http://" + Host + ":80" });
                    server.StartAsync().Wait();
                }
            }
            Phone.Start();
        }

        public static string Data => Environment.GetEnvironmentVariable("XDG_DATA_HOME");

        /// <summary>All that the device and the server printed so far.</summary>
        public static string Output => output.ToString();

        public string Screen => Phone.Render();

        /// <summary>The last OTP that the server delivered by SMS to that mobile.</summary>
        public static string LastSms(string mobile)
        {
            return Regex.Matches(Output, "SMS to " + mobile + ": .*?(\\d{4,})\\s*$", RegexOptions.Multiline).Last().Groups[1].Value;
        }

        /// <summary>A command of the user, who sees the screen before giving it.</summary>
        public void Do(string command)
        {
            Phone.Render();
            Assert.Null(Phone.Execute(command));
        }

        /// <summary>The number shown just before the first place where the text stands.</summary>
        public int Number(string text)
        {
            string screen = Screen;
            int at = screen.IndexOf(text, StringComparison.Ordinal);
            Assert.True(at >= 0, "not on screen: " + text + "\n" + screen);
            Match number = Regex.Matches(screen.Substring(0, at + 1), "\\[(\\d+)\\]").Last();
            return int.Parse(number.Groups[1].Value);
        }

        public void Tap(string text) => Do("tap " + Number(text));

        public void Type(string placeholder, string text) => Do("type " + Number("<" + placeholder + ">") + " " + text);

        public void Pick(string title, int index) => Do("pick " + Number(title + ":") + " " + index);

        public string Title => Regex.Match(Screen, "^== (.*) ==$", RegexOptions.Multiline).Groups[1].Value;

        /// <summary>The message of the alert on screen, or null; answering it closes it.</summary>
        public string Alert(string answer = "ok")
        {
            Match alert = Regex.Match(Screen, "^!! [^:]*: (.*)$", RegexOptions.Multiline);
            if (!alert.Success)
                return null;
            Do(answer);
            return alert.Groups[1].Value;
        }

        public Xamarin.Forms.Page Page => Phone.CurrentPage;
    }
}
