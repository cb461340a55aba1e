// Stands in for the Universal Messaging client library: it connects to no realm.
using System;
using System.Net;

namespace Um.RX.Application
{
    public class Session : IDisposable
    {
        readonly string url;

        public Session(string url)
        {
            this.url = url;
        }

        public SessionSettings Settings { get; } = new SessionSettings();

        /// <summary>
        /// Prints a sign-in line; connects nowhere.
        /// </summary>
        public void Initialize()
        {
            var mechanism = Environment.GetEnvironmentVariable("Nirvana.sasl.client.mechanism") ?? "PLAIN";
            Console.WriteLine($"Signed in to {url} as {Settings.Credentials.UserName} using {mechanism}");
        }

        public void Dispose()
        {
        }
    }

    public class SessionSettings
    {
        public NetworkCredential Credentials { get; set; }
    }
}
